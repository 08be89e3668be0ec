/*
 * Wires a console logger and a process starter into the printing library and runs each PrintUI
 * operation against a fixed list of three printers, printing every result to the console. It
 * registers an INF name and path with the shared DriverManagement before the calls that name that
 * INF. It then builds one discovered network printer and a matching model list and hands them to
 * the network print and scan install handlers. Both handlers get their own ProcessStart, so each
 * external command runs in a separate process object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.PDUObjects.CSI.Example
{
    /// <summary>
    /// The caller's logger: one console line a message.
    /// </summary>
    class ConsoleLogger : ILogger
    {
        public void LogInfo(string message) { Console.WriteLine("INFO " + message); }

        /// <summary>
        /// The category is written in brackets, so LogInfo("done", LogCat.PrintUI) prints "INFO
        /// [PrintUI] done".
        /// </summary>
        public void LogInfo(string message, LogCat logCat) { Console.WriteLine("INFO [" + logCat + "] " + message); }

        public void LogError(string message) { Console.WriteLine("ERROR " + message); }

        public void LogError(string message, LogCat logCat) { Console.WriteLine("ERROR [" + logCat + "] " + message); }

        public void LogError(Exception ex) { Console.WriteLine("ERROR " + ex); }

        public void LogError(Exception ex, LogCat logCat) { Console.WriteLine("ERROR [" + logCat + "] " + ex); }
    }

    /// <summary>
    /// The caller's process starter, over System.Diagnostics.Process.
    /// </summary>
    class ProcessStart : IProcessStart
    {
        /// <summary>
        /// Set only by Setup, so Setup must run before Start.
        /// </summary>
        private string m_executablePath;
        private string m_executableName;
        private string m_command;
        /// <summary>
        /// Null until Start runs, so WaitForCompletion and GetReturnValue throw a
        /// NullReferenceException if called first.
        /// </summary>
        private Process m_process;

        public void Setup(string executablePath, string executableName, string command)
        {
            m_executablePath = executablePath;
            m_executableName = executableName;
            m_command = command;
        }

        public void Start()
        {
            // Path.Combine("/bin", "echo") gives "/bin/echo", and m_command is passed unchanged as
            // the argument string.
            var startInfo = new ProcessStartInfo(Path.Combine(m_executablePath, m_executableName), m_command);
            // With shell execution off, the file is started directly as an executable rather than
            // opened through the shell.
            startInfo.UseShellExecute = false;
            m_process = Process.Start(startInfo);
        }

        public void WaitForCompletion() { m_process.WaitForExit(); }

        /// <summary>
        /// ExitCode is only available once the process has exited, so WaitForCompletion must come
        /// first or this throws.
        /// </summary>
        public int GetReturnValue() { return m_process.ExitCode; }
    }

    class Program
    {
        /// <summary>
        /// Driver name shared by two of the three listed printers; the third printer uses a
        /// different driver.
        /// </summary>
        const string DRIVER = "HP Universal Printing PCL 6";

        static void Main()
        {
            ILogger logger = new ConsoleLogger();
            // Each tuple is name, driver and port; the network ports carry an IP_ prefix, while
            // the USB printer uses USB001.
            var printers = new SystemPrinterProperties(new List<(string Name, string Driver, string Port)>
            {
                ("Office", DRIVER, "IP_192.0.2.10"),
                ("Office (USB)", DRIVER, "USB001"),
                ("Lobby", "HP LaserJet M507 PCL-6", "IP_192.0.2.20")
            });
            var driverManagement = new DriverManagement(logger);
            // Gets the same DriverManagement instance as the install handlers, so the INF set
            // below is visible to all of them.
            var printUI = new PrintUIDLLCommand(logger, new PrintUIAPIMarshaller(logger), driverManagement, printers);

            driverManagement.SetInf("hpcu255u.inf", "/opt/hp/drivers/hpcu255u.inf");
            Console.WriteLine("InstallPrinterToPort: " + printUI.InstallPrinterToPort("Office", DRIVER, "IP_192.0.2.10", "hpcu255u.inf"));
            Console.WriteLine("DeletePrintDriverInstances: " + printUI.DeletePrintDriverInstances(DRIVER));
            Console.WriteLine("DeletePrintInstance: " + printUI.DeletePrintInstance("HP LaserJet M507 PCL-6", "IP_192.0.2.20"));
            Console.WriteLine("DeleteUSBPrintInstance: " + printUI.DeleteUSBPrintInstance(DRIVER, "USB001"));
            Console.WriteLine("RemovePrinterDriver: " + printUI.RemovePrinterDriver(DRIVER));
            Console.WriteLine("PrintWindowsTestPage: " + printUI.PrintWindowsTestPage("Office"));
            Console.WriteLine("SetDefaultPrinter: " + printUI.SetDefaultPrinter("Office"));
            Console.WriteLine("SetPrinterComment: " + printUI.SetPrinterComment("Office", "Second floor"));

            var discoveredPrinter = new Installer_NetworkPrinter
            {
                ModelName = "HP LaserJet M507",
                HostName = "NPI1A2B3C",
                DomainName = "corp.example",
                IPv4Address = "192.0.2.20",
                HardwareAddress = "00:11:22:33:44:55"
            };
            // DeviceModelName equals discoveredPrinter.ModelName, so the discovered printer has an
            // entry in this list.
            var models = new List<ModelInfoData>
            {
                new ModelInfoData { DeviceModelName = "HP LaserJet M507", ParbID = "HPLaserJetM507", UsbID = "VID_03F0&PID_2C2A" }
            };

            // The vendor's install executable is not here: /bin/echo prints the command line it gets.
            var netPrint = new NetPrintInstallHandler(logger, new NetPrintWrapper(logger, new ProcessStart()), driverManagement);
            Console.WriteLine("NetPrintInstallHandler.Install: " + netPrint.Install("/bin", "echo", "hpcu255u.inf", discoveredPrinter, models, "IP_192.0.2.20", DRIVER));
            var netScan = new NetScanInstallHandler(logger, new NetScanWrapper(logger, new ProcessStart()), driverManagement);
            Console.WriteLine("NetScanInstallHandler.Install: " + netScan.Install("/bin", "echo", "hpscan.inf", discoveredPrinter, models));
            // Takes no arguments, so it depends on state kept by the Install call just made on the
            // same handler.
            Console.WriteLine("NetScanInstallHandler.Uninstall: " + netScan.Uninstall());
        }
    }
}

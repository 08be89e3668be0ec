/*
 * Tests for the network print and scan install handlers, driven through real wrappers onto a
 * recording process, so each test checks the exact command line built and the status mapped from
 * the exit code. Both handlers share one DriverManagement and one process object. xUnit builds a
 * new class instance for each test, so Command starts null every time and stays null when a
 * handler refuses its input. The helpers fix the executable path, name and inf arguments, so tests
 * vary only the printer and the model list.
 */
using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;
using Xunit;

namespace IXVEVO.PDUObjects.CSI.Tests
{
    public class NetInstallHandlerTests
    {
        private readonly RecordingLogger m_logger = new RecordingLogger();
        private readonly RecordingProcessStart m_process = new RecordingProcessStart();
        private readonly NetPrintInstallHandler m_printHandler;
        private readonly NetScanInstallHandler m_scanHandler;

        public NetInstallHandlerTests()
        {
            var driverManagement = new DriverManagement(m_logger);
            m_printHandler = new NetPrintInstallHandler(m_logger, new NetPrintWrapper(m_logger, m_process), driverManagement);
            m_scanHandler = new NetScanInstallHandler(m_logger, new NetScanWrapper(m_logger, m_process), driverManagement);
        }

        /// <summary>
        /// ModelName equals the DeviceModelName of the second entry in Models, so installs are
        /// expected to take that entry's ParbID or UsbID.
        /// </summary>
        private static Installer_NetworkPrinter Printer()
        {
            return new Installer_NetworkPrinter
            {
                ModelName = "HP LaserJet M507",
                HostName = "NPI1A2B3C",
                DomainName = "corp.example",
                IPv4Address = "192.0.2.10",
                HardwareAddress = "00:11:22:33:44:55"
            };
        }

        private static List<ModelInfoData> Models()
        {
            return new List<ModelInfoData>
            {
                new ModelInfoData { DeviceModelName = "HP Color LaserJet M455", ParbID = "PARB455", UsbID = "USB455" },
                new ModelInfoData { DeviceModelName = "HP LaserJet M507", ParbID = "PARB507", UsbID = "USB507" }
            };
        }

        /// <summary>
        /// The port argument is expected back as the -p value and the driver name as -m, unchanged.
        /// </summary>
        private ReturnStatusType InstallPrint(Installer_NetworkPrinter printer, List<ModelInfoData> models)
        {
            return m_printHandler.Install("/opt/hp", "hpnetinstall", "hpcu255u.inf", printer, models, "IP_192.0.2.10", "HP Universal");
        }

        private ReturnStatusType InstallScan(Installer_NetworkPrinter printer, List<ModelInfoData> models)
        {
            return m_scanHandler.Install("/opt/hp", "hpnetinstall", "hpscan.inf", printer, models);
        }

        /// <summary>
        /// Exit code 0 maps to Success, but 3010 gives FinishedFailError here, while the scan test
        /// expects SuccessRebootRequired for the same code. The command must carry the matched
        /// model's ParbID after -d, and after -h the host name joined to the domain name with a
        /// dot.
        /// </summary>
        [Theory]
        [InlineData(0, ReturnStatusType.Success)]
        [InlineData(3010, ReturnStatusType.FinishedFailError)]
        public void NetworkPrintInstall_RunsTheInstallerWithTheModelsParbIDAndFullHostName(int exitCode, ReturnStatusType expected)
        {
            m_process.ExitCode = exitCode;

            Assert.Equal(expected, InstallPrint(Printer(), Models()));
            Assert.Equal("/opt/hp", m_process.Path);
            Assert.Equal("hpnetinstall", m_process.Name);
            Assert.Equal(@"-p IP_192.0.2.10 -f ""hpcu255u.inf"" -m ""HP Universal"" -c ""Network"" -a ""192.0.2.10"" -d ""PARB507"" -e ""00:11:22:33:44:55"" -h ""NPI1A2B3C.corp.example""", m_process.Command);
            Assert.True(m_process.Started);
        }

        /// <summary>
        /// For scan, the -m value is the matched model's UsbID with &amp;IP_SCAN appended. The
        /// flags come in a different order than for print (-h before -a), the command ends with a
        /// fixed -n 1, and codes other than 0 and 3010 give FinishedFailError.
        /// </summary>
        [Theory]
        [InlineData(0, ReturnStatusType.Success)]
        [InlineData(3010, ReturnStatusType.SuccessRebootRequired)]
        [InlineData(1603, ReturnStatusType.FinishedFailError)]
        public void NetworkScanInstall_RunsTheInstallerWithTheModelsUsbID(int exitCode, ReturnStatusType expected)
        {
            m_process.ExitCode = exitCode;

            Assert.Equal(expected, InstallScan(Printer(), Models()));
            Assert.Equal(@"-f ""hpscan.inf"" -m ""USB507&IP_SCAN"" -h ""NPI1A2B3C.corp.example"" -a ""192.0.2.10"" -e ""00:11:22:33:44:55"" -n 1", m_process.Command);
            Assert.True(m_process.Started);
        }

        /// <summary>
        /// Uninstall for scan is expected to log an error and fail before any process is set up.
        /// </summary>
        [Fact]
        public void NetworkScanUninstall_FailsWithoutStartingAProcess()
        {
            Assert.Equal(ReturnStatusType.FinishedFailError, m_scanHandler.Uninstall());
            Assert.Null(m_process.Command);
            Assert.NotEmpty(m_logger.Errors);
        }

        /// <summary>
        /// Each case is one reason to refuse: no printer, an empty hardware address, neither host
        /// name nor IPv4 address, a null or empty model list, or a list whose only model (the first
        /// of Models) does not match the printer's ModelName.
        /// </summary>
        public static IEnumerable<object[]> UnusableInput()
        {
            yield return new object[] { null, Models() };
            var noHardwareAddress = Printer();
            noHardwareAddress.HardwareAddress = "";
            yield return new object[] { noHardwareAddress, Models() };
            var noHostOrAddress = Printer();
            noHostOrAddress.HostName = null;
            noHostOrAddress.IPv4Address = null;
            yield return new object[] { noHostOrAddress, Models() };
            yield return new object[] { Printer(), null };
            yield return new object[] { Printer(), new List<ModelInfoData>() };
            yield return new object[] { Printer(), Models().GetRange(0, 1) };
        }

        [Theory]
        [MemberData(nameof(UnusableInput))]
        public void Install_FailsWithoutStartingAProcessOnUnusableInput(Installer_NetworkPrinter printer, List<ModelInfoData> models)
        {
            Assert.Equal(ReturnStatusType.FinishedFailError, InstallPrint(printer, models));
            Assert.Equal(ReturnStatusType.FinishedFailError, InstallScan(printer, models));
            // Both handlers write to the same process object, so a null Command shows that neither
            // got as far as Setup.
            Assert.Null(m_process.Command);
        }

        /// <summary>
        /// An empty IPv4 address and the text "IPv6" both make the handler use IPv6Addresses for
        /// -a. With DomainName null, -h is the bare host name with no trailing dot. The -p value
        /// still comes from the port argument, so it keeps its IPv4 text.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("IPv6")]
        public void Install_UsesTheIPv6AddressWhenThereIsNoIPv4Address(string ipv4Address)
        {
            var printer = Printer();
            printer.DomainName = null;
            printer.IPv4Address = ipv4Address;
            printer.IPv6Addresses = "2001:db8::10";
            printer.numIPv6Addresses = 1;

            InstallPrint(printer, Models());

            Assert.Equal(@"-p IP_192.0.2.10 -f ""hpcu255u.inf"" -m ""HP Universal"" -c ""Network"" -a ""2001:db8::10"" -d ""PARB507"" -e ""00:11:22:33:44:55"" -h ""NPI1A2B3C""", m_process.Command);
        }

        /// <summary>
        /// Values are quoted by the Windows argument rules. A quote inside a value becomes
        /// backslash-quote, and backslashes just before a quote or before the closing quote are
        /// doubled. For example, a\"b becomes a\\\"b, and C:\Drivers\ becomes C:\Drivers\\ inside
        /// its quotes. A null address drops the -a pair entirely.
        /// </summary>
        [Fact]
        public void Wrappers_EscapeQuotesAndBackslashesForTheWindowsCommandLine()
        {
            new NetPrintWrapper(m_logger, m_process).Setup("/opt/hp", "hpnetinstall", "PORT", @"C:\Drivers\", "HP \"Universal\"", null, "PARB507", "MAC", @"a\""b");
            Assert.Equal(@"-p PORT -f ""C:\Drivers\\"" -m ""HP \""Universal\"""" -c ""Network"" -d ""PARB507"" -e ""MAC"" -h ""a\\\""b""", m_process.Command);

            // The scan wrapper takes the &IP_SCAN suffix as its last argument and appends it to
            // the -m value as it is.
            new NetScanWrapper(m_logger, m_process).Setup("/opt/hp", "hpnetinstall", @"C:\Drivers\", "USB507", @"a\""b", null, "MAC", "&IP_SCAN");
            Assert.Equal(@"-f ""C:\Drivers\\"" -m ""USB507&IP_SCAN"" -h ""a\\\""b"" -e ""MAC"" -n 1", m_process.Command);
        }
    }
}

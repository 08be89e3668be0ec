// Stand-in for the spooler's printer list behind ISystemPrinterProperties: not the real Windows spooler.
// It is built from a fixed list of printers (name, driver, port) and cancels no real print jobs.
using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.CommonTools.CSI
{
    public class SystemPrinterProperties : ISystemPrinterProperties
    {
        private readonly List<(string Name, string Driver, string Port)> m_printers;

        public SystemPrinterProperties(List<(string Name, string Driver, string Port)> printers)
        {
            m_printers = printers;
        }

        public List<string> GetPrinterInstances(string printDriverName)
        {
            return m_printers.FindAll(p => p.Driver == printDriverName).ConvertAll(p => p.Name);
        }

        public List<string> GetPrinterInstancesByPort(string printDriverModelName, string portName)
        {
            return m_printers.FindAll(p => p.Driver == printDriverModelName && p.Port == portName).ConvertAll(p => p.Name);
        }

        public List<string> GetPrinterInstancesBySubPort(string printDriverModelName, string portName)
        {
            // The stand-in keeps one port a printer: a USB sub port is that port.
            return GetPrinterInstancesByPort(printDriverModelName, portName);
        }

        public ReturnStatusType CancelAllPrintJobs(string printerName)
        {
            return m_printers.Exists(p => p.Name == printerName) ? ReturnStatusType.OK : ReturnStatusType.FAIL;
        }
    }
}

using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.CommonTools.CSI
{
    /// <summary>
    /// The system's printers, handed in by the caller.
    /// </summary>
    public interface ISystemPrinterProperties
    {
        /// <summary>
        /// Gets the printers that use a print driver.
        /// </summary>
        /// <param name="printDriverName">Name of the print driver.</param>
        /// <returns>Names of the printers.</returns>
        List<string> GetPrinterInstances(string printDriverName);

        /// <summary>
        /// Gets the printers of a print driver on a port.
        /// </summary>
        /// <param name="printDriverModelName">Name of the print driver.</param>
        /// <param name="portName">Name of the port.</param>
        /// <returns>Names of the printers.</returns>
        List<string> GetPrinterInstancesByPort(string printDriverModelName, string portName);

        /// <summary>
        /// Gets the printers of a print driver on a USB sub port.
        /// </summary>
        /// <param name="printDriverModelName">Name of the print driver.</param>
        /// <param name="portName">Name of the USB sub port.</param>
        /// <returns>Names of the printers.</returns>
        List<string> GetPrinterInstancesBySubPort(string printDriverModelName, string portName);

        /// <summary>
        /// Cancels all print jobs of a printer.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <returns>OK or FAIL.</returns>
        ReturnStatusType CancelAllPrintJobs(string printerName);
    }
}

using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// These are just wrappers around the string commands that get passed to
    /// printui.dll.
    /// </summary>
    public interface IPrintUIDLLCommand
    {
        /// <summary>
        /// Install a printDriver (which must be installed before) and set's up a port for printerFriendlyName, (which will show up as a printer in
        /// "devices and printers")
        /// </summary>
        /// <param name="printerFriendlyName">Model sometimes matches printDriverName, but not always.</param>
        /// <param name="printDriverName">This is the driver information with which one can see printer properties. This should match the printer driver name set at install (model driver name).</param>
        /// <param name="portName">In this form => MAC_xx-xx-xx-xx-xx.</param>
        /// <param name="infName">Inf name to use for installation (just simple name, not path).</param>
        /// <returns>Result of RunCommand.</returns>
        ReturnStatusType InstallPrinterToPort(string printerFriendlyName, string printDriverName, string portName, string infName);

        /// <summary>
        /// Deletes a printer instance first.
        /// </summary>
        /// <param name="printDriverName">Name of the printDriver (which must be installed before).</param>
        ReturnStatusType DeletePrintDriverInstances(string printDriverName);

        /// <summary>
        /// Deletes a printer instance first.
        /// </summary>
        /// <param name="printDriverModelName">Name of the print instance.</param>
        /// <param name="portName">Name of the port (IP or USB).</param>
        ReturnStatusType DeletePrintInstance(string printDriverModelName, string portName);


        /// <summary>
        /// Deletes a printer instance first.  (USB Sub Port)
        /// </summary>
        /// <param name="printDriverModelName">Name of the print instance.</param>
        /// <param name="portName">Name of the port (IP or USB).</param>
        ReturnStatusType DeleteUSBPrintInstance(string printDriverModelName, string portName);

        /// <summary>
        /// Uses printui.dll calls to delete a printer driver if is already not in use.
        /// </summary>
        /// <param name="printDriverName">Name of the print driver.</param>
        int RemovePrinterDriver(string printDriverName);

        /// <summary>
        /// Sends a "testpage" to the printer setup with printerFriendlyName.
        /// </summary>
        /// <param name="printerFriendlyName">Printer installed with friendly name.</param>
        ReturnStatusType PrintWindowsTestPage(string printerFriendlyName);

        /// <summary>
        /// Executes the printui.dll with the string passed in.
        /// </summary>
        /// <param name="commandParams">Command string for printui.dll.</param>
        /// <returns>OK on success or when there is nothing to execute, FAIL otherwise.</returns>
        ReturnStatusType RunCommand(string commandParams);

        /// <summary>
        /// Send a "set as default printer" command.
        /// </summary>
        /// <param name="printerFriendlyName">Printer installed with friendly name.</param>
        ReturnStatusType SetDefaultPrinter(string printerFriendlyName);

        /// <summary>
        /// Sets the comment on the printer object in the print manager.
        /// </summary>
        /// <param name="printerFriendlyName">Printer installed with friendly name.</param>
        /// <param name="commentText">New comment.</param>
        ReturnStatusType SetPrinterComment(string printerFriendlyName, string commentText);
    }
}

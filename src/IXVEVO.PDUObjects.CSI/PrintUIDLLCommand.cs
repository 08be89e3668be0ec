using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// RunCommand() returns non-multi-threaded return codes.
    /// </summary>
    public class PrintUIDLLCommand : IPrintUIDLLCommand
    {
        ILogger m_logger = null;
        IPrintUIAPI m_printUIAPI = null;
        IDriverManagement m_driverManagement = null;
        ISystemPrinterProperties m_systemPrinterProperties = null;

        /// <summary>
        /// Values are inserted inside double quotes without escaping, so a name containing a double
        /// quote breaks the argument. /b is the printer name, /m the driver model, /r the port, /f
        /// the INF and /q suppresses UI.
        /// </summary>
        private const string m_installToPortString = @"/if /b ""{0}"" /m ""{1}"" /r ""{2}"" /f ""{3}"" /q";

        private const string m_deletePrintDriverInstance = @"/dl /n ""{0}"" /q";
        private const string m_removePrintDriver = @"/dd /m ""{0}"" /q";

        private const string m_printTestPageString = @"/k /q /n ""{0}""";

        private const string m_defaultPrinterString = @"/y /q /n ""{0}""";

        private const string m_commentString = @"/Xs /q /n ""{0}"" comment ""{1}""";

        /// <summary>
        /// Construct wrapper with API object.
        /// </summary>
        /// <param name="logger">Logger to set for trace output.</param>
        /// <param name="printUIAPI">PrintUI implementation.</param>
        /// <param name="driverManagement">Management of print drivers.</param>
        /// <param name="systemPrinterProperties">Properties for printers.</param>
        public PrintUIDLLCommand(ILogger logger, IPrintUIAPI printUIAPI, IDriverManagement driverManagement, ISystemPrinterProperties systemPrinterProperties)
        {
            m_logger = logger;
            m_printUIAPI = printUIAPI;
            m_driverManagement = driverManagement;
            m_systemPrinterProperties = systemPrinterProperties;

            m_logger.LogInfo("Constructor called.", LogCat.PNP);
        }

        /// <summary>
        /// Executes the printui.dll with the string passed in.
        /// </summary>
        /// <param name="commandParams">Should be one of the private variables above.</param>
        /// <returns>OK on success or when there is nothing to execute, FAIL otherwise.</returns>
        public ReturnStatusType RunCommand(string commandParams)
        {
            // A null or empty command is not executed and still returns OK.
            ReturnStatusType resultValue = ReturnStatusType.OK;
            int prnUIResults;
            if (commandParams != null && !commandParams.Equals(String.Empty))
            {
                try
                {
                    m_logger.LogInfo("Executing: " + commandParams, LogCat.PrintUI);
                    prnUIResults = m_printUIAPI.PrintUIEntry(commandParams);
                    // Only 0 is success; any non-zero printui result maps to FAIL, and the raw
                    // code appears only in the log.
                    if (prnUIResults.Equals(0))
                    {
                        resultValue = ReturnStatusType.OK;
                    }
                    else
                    {
                        m_logger.LogError("printui.dll returned: " + prnUIResults, LogCat.PrintUI);
                        resultValue = ReturnStatusType.FAIL;
                    }
                }
                catch (Exception ex)
                {
                    m_logger.LogError("Exception caught executing: " + commandParams, LogCat.PrintUI);
                    m_logger.LogError(ex, LogCat.PrintUI);
                    resultValue = ReturnStatusType.FAIL;
                }
            }
            else if (commandParams == null)
            {
                m_logger.LogInfo("Not Executing PrintUIDLL Command.  commandParams are null.", LogCat.PrintUI);
            }
            else
            {
                m_logger.LogInfo("Not Executing PrintUIDLL Command.  commandParams are empty.", LogCat.PrintUI);
            }

            return resultValue;
        }

        /// <summary>
        /// Install a printDriver (which must be installed before) and set's up a port for printerFriendlyName, (which will show up as a printer in
        /// "devices and printers")
        /// </summary>
        /// <param name="printerFriendlyName">Model sometimes matches printDriverName, but not always.</param>
        /// <param name="printDriverName">This is the driver information with which one can see printer properties. This should match the printer driver name set at install (model driver name).</param>
        /// <param name="portName">In this form => MAC_xx-xx-xx-xx-xx.</param>
        /// <param name="localInfName">This is some value that can be passed to printui.dll, but is internally modified by underlying windows print subsystems.</param>
        /// <returns>Result of RunCommand.</returns>
        public ReturnStatusType InstallPrinterToPort(string printerFriendlyName, string printDriverName, string portName, string localInfName)
        {
            m_logger.LogInfo("Installing Printer to Port:", LogCat.PrintUI);
            m_logger.LogInfo("  printerFriendlyName = " + printerFriendlyName, LogCat.PrintUI);
            m_logger.LogInfo("  portName        = " + portName, LogCat.PrintUI);
            m_logger.LogInfo("  printDriverName        = " + printDriverName, LogCat.PrintUI);
            m_logger.LogInfo("  localInfName        = " + localInfName, LogCat.PrintUI);

            // An empty result falls back to the name passed in. A null result is not replaced, and
            // String.Format inserts it as empty text.
            string infPath = m_driverManagement.GetInfPath(localInfName);
            if (infPath == String.Empty)
            {
                infPath = localInfName;
            }
            string installToPortString = String.Format(m_installToPortString, printerFriendlyName, printDriverName, portName, infPath);

            return RunCommand(installToPortString);
        }

        /// <summary>
        /// Deletes a printer instance first.
        /// </summary>
        /// <param name="printDriverName">Name of the printDriver (which must be installed before).</param>
        /// <returns>Result of the last operation.</returns>
        public ReturnStatusType DeletePrintDriverInstances(string printDriverName)
        {
            m_logger.LogInfo("Removing Printer Driver:", LogCat.PrintUI);
            m_logger.LogInfo("  printDriverName        = " + printDriverName, LogCat.PrintUI);

            // With no printers found the loop does not run, and OK is returned.
            List<string> printers = m_systemPrinterProperties.GetPrinterInstances(printDriverName);
            ReturnStatusType resultValue = ReturnStatusType.OK;
            foreach (string printerName in printers)
            {
                m_logger.LogInfo("  printerFriendlyName        = " + printerName, LogCat.PrintUI);
                // When cancelling jobs fails, that printer is not deleted. resultValue keeps only
                // the last printer's outcome, so an earlier failure is hidden by a later success.
                resultValue = m_systemPrinterProperties.CancelAllPrintJobs(printerName);

                if(resultValue == ReturnStatusType.OK)
                {
                    string deletePrintDriverInstance = String.Format(m_deletePrintDriverInstance, printerName);
                    resultValue = RunCommand(deletePrintDriverInstance);

                    if (resultValue != ReturnStatusType.OK)
                    {
                        m_logger.LogInfo("Deleting of printer instance failed. Return code: " + resultValue, LogCat.PrintUI);
                    }
                }
            }

            m_logger.LogInfo("Returning: " + resultValue, LogCat.PrintUI);
            return resultValue;
        }

        /// <summary>
        /// Deletes a printer instance first.
        /// </summary>
        /// <param name="printDriverModelName">Name of the print instance.</param>
        /// <param name="portName">Name of the port.</param>
        /// <returns>Result of the last operation.</returns>
        public ReturnStatusType DeletePrintInstance(string printDriverModelName, string portName)
        {
            m_logger.LogInfo("Removing Printer Driver By Port:", LogCat.PrintUI);
            m_logger.LogInfo("  printDriverName        = " + printDriverModelName, LogCat.PrintUI);
            m_logger.LogInfo("  PortName               = " + portName, LogCat.PrintUI);

            List<string> printers = m_systemPrinterProperties.GetPrinterInstancesByPort(printDriverModelName, portName);
            ReturnStatusType resultValue = ReturnStatusType.OK;
            foreach (string printerName in printers)
            {
                m_logger.LogInfo("  printerFriendlyName        = " + printerName, LogCat.PrintUI);
                // Unlike DeletePrintDriverInstances, deletion goes ahead even when cancelling jobs
                // failed. The cancel result is then overwritten, and only the last printer's
                // delete result is returned.
                resultValue = m_systemPrinterProperties.CancelAllPrintJobs(printerName);

                if (resultValue == ReturnStatusType.FAIL)
                {
                    m_logger.LogInfo("Deleting of print jobs failed.", LogCat.PrintUI);
                }

                string deletePrintDriverInstance = String.Format(m_deletePrintDriverInstance, printerName);
                resultValue = RunCommand(deletePrintDriverInstance);

                if (resultValue == ReturnStatusType.FAIL)
                {
                    m_logger.LogInfo("Deleting of printer instance failed.", LogCat.PrintUI);
                }
            }

            m_logger.LogInfo("Returning: " + resultValue, LogCat.PrintUI);
            return resultValue;
        }

        /// <summary>
        /// Deletes a printer instance first.
        /// </summary>
        /// <param name="printDriverModelName">Name of the print instance.</param>
        /// <param name="portName">Name of the USB sub port.</param>
        /// <returns>Result of the last operation.</returns>
        public ReturnStatusType DeleteUSBPrintInstance(string printDriverModelName, string portName)
        {
            m_logger.LogInfo("Removing Printer Driver By Port:", LogCat.PrintUI);
            m_logger.LogInfo("  printDriverName        = " + printDriverModelName, LogCat.PrintUI);
            m_logger.LogInfo("  PortName               = " + portName, LogCat.PrintUI);

            // An empty list returns OK without running any command.
            List<string> printers = m_systemPrinterProperties.GetPrinterInstancesBySubPort(printDriverModelName, portName);
            ReturnStatusType resultValue = ReturnStatusType.OK;
            foreach (string printerName in printers)
            {
                m_logger.LogInfo("  printerFriendlyName        = " + printerName, LogCat.PrintUI);
                // Deletion goes ahead even when cancelling jobs failed. Only the last printer's
                // delete result is returned.
                resultValue = m_systemPrinterProperties.CancelAllPrintJobs(printerName);

                if (resultValue == ReturnStatusType.FAIL)
                {
                    m_logger.LogInfo("Deleting of print jobs failed.", LogCat.PrintUI);
                }

                string deletePrintDriverInstance = String.Format(m_deletePrintDriverInstance, printerName);
                resultValue = RunCommand(deletePrintDriverInstance);

                if (resultValue == ReturnStatusType.FAIL)
                {
                    m_logger.LogInfo("Deleting of printer instance failed.", LogCat.PrintUI);
                }
            }

            m_logger.LogInfo("Returning: " + resultValue, LogCat.PrintUI);
            return resultValue;
        }

        /// <summary>
        /// Uses printui.dll calls to delete a printer driver if is already not in use.
        /// </summary>
        /// <param name="printDriverName">Name of the print driver.</param>
        public int RemovePrinterDriver(string printDriverName)
        {
            m_logger.LogInfo("Removing Printer Driver:", LogCat.PrintUI);
            m_logger.LogInfo("  printDriverName        = " + printDriverName, LogCat.PrintUI);

            // Calls the API directly instead of RunCommand. The raw printui code is returned
            // unmapped, and exceptions are not caught here.
            string removePrintDriver = String.Format(m_removePrintDriver, printDriverName);
            m_logger.LogInfo("Executing: " + removePrintDriver, LogCat.PrintUI);
            int iRetVal = m_printUIAPI.PrintUIEntry(removePrintDriver);

            m_logger.LogInfo("PrintUI.dll returned: " + iRetVal, LogCat.PrintUI);
            m_logger.LogInfo("PrintUI.dll returned: " + ErrorString.GetErrorString(iRetVal), LogCat.PrintUI);

            m_logger.LogInfo("Returning: " + iRetVal, LogCat.PrintUI);
            return iRetVal;
        }

        /// <summary>
        /// Sends a "testpage" to the printer setup with printerFriendlyName.
        /// </summary>
        /// <param name="printerFriendlyName">Printer installed with friendly name.</param>
        /// <returns>Result of RunCommand.</returns>
        public ReturnStatusType PrintWindowsTestPage(string printerFriendlyName)
        {
            // The printer name is inserted inside quotes without escaping; a name containing a
            // double quote breaks the command.
            string testPageString = String.Format(m_printTestPageString, printerFriendlyName);
            return RunCommand(testPageString);
        }

        /// <summary>
        /// Send a "set as default printer" command.
        /// </summary>
        /// <param name="printerFriendlyName">Printer installed with friendly name.</param>
        /// <returns>Result of RunCommand.</returns>
        public ReturnStatusType SetDefaultPrinter(string printerFriendlyName)
        {
            string defaultPrinterString = String.Format(m_defaultPrinterString, printerFriendlyName);
            return RunCommand(defaultPrinterString);
        }

        /// <summary>
        /// Sets the comment on the printer object in the print manager.
        /// </summary>
        /// <param name="printerFriendlyName">Printer installed with friendly name.</param>
        /// <param name="commentText">New comment.</param>
        /// <returns>Result of RunCommand.</returns>
        public ReturnStatusType SetPrinterComment(string printerFriendlyName, string commentText)
        {
            // Both values are inserted inside quotes without escaping, so neither may contain a
            // double quote.
            string commentString = String.Format(m_commentString, printerFriendlyName, commentText);
            return RunCommand(commentString);
        }
    }
}

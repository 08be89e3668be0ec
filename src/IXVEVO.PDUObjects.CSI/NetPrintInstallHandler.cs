/*
 * Installs a network print driver for a discovered device by checking its data, resolving driver
 * details and driving the print wrapper. Install checks the device and the required strings, then
 * picks an address through NetInstallHandlerHelper. It finds the device's model in the supplied
 * list to get an identifier, appends any domain to the host name, and asks the driver management
 * object for the INF path. It then calls the wrapper's Setup and, only if that succeeds, Execute,
 * and returns whichever status came last.
 */
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using System.Collections.Generic;

namespace IXVEVO.PDUObjects.CSI
{
    public class NetPrintInstallHandler : INetPrintInstallHandler
    {
        private readonly ILogger m_logger;
        private readonly INetPrintWrapper m_netPrintWrapper;
        private readonly IDriverManagement m_driverManagement;

        public NetPrintInstallHandler(ILogger logger, INetPrintWrapper netPrintWrapper, IDriverManagement driverManagement)
        {
            m_logger = logger;
            m_netPrintWrapper = netPrintWrapper;
            m_driverManagement = driverManagement;
        }

        public ReturnStatusType Install(string plugInPath, string plugInName, string infFileName,
            Installer_NetworkPrinter discoveredPrinter, List<ModelInfoData> models, string printerPortName, string printDriverName)
        {
            // Checked before anything else because every later step reads members of
            // discoveredPrinter.
            if (discoveredPrinter.IsNull())
            {
                m_logger.LogError("Essential variable is null.  discoveredPrinter = " + discoveredPrinter);
                m_logger.LogInfo("Returning: FinishedFailError");
                return ReturnStatusType.FinishedFailError;
            }

            var modelName = discoveredPrinter.ModelName;
            var hostName = discoveredPrinter.HostName;
            // The chosen address can be the IPv6 string, and it is used both in the checks below
            // and in Setup's address argument.
            var ipAddress = GetAppropriateIPAddress(discoveredPrinter.IPv4Address, discoveredPrinter.IPv6Addresses, discoveredPrinter.numIPv6Addresses);
            var hardwareAddress = discoveredPrinter.HardwareAddress;

            // Either a host name or an address is enough; all other listed values must be
            // non-empty. Setup repeats similar checks, but this log names every value.
            if ((string.IsNullOrEmpty(infFileName)) ||
                (string.IsNullOrEmpty(printerPortName)) ||
                (string.IsNullOrEmpty(printDriverName)) ||
                (string.IsNullOrEmpty(modelName)) ||
                ((string.IsNullOrEmpty(hostName)) && (string.IsNullOrEmpty(ipAddress))) ||
                (string.IsNullOrEmpty(hardwareAddress)))
            {
                m_logger.LogError("Essential variable is null or empty.  infFileName = " + infFileName + ", modelName = " + modelName + ", hostName = " + hostName + ", ipAddress = " + ipAddress + ", hardwareAddress = " + hardwareAddress);
                m_logger.LogInfo("Returning: FinishedFailError");
                return ReturnStatusType.FinishedFailError;
            }
            
            if (models.IsNull() || (models.Count.Equals(0)))
            {
                m_logger.LogError("Null or empty model list");
                m_logger.LogInfo("Returning: FinishedFailError");
                return ReturnStatusType.FinishedFailError;
            }

            // Null means no match yet. The first model whose DeviceModelName equals the device's
            // model name, compared case-sensitively, supplies ParbID and ends the search.
            string usbID = null;
            foreach (var model in models)
            {
                if (discoveredPrinter.ModelName.Equals(model.DeviceModelName))
                {
                    usbID = model.ParbID;
                    m_logger.LogInfo("Found discoveredPrinter.ModelName (" + discoveredPrinter.ModelName + ") in InstallerConfig model list.");
                    m_logger.LogInfo("usbID set to: " + usbID);
                    break;
                }
            }
            // This branch is also taken when the matching model has a null ParbID. An empty ParbID
            // passes here but is refused by Setup.
            if (usbID.IsNull())
            {
                m_logger.LogError("Cound not find a model listed in the Installer Config model list that matches the model name of the discovered device.");
                m_logger.LogInfo("Discovered device ModelName = " + discoveredPrinter.ModelName);
                m_logger.LogInfo("ModelNames listed in Installer Config model list:");
                foreach (var model in models)
                {
                    m_logger.LogInfo("    " + model.DeviceModelName);
                }
                m_logger.LogInfo("Returning: FinishedFailError");
                return ReturnStatusType.FinishedFailError;
            }


            // Example: host "prn01" with domain "lab" becomes "prn01.lab", and that is the host
            // name Setup receives.
            if (!string.IsNullOrEmpty(discoveredPrinter.DomainName))
            {
                m_logger.LogInfo("DomainName specified in the discovered printer: " + discoveredPrinter.DomainName);
                m_logger.LogInfo("DomainName will be appended to HostName: " + hostName);
                hostName += "." + discoveredPrinter.DomainName;
            }

            // Returns the path recorded for this INF's file name, or infFileName itself when none
            // was recorded.
            var infFileFromDriverStore = m_driverManagement.GetInfPath(infFileName);

            m_logger.LogInfo("Calling NetPrintWrapper.Setup()");
            m_logger.LogInfo("plugInPath: " + plugInPath);
            m_logger.LogInfo("plugInName: " + plugInName);
            m_logger.LogInfo("infFileName (passed in): " + infFileName);
            m_logger.LogInfo("infFileFromDriverStore: " + infFileFromDriverStore);
            m_logger.LogInfo("usbID: " + usbID);
            m_logger.LogInfo("hostName: " + hostName);
            m_logger.LogInfo("ipAddress: " + ipAddress);
            m_logger.LogInfo("hardwareAddress: " + hardwareAddress);

            // The plug-in path and name become the executable that the wrapper runs.
            ReturnStatusType retVal = m_netPrintWrapper.Setup(plugInPath, plugInName, printerPortName,
                infFileFromDriverStore, printDriverName, ipAddress, usbID, discoveredPrinter.HardwareAddress, hostName);
            // Execute relies on the values Setup stored in the wrapper, so it runs only after a
            // successful Setup. A failed Setup's status is returned as is.
            if (retVal.Equals(ReturnStatusType.Success))
            {
                m_logger.LogInfo("Calling NetPrintWrapper.Execute()");
                retVal = m_netPrintWrapper.Execute();
            }
            m_logger.LogInfo("Returning: " + retVal);
            return retVal;
        }

        /// <summary>
        /// Builds a fresh helper for each call with this handler's logger; the helper holds no
        /// other state.
        /// </summary>
        private string GetAppropriateIPAddress(string ipv4Address, string ipv6Addresses, uint numipv6Addresses)
        {
            return new NetInstallHandlerHelper(m_logger).GetAppropriateIPAddress(ipv4Address, ipv6Addresses, numipv6Addresses);
        }
    }
}

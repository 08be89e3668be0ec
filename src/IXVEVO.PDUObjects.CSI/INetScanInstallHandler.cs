using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.CommonTools.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// Installs and removes a scan driver for a discovered device. Install takes no port or driver
    /// name, and Uninstall takes no arguments, so the implementation itself must track what it set
    /// up in order to undo it.
    /// </summary>
    public interface INetScanInstallHandler
    {

        /// <summary>
        /// Install printer on the device.
        /// </summary>
        /// <param name="plugInPath">Full directory path for us to get miscellaneous plugin files from.(inf files, etc)</param>
        /// <param name="plugInName">Dll name, without trailing extension.</param>
        /// <param name="infFileName">Name of the inf file from the package to use (in printPackage directory)</param>
        /// <param name="discoveredPrinter">Includes FriendlyName</param>
        /// <param name="models">This is extra metadata.</param>
        /// <returns>Return code from install operation.</returns>
        ReturnStatusType Install(string plugInPath, string plugInName, string infFileName, Installer_NetworkPrinter discoveredPrinter, List<ModelInfoData> models);

        /// <summary>
        /// Uninstall scan driver from this device.
        /// </summary>
        /// <returns>Return code from uninstall operation.</returns>
        ReturnStatusType Uninstall();
    }
}

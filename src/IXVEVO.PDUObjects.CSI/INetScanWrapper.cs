using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// This is a multi thread wrapper around (in this case) RemoveDriver.
    /// </summary>
    public interface INetScanWrapper
    {
        /// <summary>
        /// Spawned process.
        /// </summary>
        string ExecutableName { get; }

        /// <summary>
        /// Path of spawned process.
        /// </summary>
        string ExecutablePath { get; }

        /// <summary>
        /// Command line.
        /// </summary>
        string Command { get; }

        /// <summary>
        /// Sets up the execution of the specified scan driver buit against the supplied print driver INF file,.
        /// and scanDriverName, usbID, hostName, ipV4Address, hardwareAddress, ipScanValue parameters
        /// </summary>
        /// <param name="executablePath">Directory path of executable.</param>
        /// <param name="executableName">Executable to spawn.</param>
        /// <param name="scanDriverInf">name of inf file to install</param>
        /// <returns>Success, or see setter.</returns>
        ReturnStatusType Setup(string executablePath, string executableName, string scanDriverInf, string usbID, string hostName, string ipV4Address, string hardwareAddress, string ipScanValue);

        /// <summary>
        /// Execute the print driver PNP command with this thread.
        /// </summary>
        /// <returns>OK or FAIL, will not indicate result of spawned command.</returns>
        ReturnStatusType Execute();
    }
}

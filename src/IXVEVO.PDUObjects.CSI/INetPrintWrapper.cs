using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// This is a multi thread wrapper around (in this case) RemoveDriver.
    /// </summary>
    public interface INetPrintWrapper
    {
        /// <summary>
        /// Spawned process.
        /// </summary>
        string ExecutableName { get;}

        /// <summary>
        /// Path of spawned process.
        /// </summary>
        string ExecutablePath { get; }

        /// <summary>
        /// Command line.
        /// </summary>
        string Command { get; }

        /// <summary>
        /// Setup wrapper with executable data.
        /// </summary>
        /// <param name="executablePath">Directory path of executable.</param>
        /// <param name="executableName">Executable to spawn.</param>
        /// <param name="printDriverName">name of printer to uninstall</param>
        /// <returns>Success, or see setter.</returns>
        ReturnStatusType Setup(string executablePath, string executableName, string printerPortName, string printDriverInf, string printDriverName, string ipV4Address, string usbID, string hardwareAddress, string hostName);

        /// <summary>
        /// Execute the printui.dll command with this thread.
        /// </summary>
        /// <returns>OK or FAIL, will not indicate result of spawned command.</returns>
        ReturnStatusType Execute();
    }
}

namespace IXVEVO.CommonTools.CSI
{
    /// <summary>
    /// Starts an executable and waits for it, handed in by the caller.
    /// </summary>
    public interface IProcessStart
    {
        /// <summary>
        /// Sets up the process to start.
        /// </summary>
        /// <param name="executablePath">Directory path of executable.</param>
        /// <param name="executableName">Executable to spawn.</param>
        /// <param name="command">Command line.</param>
        void Setup(string executablePath, string executableName, string command);

        /// <summary>
        /// Starts the process.
        /// </summary>
        void Start();

        /// <summary>
        /// Waits for the process to exit.
        /// </summary>
        void WaitForCompletion();

        /// <summary>
        /// Gets the exit code of the process.
        /// </summary>
        /// <returns>Exit code.</returns>
        int GetReturnValue();
    }
}

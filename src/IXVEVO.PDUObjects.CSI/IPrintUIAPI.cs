namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// This is an interface to the printui.dll code.
    /// </summary>
    public interface IPrintUIAPI
    {
        /// <summary>
        /// This method passes a string of commands into the monolithic PRINTUI.DLL code.
        /// </summary>
        /// <param name="commandLine">Print system command string (should be one of private commands in PrintUIDLLCommand).</param>
        /// <returns>0 = success, 1 = could not delete driver because it is in use, -1 -> n =
        /// Windows error codes</returns>
        int PrintUIEntry(string commandLine);
    }
}

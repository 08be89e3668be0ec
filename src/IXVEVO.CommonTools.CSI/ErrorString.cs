using System.ComponentModel;

namespace IXVEVO.CommonTools.CSI
{
    public static class ErrorString
    {
        /// <summary>
        /// Gets the system's text for a Windows error code.
        /// </summary>
        /// <param name="errorCode">Windows error code.</param>
        /// <returns>Text of the error.</returns>
        public static string GetErrorString(int errorCode)
        {
            return new Win32Exception(errorCode).Message;
        }
    }
}

/*
 * Wraps the PrintUIEntryW export of printui.dll. PrintUIEntry logs the command line, calls the
 * export with null window and instance handles and a show value of 0, logs the result through
 * ErrorString.GetErrorString, and returns the raw integer.
 */
using System;
using System.Runtime.InteropServices;
using IXVEVO.CommonTools.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    public class PrintUIAPIMarshaller : IPrintUIAPI
    {
        private ILogger m_logger = null;

        public PrintUIAPIMarshaller(ILogger logger)
        {
            m_logger = logger;
            m_logger.LogInfo("Constructor called.");
        }

        [DllImport("printui.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 PrintUIEntryW(IntPtr hwnd, IntPtr hinst,
            [MarshalAs(UnmanagedType.LPTStr)] String lpszCmdLine, Int32 nCmdShow);

        public Int32 PrintUIEntry(string commandLine)
        {
            m_logger.LogInfo("PrintUIEntry starting " + commandLine);
            int iRet = PrintUIEntryW(IntPtr.Zero, IntPtr.Zero, commandLine, 0);
            m_logger.LogInfo("PrintUIEntry returned " + ErrorString.GetErrorString(iRet));
            return iRet;
        }
    }

}

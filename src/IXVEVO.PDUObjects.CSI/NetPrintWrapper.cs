/*
 * Turns print install parameters into a command line for an external executable and runs it
 * through a process starter. Setup checks its arguments, records the executable path and name,
 * builds the switch string and hands all three to the starter. Execute then starts the process,
 * waits for it and maps its exit code to a status. Execute needs a prior successful Setup, because
 * it refuses to run while any stored value is null.
 */
using System;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using System.Text;

namespace IXVEVO.PDUObjects.CSI
{
    public class NetPrintWrapper : INetPrintWrapper
    {
        private readonly ILogger m_logger;
        private readonly IProcessStart m_processStart;
 
        public NetPrintWrapper(ILogger logger, IProcessStart processStart)
        {
            m_logger = logger;
            m_processStart = processStart;
        }

        public string ExecutableName { get; private set; }

        public string ExecutablePath { get; private set; }

        public string Command { get; private set; }

        public ReturnStatusType Setup(string executablePath, string executableName, string printerPortName, string printDriverInf, string printDriverName, string ipV4Address, string usbID, string hardwareAddress, string hostName)
        {
            // executablePath may be empty but not null, and either hostName or ipV4Address is
            // enough.
            if ((executablePath.IsNull()) ||
                (string.IsNullOrEmpty(executableName)) ||
                (string.IsNullOrEmpty(printerPortName)) ||
                (string.IsNullOrEmpty(printDriverInf)) ||
                (string.IsNullOrEmpty(printDriverName)) ||
                (string.IsNullOrEmpty(usbID)) ||
                ((string.IsNullOrEmpty(hostName)) && (string.IsNullOrEmpty(ipV4Address))) ||
                (string.IsNullOrEmpty(hardwareAddress)))
            {
                m_logger.LogError("Invalid Parameters sent in.  Returning Error.");
                return ReturnStatusType.FinishedFailError;
            }

            ExecutableName = executableName;
            ExecutablePath = executablePath;

            // Example order: -p PORT -f "inf" -m "driver" -c "Network" -a "addr" -d "id" -e "hw"
            // -h "host", with -a and -h left out when their values are empty. Quoted values go
            // through EscapeArgument, while the port name is appended as is.
            StringBuilder sb = new StringBuilder();
            sb.Append("-p " + printerPortName + " ");
            sb.Append("-f " + "\"" + EscapeArgument(printDriverInf) + "\"" + " ");
            sb.Append("-m " + "\"" + EscapeArgument(printDriverName) + "\"" + " ");
            sb.Append("-c \"Network\"" + " ");
            if (!string.IsNullOrEmpty(ipV4Address))
            {
                sb.Append("-a " + "\"" + EscapeArgument(ipV4Address) + "\"" + " ");
            }
            sb.Append("-d " + "\"" + EscapeArgument(usbID) + "\"" + " ");
            sb.Append("-e " + "\"" + EscapeArgument(hardwareAddress) + "\"" + " ");
            if (!string.IsNullOrEmpty(hostName))
            {
                sb.Append("-h " + "\"" + EscapeArgument(hostName) + "\"");
            }

            Command = sb.ToString();

            m_logger.LogInfo("ExecutablePath = " + ExecutablePath);
            m_logger.LogInfo("ExecutableName = " + ExecutableName);
            m_logger.LogInfo("Command = " + Command);

            m_processStart.Setup(ExecutablePath, ExecutableName, Command);

            return ReturnStatusType.Success;
        }

        public ReturnStatusType Execute()
        {
            m_logger.LogInfo("Calling processStart.Start()...");
            try
            {
                // None of these is null after a successful Setup, since Setup assigns all three.
                if ((ExecutablePath.IsNull()) || (ExecutableName.IsNull()) || (Command.IsNull()))
                {
                    m_logger.LogInfo("Setup() was not called.");
                    return ReturnStatusType.FinishedFailError;
                }
                
                m_processStart.Start();
                m_processStart.WaitForCompletion();

                int retVal = m_processStart.GetReturnValue();

                // Only exit code 0 counts as success. Any other code is logged and reported as a
                // failure, and exceptions from the starter also become a failure.
                if (retVal.Equals(0))
                {
                    return ReturnStatusType.Success;
                }

                m_logger.LogError(ExecutableName + " returned error: " + retVal);
                return ReturnStatusType.FinishedFailError;
            }
            catch (Exception ex)
            {
                m_logger.LogError(ex);
                return ReturnStatusType.FinishedFailError;
            }
        }

        /// <summary>
        /// Escapes a value to sit inside double quotes under the Windows argument-splitting rules.
        /// Backslashes are counted and written out only once the next character is known. Before a
        /// quote they are doubled and one more is added to escape the quote; before other
        /// characters they stay literal. Trailing backslashes are doubled so the caller's closing
        /// quote is not escaped. Example: a\"b becomes a\\\"b, and C:\dir\ becomes C:\dir\\.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                    escaped.Append('\\', backslashes * 2 + 1);
                else
                    escaped.Append('\\', backslashes);
                backslashes = 0;
                escaped.Append(ch);
            }
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }
    }
}

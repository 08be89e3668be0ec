/*
 * Builds a command line for a network scan install executable and runs it through a process
 * starter. Setup checks its arguments, records the executable path and name, assembles the
 * switches and passes all three to the starter. Execute starts the process, waits and maps the
 * exit code to a status. Execute needs a successful Setup first, because it refuses to run while a
 * stored value is null.
 */
using System;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using System.Text;

namespace IXVEVO.PDUObjects.CSI
{
    public class NetScanWrapper : INetScanWrapper
    {
        /// <summary>
        /// These are the exit codes Execute maps to Success and SuccessRebootRequired; any other
        /// code is a failure.
        /// </summary>
        const int RET_SUCCESS = 0;
        const int RET_SUCCESS_REBOOT_REQUIRED = 3010;
        private readonly ILogger m_logger;
        private readonly IProcessStart m_processStart;
        
        public NetScanWrapper(ILogger logger, IProcessStart processStart)
        {
            m_logger = logger;
            m_processStart = processStart;
        }

        public string ExecutableName { get; private set; }

        public string ExecutablePath { get; private set; }

        public string Command { get; private set; }

        public ReturnStatusType Setup(string executablePath, string executableName, string scanDriverInf, string usbID, string hostName, string ipV4Address, 
            string hardwareAddress, string ipScanParamValue)
        {
            // executablePath only needs to be non-null, and hostName and ipV4Address need just one
            // non-empty value. Every other argument, including the suffix, must be non-empty.
            if ((executablePath.IsNull()) ||
                (string.IsNullOrEmpty(executableName)) ||
                (string.IsNullOrEmpty(scanDriverInf)) ||
                (string.IsNullOrEmpty(usbID)) ||
                ((string.IsNullOrEmpty(hostName))&&(string.IsNullOrEmpty(ipV4Address))) ||
                (string.IsNullOrEmpty(hardwareAddress)) ||
                (string.IsNullOrEmpty(ipScanParamValue)))
            {
                m_logger.LogError("Invalid Parameters sent in.  Returning Error.");
                return ReturnStatusType.FinishedFailError;
            }

            ExecutableName = executableName;
            ExecutablePath = executablePath;

            // Example: -f "inf" -m "ID1&IP_SCAN" -h "host" -a "addr" -e "hw" -n 1, with -h or -a
            // dropped when its value is empty. "-n 1" always ends the line, with no trailing
            // space.
            StringBuilder sb = new StringBuilder();

            sb.Append("-f " + "\"" + EscapeArgument(scanDriverInf) + "\"" + " ");
            // The identifier and the suffix are joined before escaping, so they form one quoted
            // value.
            sb.Append("-m " + "\"" + EscapeArgument(usbID + ipScanParamValue) + "\"" + " ");
            if (!string.IsNullOrEmpty(hostName))
            {
                sb.Append("-h " + "\"" + EscapeArgument(hostName) + "\"" + " ");
            }
            if (!string.IsNullOrEmpty(ipV4Address))
            {
                sb.Append("-a " + "\"" + EscapeArgument(ipV4Address) + "\"" + " ");
            }
            sb.Append("-e " + "\"" + EscapeArgument(hardwareAddress) + "\"" + " " + "-n 1");    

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
            ReturnStatusType result;
            try
            {
                // None of these is null after a successful Setup, which assigns all three. This
                // early return skips the final "Returning" log.
                if ((ExecutablePath.IsNull()) || (ExecutableName.IsNull()) || (Command.IsNull()))
                {
                    m_logger.LogInfo("Setup() was not called.");
                    return ReturnStatusType.FinishedFailError;
                }
                
                m_processStart.Start();
                m_processStart.WaitForCompletion();

                int retVal = m_processStart.GetReturnValue();

                // Example: exit code 0 yields Success, 3010 yields SuccessRebootRequired, and 1
                // yields FinishedFailError.
                if (retVal.Equals(RET_SUCCESS))
                {
                    result = ReturnStatusType.Success;
                }
                else if (retVal.Equals(RET_SUCCESS_REBOOT_REQUIRED))
                {
                    m_logger.LogError(ExecutableName + " returned Success, Reboot Required: " + retVal);
                    result = ReturnStatusType.SuccessRebootRequired;
                }
                else
                {
                    m_logger.LogError(ExecutableName + " returned Error: " + retVal);
                    result = ReturnStatusType.FinishedFailError;
                }
            }
            catch (Exception ex)
            {
                // An exception from starting, waiting or reading the exit code becomes
                // FinishedFailError and still reaches the final log.
                m_logger.LogError(ex);
                result = ReturnStatusType.FinishedFailError;
            }
            m_logger.LogInfo("Returning: " + result);
            return result;
        }

        /// <summary>
        /// Uses the same quoting rule as the print wrapper. Backslash runs are doubled plus one
        /// before a quote and kept as they are before other characters. At the end they are doubled
        /// so the closing quote stays unescaped; for example, x\ becomes x\\.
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

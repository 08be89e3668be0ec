/*
 * Picks the address string a network install uses for a discovered device. It keeps the IPv4 value
 * unless that value is null, empty or the literal "IPv6". In that case it uses the IPv6 string,
 * provided the IPv6 count is nonzero and that string is non-empty.
 */
using IXVEVO.CommonTools.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    public class NetInstallHandlerHelper
    {
        private readonly ILogger m_logger;

        public NetInstallHandlerHelper(ILogger logger)
        {
            m_logger = logger;
        }

        public string GetAppropriateIPAddress(string ipv4Address, string ipv6Addresses, uint numipv6Addresses)
        {
            m_logger.LogInfo("ipv4Address = " + ipv4Address, LogCat.PduCommon);
            m_logger.LogInfo("ipv6Addresses = " + ipv6Addresses, LogCat.PduCommon);
            m_logger.LogInfo("numipv6Addresses = " + numipv6Addresses, LogCat.PduCommon);

            string ipaddress = ipv4Address;
            // Example: with "IPv6", a count of 0 and any IPv6 string, the result stays "IPv6";
            // with a count of 2 and a non-empty IPv6 string, that string is returned.
            if (string.IsNullOrEmpty(ipv4Address) || ipv4Address.Equals("IPv6"))
            {
                if (numipv6Addresses != 0)
                {
                    if (string.IsNullOrEmpty(ipv6Addresses) == false)
                    {
                        m_logger.LogInfo("IPv6 situation detected");
                        ipaddress = ipv6Addresses;
                    }
                }
            }
            m_logger.LogInfo("Returning: " + ipaddress);
            return ipaddress;
        }
    }
}

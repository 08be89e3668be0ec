/*
 * Holds the names and addresses of one printer found on the network as plain settable properties;
 * IPv6 addresses sit in one string beside a separate count.
 */
namespace IXVEVO.CommonTypes.CSI
{
    /// <summary>
    /// A printer discovered on the network.
    /// </summary>
    public class Installer_NetworkPrinter
    {
        public string ModelName { get; set; }

        public string HostName { get; set; }

        public string DomainName { get; set; }

        public string IPv4Address { get; set; }

        public string IPv6Addresses { get; set; }

        public uint numIPv6Addresses { get; set; }

        public string HardwareAddress { get; set; }
    }
}

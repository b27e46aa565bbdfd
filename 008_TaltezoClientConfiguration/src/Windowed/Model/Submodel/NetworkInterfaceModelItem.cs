/*
 * Plain data holder for one network interface's settings: its name, whether it uses DHCP, and its
 * IP address and subnet mask.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
    public class NetworkInterfaceModelItem
    {
        public NetworkInterfaceModelItem()
        {
        }

        public string Interface { get; set; }
        public bool UsingDhcp { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }

    }
}

/*
 * Holds one network interface's display values: its name, whether DHCP is used, and its address
 * and mask.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public class NetworkInterfaceViewItem
    {
        public NetworkInterfaceViewItem() { }

        public string Interface { get; set; }
        public bool UsingDhcp { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
    }
}

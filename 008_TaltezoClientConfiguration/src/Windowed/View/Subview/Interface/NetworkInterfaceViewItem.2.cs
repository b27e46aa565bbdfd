/*
 * A plain holder for one network interface row in a view. The interface name, IP address and
 * subnet mask are strings and UsingDhcp is a flag; none of them is checked.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public class NetworkInterfaceViewItem
    {
        public NetworkInterfaceViewItem()
        {
            
        }
        public string Interface
        {
            get;
            set;
        }
        public bool UsingDhcp
        {
            get;
            set;
        }
        public string IpAddress
        {
            get;
            set;
        }
        public string SubnetMask
        {
            get;
            set;
        }
    }
}

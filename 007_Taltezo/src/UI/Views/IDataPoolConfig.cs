/*
 * Network settings for a data pool connection, plus listing servers and reading or setting the
 * selected server by source id and name.
 */
using System.Net.NetworkInformation;

namespace Taltezo.UI.Views
{
    public interface IDataPoolConfig
    {
        ushort IpPort { get; set; }
        string IpAddress { get; set; }
        string NetworkInterfaceName { get; set; }
        void ListServers();
        bool GetServerSelection(out uint SourceId, out string serverName);
        void SetPreferredServerInfo(uint sourceId, string serverName);

    }
}

using System.Net;

namespace Taltezo.Services.Configuration.Configlib
{
    /// <summary>
    /// Where a NavEngine's configuration store answers over PICD.
    /// </summary>
    public class PicdConnectionInfo
    {
        public PicdConnectionInfo(IPAddress address, ushort port)
        {
            Address = address;
            Port = port;
        }

        public IPAddress Address { get; private set; }

        public ushort Port { get; private set; }
    }
}

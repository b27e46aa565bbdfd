/*
 * UDP setup for a new-style DGPS464 radio. The local key is fixed, and only the remote address
 * varies; that address is also the only value written to configuration.
 */
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class Dgps464UdpPortSetup : UdpPortSetup
    {
        #region Constructors

        /// <summary>
        /// The constructor is private, so instances come only from Create.
        /// </summary>
        private Dgps464UdpPortSetup(UdpPortKey key)
            : base(key)
        {
        }

        #endregion

        #region Static methods

        public static PortSetup Create(string remoteAddress)
        {
            // Every radio gets the same fixed key; the remote address is the only input.
            UdpPortKey key = new UdpPortKey("any", "32110", "32110");

            Dgps464UdpPortSetup udpSettings = new Dgps464UdpPortSetup(key);
            udpSettings.UdpType = EUdpType.UNICAST;
            udpSettings.RemoteIp = remoteAddress;

            return udpSettings;
        }

        #endregion

        #region PortSetup overrides

        public override string ToConfigString()
        {
            // A null or empty address is written as the text Not defined rather than as an empty
            // string.
            if (string.IsNullOrEmpty(RemoteIp))
            {
                return "Not defined";
            }
            else
            {
                return RemoteIp;
            }
        }

        public override string ToDisplayString()
        {
            return "N/A";
        }

        #endregion
    }
}

using System.Text;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Command Interface model. Providing save and load 
    /// </summary>
    public class CommandIfModel : ICommandIfModel
    {
        private ushort _tcpPort;

        /// <summary>
        /// Get/Set Tcp Port
        /// </summary>
        public ushort TcpPort
        {
            get
            {
                return _tcpPort;
            }
            set
            {
                _tcpPort = value;
            }
        }

        /// <summary>
        /// Load from configuration
        /// </summary>
        /// <param name="container">container.</param>
        /// <returns>true on success</returns>
        public bool Load(IStorageContainer container)
        {
            string port = container.GetString("TcpPort");
            ushort val;
            // A missing value, non-numeric text or a number outside 0..65535 fails the load and
            // leaves the current port unchanged.
            if (port == null || !ushort.TryParse(port, out val))
            {
                return false;
            }
                
            _tcpPort = val;
            return true;
        }

        /// <summary>
        /// Save to configuration
        /// </summary>
        /// <param name="container">container.</param>
        /// <returns>true on success.</returns>
        public bool Save(IStorageContainer container)
        {
            // Stored as decimal text, the form Load parses back.
            container.SetString("TcpPort", _tcpPort.ToString());

            return true;
        }
    }
}

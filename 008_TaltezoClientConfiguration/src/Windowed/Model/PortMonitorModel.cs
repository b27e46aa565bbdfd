/*
 * Keeps a single TCP port number that can be read from and written to an IStorageContainer under
 * the key "TcpPort", stored as its decimal text.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public class PortMonitorModel : IPortMonitorModel
    {
        #region IPortMonitorModel Members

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
        /// Fails and keeps the previous port when the entry is missing or is not a whole number
        /// from 0 to 65535; "70000", for example, fails to parse as a ushort.
        /// </summary>
        public bool Load(IStorageContainer container)
        {
           string tcpReaderPortString = container.GetString("TcpPort");
           ushort tcpPort;
           if (tcpReaderPortString == null || (!ushort.TryParse(tcpReaderPortString, out tcpPort)))
           {
              return false;
           }

           _tcpPort = tcpPort;
              
           return true;
        }

        public bool Save(IStorageContainer container)
        {
           container.SetString("TcpPort", _tcpPort.ToString());
           return true;
        }

        private ushort _tcpPort;

        #endregion
    }
}

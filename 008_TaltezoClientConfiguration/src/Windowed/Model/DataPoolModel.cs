/*
 * Holds one data pool's editable settings (name, network interface, UDP address and port) and
 * moves them to and from a storage container. Each editable value sits in a DirtyValue, so Load
 * seeds it through InitialValue, property setters change it through Value, and Save writes back
 * only the values whose IsDirty flag is set. The network interface is kept in its logical form
 * while in memory and mapped to and from the physical device name by NavEngineInterfaceMapper.
 * CheckForErrors lets callers check the current values before saving.
 */
using System;
using System.Text;
using Taltezo.ClientConfiguration.Common;
using System.Net;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Model for data pool
    /// </summary>
    public class DataPoolModel : IDataPoolModel
    {
        #region Members

        DirtyValue<string> _datPoolName;
        DirtyValue<string> _networkInterface;
        /// <summary>
        /// Plain flag, not dirty-tracked and never written by Save; Load sets it from whether the
        /// stored device had a logical-name mapping.
        /// </summary>
        bool _networkInterfaceValid;
        DirtyValue<IPAddress> _udpAddress;
        DirtyValue<UInt16> _udpPort;

        #endregion

        #region Construction

        public DataPoolModel()
        {
            _datPoolName = new DirtyValue<string>();
            _networkInterface = new DirtyValue<string>();
            _udpAddress = new DirtyValue<IPAddress>();
            _udpPort = new DirtyValue<ushort>();
        }

        #endregion //Construction

        #region IDataPoolModel Members

        public string[] GetNetworkInterfaceNames()
        {
            return NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false);
        }

        #endregion

        #region Properties

        public string DataPoolName
        {
            get
            {
                return _datPoolName.Value;
            }
            set
            {
                _datPoolName.Value = value;
            }
        }

        public string NetworkInterface
        {
            get
            {
                return _networkInterface.Value;
            }
            set
            {
                _networkInterface.Value = value;
            }
        }

        public bool NetworkInterfaceValid
        {
            get
            {
                return _networkInterfaceValid;
            }
            set
            {
                _networkInterfaceValid = value;
            }
        }

        public IPAddress UdpAddress
        {
            get
            {
                return _udpAddress.Value;
            }
            set
            {
                _udpAddress.Value = value;
            }
        }

        public UInt16 UdpPort
        {
            get
            {
                return _udpPort.Value;
            }
            set
            {
                _udpPort.Value = value;
            }
        }

        #endregion //Properties

        #region IDataSource Members

        public bool Load(Taltezo.HmiLib.VesselShape.Model.IStorageContainer container)
        {
            bool nameValid;
            bool netvalid;
            bool addrValid;
            bool portValid;
            // Each read defaults to an empty string and reports separately, through its out flag,
            // whether the key was found valid; those flags only affect the final return value, not
            // whether loading proceeds.
            string name = container.GetString("Name", String.Empty, out nameValid);
            string localDataSource = container.GetString("EtherDevice", String.Empty, out netvalid);
            string udpAddr = container.GetString("UdpAddress", String.Empty, out addrValid);
            string udpPort = container.GetString("UdpPort", String.Empty, out portValid);

            IPAddress ipAddr;
            UInt16 port;
            // Any null value or unparsable address or port aborts before any field is touched, so
            // the model keeps its previous values. For example, a stored port of "70000" is
            // outside the UInt16 range of 0 to 65535, so TryParse fails and Load returns false.
            if (name == null ||
                localDataSource == null ||
                udpAddr == null ||
                udpPort == null ||
                IPAddress.TryParse(udpAddr, out ipAddr) == false ||
                UInt16.TryParse(udpPort, out port) == false)
            {
                return false;
            }

            _datPoolName.InitialValue = name;
            string logicalName = NavEngineInterfaceMapper.Instance.GetLogicalName(localDataSource);
            // A device the mapper does not recognise is still shown, using its raw stored name,
            // but it is marked invalid.
            if (logicalName != null)
            {
                _networkInterface.InitialValue = logicalName;
                _networkInterfaceValid = true;
            }
            else
            {
                _networkInterface.InitialValue = localDataSource;
                _networkInterfaceValid = false;
            }

            _udpAddress.InitialValue = ipAddr;
            _udpPort.InitialValue = port;

            // Reaching this point means all fields were seeded, yet the result is still false if
            // any key's validity flag was false.
            return nameValid && netvalid && addrValid && portValid;
        }

        public bool Save(Taltezo.HmiLib.VesselShape.Model.IStorageContainer container)
        {
            // The physical name is resolved even when the interface is unchanged, so an interface
            // that cannot be mapped blocks saving every field and leaves all dirty flags set.
            string physicalName = NavEngineInterfaceMapper.Instance.GetPhysicalName(_networkInterface.Value);
            if (!String.IsNullOrEmpty(physicalName))
            {
                bool saved1 = true;
                bool saved2 = true;
                bool saved3 = true;
                bool saved4 = true;
                // Each dirty flag is cleared right after its write, whether or not SetString
                // succeeded.
                if (_datPoolName.IsDirty == true)
                {
                    saved1 = container.SetString("Name", _datPoolName.Value);
                    _datPoolName.ResetDirtyFlag();
                }
                if (_networkInterface.IsDirty == true)
                {
                    saved2 = container.SetString("EtherDevice", physicalName);
                    _networkInterface.ResetDirtyFlag();
                }
                if (_udpAddress.IsDirty == true)
                {
                    saved3 = container.SetString("UdpAddress", _udpAddress.Value.ToString());
                    _udpAddress.ResetDirtyFlag();
                }
                if (_udpPort.IsDirty == true)
                {
                    saved4 = container.SetString("UdpPort", _udpPort.Value.ToString());
                    _udpPort.ResetDirtyFlag();
                }

                // True only when every attempted write succeeded; fields that were not dirty count
                // as saved.
                return saved1 && saved2 && saved3 && saved4;
            }
            else
            {
                return false;
            }
        }

        #endregion //IDataSource Members

        #region IStandAloneModel Members

        /// <summary>
        /// Returns true when an error is found, reporting only the first failing check in the order
        /// name, interface, address. Every UInt16 value passes for the port.
        /// </summary>
        public bool CheckForErrors(out string message)
        {
            if (String.IsNullOrEmpty(_datPoolName.Value))
            {
                message = "Data pool name is invalid";
                return true;
            }
            if (String.IsNullOrEmpty(_networkInterface.Value))
            {
                message = "Network interface is invalid";
                return true;
            }
            if (_udpAddress.Value == null)
            {
                message = "UDP address is invalid";
                return true;
            }
            
            message = String.Empty;
            return false;
        }

        #endregion //IStandAloneModel Members
    }
}

/*
 * Reports a new data pool connection to event handlers. It holds the pool address, port, network
 * interface name and pool information exactly as passed to the constructor, with no checks, and
 * exposes them through read-only properties, so the values cannot change after construction.
 */
using System;
using Taltezo.Services.DataPool;

namespace Taltezo.UI.Views
{
    public class ConnectionChangedEventArgs : EventArgs
    {
        #region Members

        string _dataPoolAddress;
        /// <summary>
        /// As a ushort, the port is limited to the range 0 to 65535.
        /// </summary>
        ushort _dataPoolPort;
        string _networkInterface;
        DataPool.PoolInfo _poolInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a ConnectionChangedEventArgs instance.
        /// </summary>
        public ConnectionChangedEventArgs( string dataPoolAddress, UInt16 dataPoolPort,
            string networkInterface, DataPool.PoolInfo poolInfo )
        {
            this._dataPoolAddress = dataPoolAddress;
            this._dataPoolPort = dataPoolPort;
            this._networkInterface = networkInterface;
            this._poolInfo= poolInfo;
        }

        #endregion

        #region Properties

        public string DataPoolAddress
        {
            get { return _dataPoolAddress; }
        }

        public ushort DataPoolPort
        {
            get { return _dataPoolPort; }
        }

        public string NetworkInterface
        {
            get { return _networkInterface; }
        }

        public DataPool.PoolInfo PoolInformation
        {
            get { return _poolInfo; }
        }

        #endregion
    }
}

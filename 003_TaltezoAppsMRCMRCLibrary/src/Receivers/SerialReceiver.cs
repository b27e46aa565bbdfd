using System;
using Taltezo.HmiLib.Network;

namespace Taltezo.Apps.MRC.MRCLibrary.Receivers
{
    /// <summary>
    /// Stores the port settings only. Start always returns false, IsRunning is always false, and
    /// DataReceivedEvent is never raised here.
    /// </summary>
    public class SerialReceiver : IDataReceiver
    {
        public SerialReceiver(string id, uint baudRate, SerialPortSetup.EParity parity)
        {
            _id = id;
            _baudRate = baudRate;
            _parity = parity;
        }

        public event EventHandler<DataReceivedEventArgs> DataReceivedEvent;

        public string Id
        {
            get
            {
                return _id;
            }
        }

        public bool IsRunning
        {
            get
            {
                return false;
            }
        }

        public bool Start()
        {
            return false;
        }

        public void Stop()
        {
        }

        private readonly string _id;
        private readonly uint _baudRate;
        private readonly SerialPortSetup.EParity _parity;
    }
}

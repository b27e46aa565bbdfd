/*
 * Collects the baud rates on offer, with display text for each, for whatever code fills it.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class BaudRatesRequestEventArgs : EventArgs
    {
        private IDictionary<SerialPortSetup.EBaudRate, string> _baudRateDictionary;

        public BaudRatesRequestEventArgs()
        {
            // Starts empty, so readers need no null check unless the setter replaces it.
            _baudRateDictionary = new Dictionary<SerialPortSetup.EBaudRate, string>();
        }

        public IDictionary<SerialPortSetup.EBaudRate, string> BaudRates
        {
            get { return _baudRateDictionary; }
            set { _baudRateDictionary = value; }
        }
    }
}

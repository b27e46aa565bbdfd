/*
 * Carries a port setting string to validate; the Ethernet flag, result and message are outputs,
 * and the result stays false unless set.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class Dgps464PortValidationEventArgs : EventArgs
    {
        public Dgps464PortValidationEventArgs(string portSetting)
        {
            PortSetting = portSetting;
        }

        public string PortSetting { get; private set; }

        public bool IsEthernetPort { get; set; }

        public bool ValidationResult { get; set; }

        public string Message { get; set; }
    }
}

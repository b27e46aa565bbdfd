/*
 * Serial port setup for an old-style DGPS464 radio, created with fixed line settings. It is
 * written to configuration as the physical port name mapped from its logical name, or as none or
 * invalid for empty or bad ports.
 */
using System;

using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class Dgps464SerialPortSetup : SerialPortSetup
    {
        #region Constructor

        public Dgps464SerialPortSetup(SerialPortKey key)
            : base(key)
        {
        }

        #endregion

        #region Static methods

        public static PortSetup Create(string logicalPortName)
        {
            // Create always uses 9600 baud, even parity, 8 data bits and 1 stop bit; only the port
            // name varies.
            SerialPortKey key = new SerialPortKey(logicalPortName);

            return new Dgps464SerialPortSetup(key)
            {
                BaudRate = EBaudRate.BAUD_9600,
                Parity = EParity.EVEN,
                DataBits = 8,
                StopBits = 1
            };
        }

        #endregion

        #region PortSetup overrides

        public override string ToConfigString()
        {
            if (IsNone)
            {
                return "none";
            }
            else
            {
                string portName = string.Empty;

                // A port named none, in any letter case, is written as none. Otherwise an invalid
                // setup writes invalid, and a valid one writes its physical name.
                if (string.Equals(SerialPortKey.PortName, "none", StringComparison.OrdinalIgnoreCase))
                {
                    portName = "none";
                }
                else if (IsInvalid)
                {
                    portName = "INVALID".ToLowerInvariant();
                }
                else
                {
                    portName = NavEngineInterfaceMapper.Instance.GetPhysicalName(SerialPortKey.PortName);
                }

                return portName;
            }
        }

        public override string ToDisplayString()
        {
            // Shows the logical name, whereas ToConfigString writes the physical one.
            return SerialPortKey.PortName;
        }

        #endregion
    }
}

using System;

namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// Serial port identification
    /// </summary>
    public class SerialPortKey : PortKey
    {
        private const string NONE_PORT_NAME = "none";

        private String _portName;

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="portName">A valid port name</param>
        public SerialPortKey(String portName)
        {
            this._portName = portName;
        }

        /// <summary>
        ///  A valid serial port name
        /// </summary>
        public String PortName
        {
            get { return _portName; }
        }

        /// <summary>
        /// Matches "none" in any case, so the "NONE" set by SetPortToNone also counts.
        /// </summary>
        public Boolean IsNone
        {
            get
            {
                return String.Equals(this._portName, NONE_PORT_NAME, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Checks whether another instance of SerialPortKey is equal to this one  
        /// </summary>
        /// <param name="obj">Another instance to test</param>
        /// <returns>True if they are equal</returns>
        public override bool Equals(Object obj)
        {
            Boolean retVal = false;
            SerialPortKey serialPort = obj as SerialPortKey;

            if (serialPort != null)
            {
                retVal = String.Compare(PortName, serialPort.PortName, StringComparison.OrdinalIgnoreCase) == 0;
            }

            return retVal;
        }

        /// <summary>
        /// Computes a hashcode of this instance based on the underlying Port Name only
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this._portName);
        }

        public void SetPortToNone()
        {
            this._portName = "NONE";
        }
    }
}

/*
 * Parses a port setting string by asking each PortSetup type in turn.
 */
namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// Handles conversions to and from a string representation of a port setting string
    /// </summary>
    public class PortSetupString
    {
        /// <summary>
        /// Tries the parsers in a fixed order and the first non-null result wins, so a string that
        /// two types accept goes to the earlier one. Unmatched input becomes UndefinedPortSetup, so
        /// the result is never null.
        /// </summary>
        public static PortSetup Parse(string portString)
        {
            PortSetup ret = null;

            ret = SerialPortSetup.Parse(portString);
            if (ret == null)
                ret = UdpPortSetup.Parse(portString);
            if (ret == null)
                ret = AnalogPortSetup.Parse(portString);
            if (ret == null)
                ret = MrcSerialPortSetup.Parse(portString);
            if (ret == null)
                ret = MrcUdpPortSetup.Parse(portString);
            if (ret == null)
                ret = MrcAnalogPortSetup.Parse(portString);
            if (ret == null)
                ret = new UndefinedPortSetup(portString);

            return ret;
        }
    }
}

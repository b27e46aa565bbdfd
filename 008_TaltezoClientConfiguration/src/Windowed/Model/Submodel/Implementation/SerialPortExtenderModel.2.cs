/*
 * Holds the serial port extender settings, an IP address and an extender type, and moves them to
 * and from a storage container. The type is read and written only when the operating system passed
 * in is Linux. On other systems Load forces Disabled, and Save leaves the stored Type untouched.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class SerialPortExtenderModel : ISerialPortExtenderModel
    {
        #region Implementation of ISerialPortExtenderModel

        public string Address
        {
            get; set;
        }

        public SerialPortExtenderType Type
        {
            get; set;
        }

        public bool Load(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem)
        {
            bool returnValue = false;
            if (container != null)
            {
                bool addrOk;
                Address = container.GetString("IpAddress", "0.0.0.0", out addrOk);
                bool typeOk;

                if (operatingSystem == EngineNetworkInterfaceMapper.EOS.Linux)
                {
                    Type = SerialPortExtenderModel.ParseSerialPortExtenderType(container.GetInteger("Type", 0, out typeOk));
                }
                else
                {
                    Type = SerialPortExtenderType.Disabled;
                    // On other operating systems the stored type is ignored. It counts as read
                    // successfully so it cannot fail the load.
                    typeOk = true;
                }
                returnValue = addrOk && typeOk;
            }
            return returnValue;
        }
        public bool Save(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem)
        {
            bool returnValue = false;
            if (container != null)
            {
                // The address is always written. The result stays true only if every write that
                // ran succeeded.
                returnValue = container.SetString("IpAddress", Address);
                if (operatingSystem == EngineNetworkInterfaceMapper.EOS.Linux)
                {
                    returnValue &= container.SetInteger("Type", SerialPortExtenderModel.SerialPortExtenderTypeToInt(Type));
                }
            }
            return returnValue;
        }

        public static string SerialPortExtenderTypeToString(SerialPortExtenderType candidate)
        {
            switch (candidate)
            {
                case SerialPortExtenderType.MoxaNPort:
                    return "Moxa NPort";
                case SerialPortExtenderType.Disabled:
                default: // IE. Backwards compatibility
                    return "Disabled";
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Stored integers map 1 to MoxaNPort and everything else to Disabled, for example 7 loads
        /// as Disabled; SerialPortExtenderTypeToInt is the reverse.
        /// </summary>
        private static SerialPortExtenderType ParseSerialPortExtenderType(int candidate)
        {
            switch (candidate)
            {
                case 1:
                    return SerialPortExtenderType.MoxaNPort;
                case 0:
                default:
                    return SerialPortExtenderType.Disabled;
            }
        }

        private static int SerialPortExtenderTypeToInt(SerialPortExtenderType candidate)
        {
            switch (candidate)
            {
                case SerialPortExtenderType.MoxaNPort:
                    return 1;
                case SerialPortExtenderType.Disabled:
                default: // IE. Backwards compatibility
                    return 0;
            }
        }
        #endregion
    }
}

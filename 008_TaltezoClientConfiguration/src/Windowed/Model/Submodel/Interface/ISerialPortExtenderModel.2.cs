/*
 * Declares a serial port extender submodel holding an address and type, loaded and saved per
 * operating system.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    /// <summary>
    /// Disabled is 0, so an unset field of this type defaults to it.
    /// </summary>
    public enum SerialPortExtenderType {
        Disabled = 0,
        MoxaNPort = 1
    }
    public interface ISerialPortExtenderModel {

        string Address { get; set; }

        SerialPortExtenderType Type { get; set; }

        bool Load(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem);

        bool Save(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem);
    }
}

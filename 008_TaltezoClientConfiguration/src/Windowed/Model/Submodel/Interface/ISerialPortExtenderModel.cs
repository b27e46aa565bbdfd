/*
 * Contract for a serial port extender address and type. Load and Save both take the operating
 * system value from EngineNetworkInterfaceMapper along with the storage container.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ISerialPortExtenderModel
    {
        string Address { get; set; }
        SerialPortExtenderType Type { get; set; }
        bool Load(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem);
        bool Save(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem);
    }
}

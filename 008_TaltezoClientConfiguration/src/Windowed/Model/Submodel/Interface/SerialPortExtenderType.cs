/*
 * Serial port extender types, with Disabled as 0 and the single device type as 1.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum SerialPortExtenderType
    {
        Disabled = 0,
        MoxaNPort
    }
}

/*
 * Powers-of-two values stored as uint; Undefined is zero.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum InterfaceType : uint
    {
        Serial = 1,
        Ethernet = 2,
        Analog = 4,
        Undefined = 0
    }
}

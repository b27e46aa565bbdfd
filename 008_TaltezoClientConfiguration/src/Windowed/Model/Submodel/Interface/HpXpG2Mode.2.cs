/*
 * Byte-sized values: Off is zero and Unknown takes 0xff.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum HpXpG2Mode
    {
        Off = 0x00,
        Normal = 0x03,
        Unknown = 0xff
    }
}

/*
 * The values are not consecutive, so casting 1 or 2 gives an unnamed value.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum HpXpG2Mode
    {
        Off = 0x00,
        Normal = 0x3,
        Unknown = 0xFF
    }
}

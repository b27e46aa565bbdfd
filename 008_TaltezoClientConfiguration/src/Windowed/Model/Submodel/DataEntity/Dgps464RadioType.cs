/*
 * Off is 0, so an unset value of this enum reads as Off.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum Dgps464RadioType
    {
        Off = 0,
        Old = 1,
        New = 2
    }
}

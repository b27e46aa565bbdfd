/*
 * Explicit values 0 to 3; Off is the enum's default value.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum HeightAidingType
    {
        Off = 0,
        Fixed = 1,
        Filter = 2,
        Auto = 3
    }
}

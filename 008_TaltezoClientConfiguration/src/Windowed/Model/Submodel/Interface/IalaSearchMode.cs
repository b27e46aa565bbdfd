/*
 * IALA search modes: Off is pinned to 0, and Auto, SemiAuto and Manual follow as 1 to 3.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum IalaSearchMode
    {
        Off = 0,
        Auto,
        SemiAuto,
        Manual
    }
}

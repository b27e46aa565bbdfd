/*
 * GLONASS options for RTK: Off is 0, UseForRtkAndFloat is 1 and UseForFloat is 2.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum RtkGlonassOption
    {
        Off = 0,
        UseForRtkAndFloat,
        UseForFloat
    }
}

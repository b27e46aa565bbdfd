/*
 * Off is 0 and therefore the default; Red and Auto are 1 and 2.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum HelideckLightOperationState
    {
        Off = 0,
        Red = 1,
        Auto = 2
    }
}

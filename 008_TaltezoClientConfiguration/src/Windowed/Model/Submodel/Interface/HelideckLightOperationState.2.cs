/*
 * Three helideck light states; Off is the zero default.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum HelideckLightOperationState
    {
        Off,
        Red,
        Auto
    }
}

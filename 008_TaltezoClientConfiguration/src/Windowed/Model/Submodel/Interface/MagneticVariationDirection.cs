/*
 * Magnetic variation direction, with West as 0 and East as 1.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum MagneticVariationDirection
    {
        West = 0,
        East
    }
}

/*
 * MSK bit rates: Auto is 0, and Bps50, Bps100 and Bps200 follow as 1 to 3.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum MskBitRate
    {
        Auto = 0,
        Bps50,
        Bps100,
        Bps200
    }
}

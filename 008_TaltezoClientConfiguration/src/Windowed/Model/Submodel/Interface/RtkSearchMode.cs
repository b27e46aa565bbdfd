/*
 * RTK search modes, numbered SAFE 0, NORMAL 1 and FAST 2.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public enum RtkSearchMode
    {
        SAFE = 0,
        NORMAL,
        FAST
    }
}

/*
 * Panel placement choice; the values are implicit, so Right is 0 and Lower is 1.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    public enum PanelPreference
    {
        Right,
        Lower
    }
}

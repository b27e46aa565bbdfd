/*
 * Whether the main view's bar sits at the top or the bottom.
 */
namespace Taltezo.UI.Views
{
    public enum MainViewBarLocation
    {
        Top,
        Bottom
    }
}

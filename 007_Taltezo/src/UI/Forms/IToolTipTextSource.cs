/*
 * Tooltip visibility states, and a source that supplies the text a tooltip displays.
 */
using System.Windows.Forms;

namespace Taltezo.UI.Forms
{
    public enum CaldeviaToolTipState
    {
        Showing,
        Shown,
        Hiding,
        Hidden
    }

    public interface IToolTipTextSource
    {
        string ToolTipText { get; }
    }
}

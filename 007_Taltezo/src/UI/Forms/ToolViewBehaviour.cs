using System.Windows.Forms;

namespace Taltezo.UI.Forms
{
    /// <summary>
    /// Describes how controls should be displayed in a ToolView
    /// </summary>
    public enum ToolViewBehaviour
    {
        /// <summary>
        /// Client controls are put in a scrollable panel. Each child control is maximised horizontally within the panel.
        /// </summary>
        VerticalScrolling,

        /// <summary>
        /// the child control is assigned the dock value DockStyle.Fill
        /// </summary>
        Docked
    }
}

using System.Windows.Forms;

namespace Taltezo.UI.Forms
{
    /// <summary>
    /// Icon choice for the message box; declaration order sets the numeric values.
    /// </summary>
    public enum MessageIcons { Information, Warning, Stop, Question };

    public enum MessageButtons { OK, YesNo, YesNoCancel };
}

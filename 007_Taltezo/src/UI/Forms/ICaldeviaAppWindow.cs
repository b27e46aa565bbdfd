/*
 * A window that can own dialogs and expose the control hosting them.
 */
using System;
using System.Windows.Forms;

namespace Taltezo.UI.Forms
{
    public interface ICaldeviaAppWindow:IWin32Window
    {
        UserControl DialogView { get; }

    	[Obsolete]
        DialogResult ShowDlg(DialogBox dlg);
    }
}

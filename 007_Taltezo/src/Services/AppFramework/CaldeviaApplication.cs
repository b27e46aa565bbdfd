using System.Windows.Forms;
using Taltezo.UI.Forms;

namespace Taltezo.Services.AppFramework
{
	/// <summary>
	/// Shows the dialogs of an application in the framework's main window: modal ones centred on
	/// the main view, modeless ones owned by the main window. Without a main window (no
	/// ApplicationFilter started) the dialogs are shown on their own.
	/// </summary>
	public static class CaldeviaApplication
	{
		/// <summary>
		/// The main window of the running ApplicationFilter.
		/// </summary>
		internal static Form MainWindow { get; set; }

		public static DialogResult ShowDialog(Form dialog)
		{
			Form main = MainWindow;
			if (main == null || main.IsDisposed || !main.Visible)
			{
				return dialog.ShowDialog();
			}
			ICaldeviaAppWindow window = main as ICaldeviaAppWindow;
			DialogBox box = dialog as DialogBox;
			if (window != null && box != null && window.DialogView != null)
			{
				// The window places the dialog itself.
				box.StartPosition = FormStartPosition.Manual;
				return window.ShowDlg(box);
			}
			return dialog.ShowDialog(main);
		}

		public static void ShowDialogModeless(Form dialog)
		{
			Form main = MainWindow;
			if (main != null && !main.IsDisposed && main.Visible)
			{
				dialog.Owner = main;
			}
			dialog.Show();
		}
	}
}

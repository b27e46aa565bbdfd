namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Represents the default method that will handle the event raised when the CaldeviaMenu has been collapsed.
	/// </summary>
	public delegate void CaldeviaMenuEventHandler(object sender, CaldeviaMenuEventArgs args);

	/// <summary>
	/// The menu item that was clicked and the menu it was clicked in.
	/// </summary>
	public class CaldeviaMenuEventArgs : System.EventArgs
	{
		public CaldeviaMenuEventArgs(CaldeviaMenuItem item, CaldeviaMenu menu)
		{
			MenuItem = item;
			Menu = menu;
		}

		public CaldeviaMenuItem MenuItem { get; private set; }

		public CaldeviaMenu Menu { get; private set; }
	}
}

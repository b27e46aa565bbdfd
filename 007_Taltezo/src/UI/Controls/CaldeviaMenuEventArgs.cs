namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Represents the default method that will handle the event raised when the CaldeviaMenu has been collapsed.
	/// </summary>
	public delegate void CaldeviaMenuEventHandler(object sender, CaldeviaMenuEventArgs args);
}

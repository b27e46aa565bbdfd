namespace Taltezo.UI.Controls.MenuPanel
{
	/// <summary>
	/// Restricted interface for CaldeviaMenu and CaldeviaMenuButton to be able to call
	/// methods available in MenuPanel.
	/// </summary>
	public interface IMenuPanelAccessor
	{
		bool Enabled { get; set; }
		/// <summary>
		/// Menus and buttons are looked up by string id.
		/// </summary>
		CaldeviaMenu AddMenu(string id);
		MenuButton GetMenuButton(string id);
		CaldeviaMenu GetMenu(string id);
	}
}

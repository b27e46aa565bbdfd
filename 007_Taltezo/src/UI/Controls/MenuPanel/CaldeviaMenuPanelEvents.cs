/*
 * Delegate type for menu button events; IMenuPanel.AddButton takes one per button id.
 */
namespace Taltezo.UI.Controls.MenuPanel
{
	public delegate void MenuButtonEventHandler(object sender,MenuButtonEventArgs args);
}

using System;
using System.Windows.Forms;

using Taltezo.UI.Controls;

namespace Taltezo.UI.Controls.MenuPanel
{
	/// <summary>
	/// Interface to be implemented by client classes wishing to use the methods
	/// provided by MenuPanel.
	/// </summary>
	public interface IMenuPanel : IMenuPanelAccessor
	{
		/// <summary>
		/// Raised after AddMenu creates a menu.
		/// </summary>
		event EventHandler MenuAdded;
		void AddButton(string id, MenuButtonEventHandler eventhandler);
		/// <summary>
		/// Passes a key press to the open menus.
		/// </summary>
		void HandleKeyPress(Keys key);
		void CloseMenus();
	}
}

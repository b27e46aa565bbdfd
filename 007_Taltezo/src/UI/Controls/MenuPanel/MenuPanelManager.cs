using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Taltezo.UI.Controls.MenuPanel
{
	/// <summary>
	/// Keeps the buttons of a menu panel and the drop-down menu behind each. A button's id is its
	/// text; a placeholder button stays disabled until AddMenu takes its menu into use. The
	/// menus live in the panel's parent, so that they can drop below the panel; the owner lays out
	/// the buttons on ResizeRequired and places the menus on RelocateRequired.
	/// </summary>
	public class MenuPanelManager
	{
		private readonly Control owner;
		private readonly int maxMenus;
		private readonly List<MenuButton> buttons = new List<MenuButton>();

		public event EventHandler ResizeRequired;
		public event EventHandler RelocateRequired;

		public MenuPanelManager(Control owner, int maxMenus)
		{
			this.owner = owner;
			this.maxMenus = maxMenus;
			owner.Resize += (s, e) => OnResizeRequired();
			owner.LocationChanged += (s, e) => OnRelocateRequired();
			owner.ParentChanged += (s, e) =>
			{
				foreach (MenuButton b in buttons)
				{
					AttachMenu(b);
				}
				if (owner.Parent != null)
				{
					owner.Parent.HandleCreated += OnHostHandleCreated;
				}
				OnRelocateRequired();
			};
		}

		public List<MenuButton> Buttons
		{
			get { return buttons; }
		}

		/// <summary>
		/// Number of buttons, which the panel may hold up to the maximum given at construction.
		/// </summary>
		public int MenuCount
		{
			get { return buttons.Count; }
		}

		public int MenuButtonsCount
		{
			get { return buttons.Count; }
		}

		public int VisibleMenuButtonsCount
		{
			get { return buttons.Count(b => b.Visible); }
		}

		/// <summary>
		/// Makes a button with the given id in the owner, with an empty menu behind it; without
		/// createMenu it is a disabled placeholder until AddMenu takes its menu into use. The
		/// caller adds it to Buttons.
		/// </summary>
		public MenuButton CreateButton(string id, bool createMenu)
		{
			MenuButton button = new MenuButton();
			button.Text = id;
			button.Name = id;
			button.Appearance = Appearance.Button;
			button.Enabled = createMenu;
			button.Menu = new CaldeviaMenu();
			AttachMenu(button);
			owner.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Makes a button that runs the handler when pressed.
		/// </summary>
		public MenuButton CreateButton(string id, MenuButtonEventHandler eventhandler)
		{
			MenuButton button = new MenuButton(eventhandler);
			button.Text = id;
			button.Name = id;
			button.Appearance = Appearance.Button;
			button.InUse = true;
			owner.Controls.Add(button);
			OnResizeRequired();
			return button;
		}

		/// <summary>
		/// Takes the menu of the button with this id into use and returns it; a button that has
		/// none gets one. Null when no button has this id.
		/// </summary>
		public CaldeviaMenu AddMenu(string id)
		{
			MenuButton button = Find(id);
			if (button == null || buttons.Count > maxMenus)
			{
				return null;
			}
			button.InUse = true;
			button.Enabled = true;
			OnResizeRequired();
			OnRelocateRequired();
			return button.Menu;
		}

		public CaldeviaMenu GetMenu(string id)
		{
			MenuButton button = Find(id);
			return button == null ? null : button.Menu;
		}

		/// <summary>
		/// Runs the menu item, in any menu in use, whose shortcut is the key.
		/// </summary>
		public void HandleKeyPress(Keys key)
		{
			foreach (MenuButton button in buttons.Where(b => b.InUse && b.Menu != null))
			{
				CaldeviaMenu menu;
				CaldeviaMenuItem item = FindShortcut(button.Menu, key, out menu);
				if (item != null)
				{
					CloseMenus();
					item.RaiseClickedEvent(item, menu);
					return;
				}
			}
		}

		private static CaldeviaMenuItem FindShortcut(CaldeviaMenu menu, Keys key, out CaldeviaMenu owner)
		{
			foreach (CaldeviaMenuItem item in menu.Items)
			{
				if (item.Shortcut == key && item.Enabled && item.Visible)
				{
					owner = menu;
					return item;
				}
				if (item.ChildMenu != null)
				{
					CaldeviaMenuItem child = FindShortcut(item.ChildMenu, key, out owner);
					if (child != null)
					{
						return child;
					}
				}
			}
			owner = null;
			return null;
		}

		public void CloseMenus()
		{
			foreach (MenuButton button in buttons)
			{
				if (button.Menu != null && button.Menu.Visible)
				{
					button.Menu.Close();
				}
				button.Checked = false;
			}
		}

		private MenuButton Find(string id)
		{
			return buttons.FirstOrDefault(b => b.Text == id);
		}

		private void AttachMenu(MenuButton button)
		{
			Control host = owner.Parent;
			if (button.Menu != null && host != null && button.Menu.Parent != host)
			{
				host.Controls.Add(button.Menu);
			}
		}

		/// <summary>
		/// A menu whose window was made before the panel's parent had one is put into that parent
		/// again, so that its window moves into the parent's (Mono keeps it where it was made).
		/// </summary>
		private void OnHostHandleCreated(object sender, EventArgs e)
		{
			Control host = (Control)sender;
			foreach (MenuButton b in buttons)
			{
				if (b.Menu != null && b.Menu.Parent == host && b.Menu.IsHandleCreated)
				{
					host.Controls.Remove(b.Menu);
					host.Controls.Add(b.Menu);
				}
			}
		}

		private void OnResizeRequired()
		{
			if (ResizeRequired != null)
			{
				ResizeRequired(this, EventArgs.Empty);
			}
		}

		private void OnRelocateRequired()
		{
			if (RelocateRequired != null)
			{
				RelocateRequired(this, EventArgs.Empty);
			}
		}
	}
}

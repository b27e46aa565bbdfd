/*
 * Lays out a horizontal strip of menu buttons and positions each button's drop-down menu under the
 * panel. A MenuPanelManager holds the button list and raises resize and relocate events; the panel
 * answers them by sizing visible buttons into equal slots and placing their menus. A disabled
 * placeholder button fills the space the buttons leave. Buttons are also kept in a dictionary by
 * id for lookup and disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Taltezo.UI.Controls.MenuPanel
{
    public class WindowedMenuPanel : CaldeviaPanel, IMenuPanel, IMenuPanelAccessor
{
        /// <summary>
        /// Slot width is computed as if at least this many buttons share the strip; the placeholder
        /// fills the rest while fewer are visible.
        /// </summary>
        private const int MIN_BUTTON_COUNT = 5;
        private MenuPanelManager menuManager;
        private int minimumMenuWidth;
        private bool sizeMenuToContents = false;
        private int menuButtonWidth;
        private Dictionary<string, MenuButton> buttons;
        private MenuButton placeHolder;

#region Construction and initialization

  public WindowedMenuPanel()
		{
            menuManager = new MenuPanelManager(this, 10);
            menuManager.ResizeRequired += new EventHandler(OnResizeRequired);
            menuManager.RelocateRequired += new EventHandler(OnRelocateRequired);
            // int.MaxValue means no cap, since OnResizeRequired takes Math.Min of it and the slot
            // width.
            menuButtonWidth = int.MaxValue;
            buttons = new Dictionary<string, MenuButton>();

            placeHolder = new MenuButton();
            placeHolder.Visible = true;
            placeHolder.Enabled = false;
            Controls.Add(placeHolder);
            DrawEdge = false;
        }
#endregion

        public event EventHandler MenuAdded;

        public int MinimumMenuWidth
        {
            get { return minimumMenuWidth; }
            set
            {
                if (value != minimumMenuWidth)
                {
                    minimumMenuWidth = value;
                    OnResizeRequired(menuManager, EventArgs.Empty);
                }
            }

        }

        /// <summary>
        /// Changing this does not relayout; the new value applies the next time OnResizeRequired
        /// runs.
        /// </summary>
        public bool SizeMenuToContents
        {
            get { return sizeMenuToContents; }
            set
            {
                if (sizeMenuToContents != value)
                {
                    sizeMenuToContents = value;
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                return (this.menuManager.Buttons.Count == 0);
            }
        }

        public int MenuButtonWidth
        {
            get { return menuButtonWidth; }
            set
            {
                if (value != menuButtonWidth)
                {
                    menuButtonWidth = value;
                    OnResizeRequired(menuManager, EventArgs.Empty);
                }
            }
        }

        private void OnRelocateRequired(object sender, EventArgs e)
        {
            foreach (MenuButton b in menuManager.Buttons)
            {
                if (b.Menu != null)
                {
                    b.Menu.Location = DecideMenuLocation(b);
                }
            }
        }

        private void OnResizeRequired(object sender, EventArgs e)
        {
            if (menuManager.MenuButtonsCount > 0)
            {
                // Leaves a 2-pixel margin on each side. With a client width of 404 and 3 buttons,
                // the slot width is 400 / 5 = 80, buttons sit at x 2, 82 and 162, and the
                // placeholder at 242 is 160 wide.
                Size availableSize = new Size(ClientRectangle.Width - 4, ClientRectangle.Height - 4);

                int heigth = availableSize.Height;
                // Invisible buttons count in the divisor but take no slot, because left advances
                // only for visible ones.
                int count = Math.Max(MIN_BUTTON_COUNT, menuManager.MenuButtonsCount);
                int width = availableSize.Width / count;
                width = Math.Min(menuButtonWidth, width);
                int left = 2;

                foreach (MenuButton button in menuManager.Buttons)
                {
                    if (button.Visible)
                    {
                        button.Location = new Point(left, 2);
                        button.Size = new Size(width, heigth);
                        if (button.Menu != null)
                        {
                            button.Menu.Width = MenuWidth(button);
                            button.Menu.Location = DecideMenuLocation(button);
                        }
                        left += width;
                    }
                }
                if (menuManager.VisibleMenuButtonsCount < MIN_BUTTON_COUNT)
                {
                    placeHolder.Location = new Point(left, 2);
                    placeHolder.Size = new Size(availableSize.Width - (width * menuManager.VisibleMenuButtonsCount), heigth);
                }
                else
                {
                    placeHolder.Visible = false;
                }
            }
            else
            {
                // With no buttons, the placeholder covers the whole client area.
                placeHolder.Location = ClientRectangle.Location;
                placeHolder.Size = ClientRectangle.Size;
            }
        }

        private int MenuWidth(MenuButton button)
        {
            // The menu is at least as wide as its button and minimumMenuWidth, and is widened to
            // its contents when SizeMenuToContents is set.
            int width = Math.Max(minimumMenuWidth, button.Width);
            if (sizeMenuToContents && button.Menu != null)
            {
                int twidth = button.Menu.MenuContentsWidth;
                width = Math.Max(width, twidth);
            }
            return width;
        }

        private Point DecideMenuLocation(MenuButton button)
        {
            // Works in the parent's coordinates and drops the menu at the panel's Bottom. A menu
            // that would pass Right is right-aligned to its button: Left 0, button at 322 and 80
            // wide, menu 120 gives 442 > 404, so x = 322 + 80 - 120 = 282.
            int menuRight = Left + button.Left + button.Menu.Width;
            if (menuRight > Right)
            {
                return new Point(Left + button.Left + button.Width - button.Menu.Width, Bottom);
            }
            else
            {
                return new Point(Left + button.Left, Bottom);
            }
        }

        public CaldeviaMenu AddMenu(string id)
        {
            CaldeviaMenu menu = null;
            // Returns null once the manager holds 10 menus; Dictionary.Add throws
            // ArgumentException on a duplicate id.
            if (this.menuManager.MenuCount < 10)
            {
                MenuButton b = menuManager.CreateButton(id, false);
                buttons.Add(id, b);
                menuManager.Buttons.Add(b);
                menu = menuManager.AddMenu(id);
                // The new menu is positioned at once, and MenuAdded is raised only after the
                // button and menu are registered.
                OnRelocateRequired(menuManager, EventArgs.Empty);
                OnMenuAdded(EventArgs.Empty);
            }
            return menu;
        }

        public void AddButton(string id, MenuButtonEventHandler eventhandler)
        {
            // Applies the same menu-count limit as AddMenu; a plain button has no drop-down to
            // position.
            if (this.menuManager.MenuCount < 10)
            {
                MenuButton b = menuManager.CreateButton(id, eventhandler);
                buttons.Add(id, b);
                menuManager.Buttons.Add(b);
                OnMenuAdded(EventArgs.Empty);
            }
        }

        public CaldeviaMenu GetMenu(string id)
        {
            return menuManager.GetMenu(id);
        }

        public MenuButton GetMenuButton(string id)
        {

            MenuButton b = null; 
            // An unknown id yields null instead of an exception.
            buttons.TryGetValue(id,out b);
            return b;
        }

        public void CloseMenus()
        {
            menuManager.CloseMenus();
        }

        public void HandleKeyPress(Keys key)
        {
            menuManager.HandleKeyPress(key);
        }

        protected void OnMenuAdded(EventArgs e)
        {
            if (MenuAdded != null) MenuAdded(this, e);
        }

        #region IMenuPanelAccessor Members

        bool IMenuPanelAccessor.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The placeholder and every button in the dictionary are disposed after the base
                // class.
                placeHolder.Dispose();
                foreach (MenuButton b in buttons.Values)
                {
                    b.Dispose();
                }
            }
           
        }
    }
}

/*
 * Lays out a fixed set of menu buttons in two rows across a shaded panel, and places each button's
 * menu below the panel. A MenuPanelManager owns the buttons and menus. The panel passes menu
 * lookups, key presses and closing to it. It handles the manager's ResizeRequired and
 * RelocateRequired events by recomputing button bounds and menu placement. AddMenu raises
 * MenuAdded only when the manager returns a menu, while AddButton and GetMenuButton throw
 * NotSupportedException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.MenuPanel
{
    public class MenuPanel : CaldeviaShadePanel, IMenuPanel, IMenuPanelAccessor
    {
        public MenuPanel()
        {
            // The handlers are attached before the buttons are added, so any resize or relocate
            // event the manager raises while buttons are being added is already handled.
            menuManager = new MenuPanelManager(this, 8);
            menuManager.ResizeRequired += new EventHandler(OnResizeRequired);
            menuManager.RelocateRequired += new EventHandler(OnRelocateRequired);

            // Eight buttons are created in this order, and the layout fills the top row and then
            // the bottom row in this same order. The four named IDs are created with true and the
            // four bracketed placeholders with false.
            menuManager.Buttons.Add(menuManager.CreateButton(VIEW_MENU_ID, true));
            menuManager.Buttons.Add(menuManager.CreateButton("<Operate>", false));
            menuManager.Buttons.Add(menuManager.CreateButton(ALARM_MENU_ID, true));
            menuManager.Buttons.Add(menuManager.CreateButton("<Sensors>", false));
            menuManager.Buttons.Add(menuManager.CreateButton("<Button1>", false));
            menuManager.Buttons.Add(menuManager.CreateButton("<Button2>", false));
            menuManager.Buttons.Add(menuManager.CreateButton(TOOLS_MENU_ID, true));
            menuManager.Buttons.Add(menuManager.CreateButton(SYSTEM_MENU_ID, true));
        }

        public event EventHandler MenuAdded;

        public void AddButton(String id, MenuButtonEventHandler eventhandler)
        {
            throw new NotSupportedException();
        }

        public CaldeviaMenu AddMenu(String id)
        {
            CaldeviaMenu newMenu = menuManager.AddMenu(id);

            // A null result raises no MenuAdded event and is passed back to the caller.
            if (newMenu != null)
            {
                OnMenuAdded(EventArgs.Empty);
            }

            return newMenu;
        }

        public MenuButton GetMenuButton(String id)
        {
            throw new NotSupportedException();
        }

        public CaldeviaMenu GetMenu(String id)
        {
            return menuManager.GetMenu(id);
        }

        public void HandleKeyPress(Keys key)
        {
            menuManager.HandleKeyPress(key);
        }

        public void CloseMenus()
        {
            menuManager.CloseMenus();
        }

        private void OnRelocateRequired(Object sender, EventArgs e)
        {
            foreach (MenuButton button in menuManager.Buttons)
            {
                // Each menu is placed at the panel's Left and at a y equal to the panel's Height,
                // and is made as wide as the panel.
                button.Menu.Location = new Point(Left, Height);
                button.Menu.Width = Width;
            }
        }

        private void OnResizeRequired(Object sender, EventArgs e)
        {
            // The inner area is split into two rows of equal height; for example, a 100x50 client
            // area gives 96x46 inside, so each row is 23 high.
            Size parentSize = new Size(ClientRectangle.Width - PADDING * 2, ClientRectangle.Height - PADDING * 2);
            int buttonRowHeight = parentSize.Height / 2;
            int maxTopButtons = 1;

            // The top row takes the larger half: a MenuCount of 5 gives 3 on top and 2 below, and
            // 8 gives 4 on each row.
            if ((menuManager.MenuCount % 2) == 0)
            {
                maxTopButtons = menuManager.MenuCount / 2;
            }
            else
            {
                maxTopButtons = (menuManager.MenuCount / 2) + 1;
            }

            int topButtonWidth = parentSize.Width / Math.Max(maxTopButtons, 1);
            // When MenuCount is 1 or 0 the bottom row count is zero, so a single slot is used instead.
            // Widths use integer division, so leftover pixels stay empty at the right edge: inner
            // width 98 over 3 buttons gives 32 each, leaving 2.
            int bottomButtonWidth = parentSize.Width / Math.Max(menuManager.MenuCount - maxTopButtons, 1);
            // In spite of its name, currentHeight holds the x position of the next button within
            // its row.
            int currentHeight = PADDING;
            int currentButtons = 0;

            foreach (MenuButton button in menuManager.Buttons)
            {
                // Hidden buttons take no slot, so the visible buttons close up the gaps.
                if (button.Visible)
                {
                    if (currentButtons < maxTopButtons)
                    {
                        button.Location = new Point(currentHeight, PADDING);
                        button.Size = new Size(topButtonWidth, buttonRowHeight);
                        currentHeight += topButtonWidth;
                        currentButtons++;
                    }
                    else
                    {
                        button.Location = new Point(currentHeight, PADDING + buttonRowHeight);
                        button.Size = new Size(bottomButtonWidth, buttonRowHeight);
                        currentHeight += bottomButtonWidth;
                        currentButtons++;
                    }

                    // Once the top row is full, x goes back to the left padding for the bottom
                    // row.
                    if (currentButtons == maxTopButtons)
                    {
                        currentHeight = PADDING; // new row
                    }
                }
            }
        }

        protected void OnMenuAdded(EventArgs e)
        {
            // The null check means that raising the event with no subscribers does nothing.
            if (MenuAdded != null)
            {
                MenuAdded(this, e);
            }
        }

        /// <summary>
        /// This explicit implementation reads and writes the control's own Enabled property.
        /// </summary>
        Boolean IMenuPanelAccessor.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        public const String ALARM_MENU_ID = "&Alarm";
        public const String SYSTEM_MENU_ID = "&System";
        public const String TOOLS_MENU_ID = "&Tools";
        public const String VIEW_MENU_ID = "&View";

        private const int PADDING = 2;

        private MenuPanelManager menuManager;
    }
}

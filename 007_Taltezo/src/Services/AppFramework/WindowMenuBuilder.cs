/*
 * Forwards every menu and button call straight to the panel; its GetMenu skips the base access
 * list, so GetSubMenuItem and GetSubMenu reach any menu through this builder. ApplicationFilter
 * hands one to the controller's CreateMenus.
 */
namespace Taltezo.Services.AppFramework {
    public class WindowMenuBuilder : MenuBuilder {
        public WindowMenuBuilder(Taltezo.UI.Controls.MenuPanel.IMenuPanel menuPanel) : base(menuPanel) {
        }
        public override Taltezo.UI.Controls.CaldeviaMenu AddMenu(string menuId) {
            return MenuPanel.AddMenu(menuId);
        }
        public override void AddButton(string id, Taltezo.UI.Controls.MenuPanel.MenuButtonEventHandler eventhandler) {
            MenuPanel.AddButton(id, eventhandler);
        }
        public override Taltezo.UI.Controls.CaldeviaMenu GetMenu(string menuId) {
            return MenuPanel.GetMenu(menuId);
        }
        public override Taltezo.UI.Controls.MenuPanel.MenuButton GetMenuButton(string id) {
            return MenuPanel.GetMenuButton(id);
        }
    }
}

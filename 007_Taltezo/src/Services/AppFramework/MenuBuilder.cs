/*
 * Gives an application access to the menu panel, gated per menu id: GetMenu returns a panel menu
 * only after SetAccess has granted that id, and GetSubMenuItem and GetSubMenu walk down from such
 * a menu by a dotted path of item texts. AddMenu, AddButton and GetMenuButton throw
 * NotSupportedException here; WindowMenuBuilder overrides them to reach the panel directly.
 */
namespace Taltezo.Services.AppFramework {
    public class MenuBuilder : IMenuBuilder {
        private Taltezo.UI.Controls.MenuPanel.IMenuPanel _menuPanel;
        /// <summary>
        /// Per-id access flags; an id that was never set counts as denied.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> _accessList;
        public MenuBuilder(Taltezo.UI.Controls.MenuPanel.IMenuPanel menuPanel) {
            _menuPanel = menuPanel;
            _accessList = new System.Collections.Generic.Dictionary<string, bool>();
        }
        protected Taltezo.UI.Controls.MenuPanel.IMenuPanel MenuPanel {
            get {
                return _menuPanel;
            }
        }
        public virtual Taltezo.UI.Controls.CaldeviaMenu AddMenu(string menuId) {
            throw new System.NotSupportedException();
        }
        public virtual void AddButton(string id, Taltezo.UI.Controls.MenuPanel.MenuButtonEventHandler eventhandler) {
            throw new System.NotSupportedException();
        }
        public virtual Taltezo.UI.Controls.CaldeviaMenu GetMenu(string menuId) {
            // With no entry, or a false entry, for menuId this returns null, so GetSubMenuItem and
            // GetSubMenu also give null.
            if (CanAccess(menuId)) {
                return _menuPanel.GetMenu(menuId);
            }
            return null;
        }
        public virtual Taltezo.UI.Controls.MenuPanel.MenuButton GetMenuButton(string id) {
            throw new System.NotSupportedException();
        }
        public Taltezo.UI.Controls.CaldeviaMenuItem GetSubMenuItem(string menuId, string subMenuItemPath) {
            Taltezo.UI.Controls.CaldeviaMenu menu = GetMenu(menuId);
            if (menu != null) {
                // Each dot-separated part is matched against an item's Text, ignoring case; e.g.
                // "file.Open" finds the item "File" in the menu, then "Open" in File's child menu,
                // and returns that Open item.
                string[] subMenuPathParts = subMenuItemPath.Split(new char[]{'.'});
                Taltezo.UI.Controls.CaldeviaMenuItem item = null;
                Taltezo.UI.Controls.CaldeviaMenu current = menu;
                for (int i = 0; i < subMenuPathParts.Length; i++) {
                    if (current != null) {
                        string part = subMenuPathParts[i];
                        item = System.Linq.Enumerable.FirstOrDefault(current.Items, candidate => string.Equals(candidate.Text, part, System.StringComparison.OrdinalIgnoreCase));
                        if (item != null) {
                            current = item.ChildMenu;
                        }
                    }
                }
                return item;
            }
            return null;
        }
        public Taltezo.UI.Controls.CaldeviaMenu GetSubMenu(string menuId, string subMenuPath) {
            Taltezo.UI.Controls.CaldeviaMenuItem item = GetSubMenuItem(menuId, subMenuPath);
            if (item != null) {
                return item.ChildMenu;
            }
            return null;
        }
        public void SetAccess(string id, bool canAccess) {
            // A repeated id overwrites its flag, so the latest call wins.
            if (_accessList.ContainsKey(id)) {
                _accessList[id] = canAccess;
                return;
            }
            _accessList.Add(id, canAccess);
        }
        private bool CanAccess(string id) {
            return _accessList.ContainsKey(id) && _accessList[id];
        }
    }
}

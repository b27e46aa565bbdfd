using System;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.MenuPanel;

namespace Taltezo.Services.AppFramework
{
  /// <summary>
  /// Menus are looked up by string id, so the ids given to AddMenu and AddButton must match the
  /// ones later passed to the Get methods.
  /// </summary>
  public interface IMenuBuilder
  {
    /// <summary>
    /// The returned menu is the one the builder keeps, so changes made to it after this call still
    /// reach the menubar.
    /// </summary>
    CaldeviaMenu AddMenu(string menuId);
    void AddButton(string id, MenuButtonEventHandler eventhandler);
    /// <summary>
    /// Plain lookup by id; for nested menus use GetSubMenu with a slash-separated path.
    /// </summary>
    CaldeviaMenu GetMenu(string menuId);

    /// <summary>
    /// Method used to get existing menu buttons.
    /// </summary>
    /// <param name="id"></param>
    /// <returns>The button with given Id, or NULL if id does not exist</returns>
    MenuButton GetMenuButton(string id);
    
    /// <summary>
    /// This method is used to get existing sub-menus from the submenu path e.g. 'Alarm/Current', null will be returned if submenuPath does not exist
    /// </summary>
    /// <param name="menuId">The top menu id i.e. 'Alarm'</param>
    /// <param name="subMenuPath">The sub-menu path i.e. 'Current'</param>
    /// <returns>The CaldeviaMenu referenced by the input parameters</returns>
    CaldeviaMenu GetSubMenu(String menuId, String subMenuPath); 
    
    /// <summary>
    /// Get the CaldeviaMenuItem based on the parameter subMenuItemPath e.g. 'Alarm/Current/Send Menu Items'. Returns null if it does not exist on the given path.
    /// </summary>
    /// <param name="menuId">The top menu id i.e. 'Alarm'</param>
    /// <param name="subMenuItemPath">The sub-menuItem path i.e. 'Current'</param>
    /// <returns>The CaldeviaMenuItem referenced by the input parameters</returns>
    CaldeviaMenuItem GetSubMenuItem(String menuId, String subMenuItemPath);
  }
}

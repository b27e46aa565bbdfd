/*
 * Checks menus that the application adds through IMenuBuilder during CreateMenus. A shortcut on an
 * item in a new Tools menu must reach its handler, with the item and the menu in the event args.
 * The System menu's Restart submenu must already hold the framework's own first entry.
 */
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using Xunit;

namespace Taltezo.Tests
{
	[Collection("UI")]
	public class UiMenuTests
	{
		[Fact]
		public void ShortcutOfAMenuItemAddedByTheApplicationReachesItsHandler()
		{
			CaldeviaMenuEventArgs clicked = null;
			CaldeviaMenuItem item = null;
			UiTestController app = new UiTestController();
			app.Menus = builder =>
			{
				item = new CaldeviaMenuItem("Run", (s, e) => clicked = e, Keys.Control | Keys.R);
				builder.AddMenu("&Tools").AddItem(item);
			};
			using (ApplicationFilter host = new ApplicationFilter(app))
			{
				host.Start(ApplicationType.WindowedWindows);
				// A different key must not reach the item's handler.
				host.AppContext.InternalMenuPanel.HandleKeyPress(Keys.Control | Keys.S);
				Assert.Null(clicked);

				host.AppContext.InternalMenuPanel.HandleKeyPress(Keys.Control | Keys.R);

				Assert.NotNull(clicked);
				Assert.Same(item, clicked.MenuItem);
				// GetMenu must find the menu by the same text, ampersand included, that was given
				// to AddMenu.
				Assert.Same(host.AppContext.InternalMenuPanel.GetMenu("&Tools"), clicked.Menu);
			}
		}

		[Fact]
		public void SystemMenuHoldsTheItemsApplicationsExtend()
		{
			UiTestController app = new UiTestController();
			CaldeviaMenu restart = null;
			app.Menus = builder => restart = builder.GetSubMenu("&System", "Restart");
			using (ApplicationFilter host = new ApplicationFilter(app))
			{
				host.Start(ApplicationType.WindowedWindows);
				Assert.NotNull(restart);
				Assert.Equal("Operator SW", restart.Items[0].Text);
			}
		}
	}
}

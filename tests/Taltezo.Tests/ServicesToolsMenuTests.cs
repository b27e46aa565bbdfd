/*
 * Checks that ToolsMenuManager fills a tools menu from the tool menu definitions and ties each
 * entry to its executable options. A MenuPanelManager on a bare Panel supplies the menu.
 * BuildToolsMenu gets a no-op click handler and a parameter parser that records what it was handed
 * and returns it unchanged. The test then checks the first two entries, the executable and mode
 * behind the command entry, and the enabled state set for Engineering mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.MenuPanel;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesToolsMenuTests
    {
        [Fact]
        public void ToolsMenuIsBuiltFromToolMenuXml()
        {
            using (var owner = new Panel())
            {
                var menus = new MenuPanelManager(owner, 8);
                menus.Buttons.Add(menus.CreateButton(MenuPanel.TOOLS_MENU_ID, true));
                CaldeviaMenu menu = menus.AddMenu(MenuPanel.TOOLS_MENU_ID);
                var manager = new ToolsMenuManager(menu);
                string parsed = null;
                manager.BuildToolsMenu((s, e) => { }, (string definition, out string parameters, out IList<ExecutableOptions.ParametersConstructor> constructors) =>
                {
                    parsed = definition;
                    parameters = definition;
                    constructors = null;
                });
                Assert.Equal(new[] { "System tools", "Command prompt" }, menu.Items.Select(i => i.Text).Take(2));
                // The last definition the parser was handed is empty, so the command entry carries
                // no parameters.
                Assert.Equal("", parsed);
                ExecutableOptions exe = manager.GetExecutableOption(menu.Items[1]);
                Assert.Equal("cmd.exe", exe.Executable);
                Assert.Equal(SystemMode.Engineering, exe.SystemMode);
                // The section header has no executable options, so the lookup returns null.
                Assert.Null(manager.GetExecutableOption(menu.Items[0]));

                Assert.True(menu.Items[0].Separator);           // the section header

                manager.SetToolsMenuItemsState(SystemMode.Engineering);
                Assert.False(menu.Items[1].Enabled);            // no cmd.exe on this machine
            }
        }
    }
}

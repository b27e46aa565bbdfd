using System.Linq;
using System.Windows.Forms;
using Taltezo.HmiLib.Controllers;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.MenuPanel;
using Xunit;
using ApplicationContext = Taltezo.Services.AppFramework.ApplicationContext;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The engine's entries in the System menu, made through the menu builder of the main window.</summary>
    public class NavEngineMenuTests
    {
        /// <summary>
        /// Only visible items count, so hidden entries drop out of the lists compared.
        /// </summary>
        private static string[] Texts(CaldeviaMenu menu)
        {
            return menu.Items.Where(i => i.Visible).Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Builds the System menu the engine adds to: Restart holds Operator SW and HMI Unit, Stop
        /// holds nothing, Shutdown holds HMI Unit.
        /// </summary>
        private static WindowMenuBuilder SystemMenu(MenuPanel panel)
        {
            var builder = new WindowMenuBuilder(panel);
            CaldeviaMenu system = builder.AddMenu(MenuPanel.SYSTEM_MENU_ID);
            system.AddItem(new CaldeviaMenuItem("Configuration"));
            foreach (string name in new[] { "Restart", "Stop", "Shutdown" })
            {
                CaldeviaMenu child = CaldeviaMenu.CreateChildMenu();
                if (name == "Restart") child.AddItem(new CaldeviaMenuItem("Operator SW"));
                if (name != "Stop") child.AddItem(new CaldeviaMenuItem("HMI Unit"));
                system.AddItem(new CaldeviaMenuItem(name, child));
            }
            return builder;
        }

        [Fact]
        public void RemotePuGetsEngineAndProcessingUnitEntriesThatFollowTheSystemMode()
        {
            using (new EngineConnectionScope("127.0.0.2"))
            {
                using (var panel = new MenuPanel())
                {
                    WindowMenuBuilder builder = SystemMenu(panel);
                    var engine = new NavEngineUserInteraction(new ApplicationContext(), "NAV Engine");
                    engine.CreateMenu(builder);

                    // The NAV Engine entry goes after Configuration and before Restart.
                    Assert.Equal(new[] { "Configuration", "NAV Engine", "Restart", "Stop", "Shutdown" }, Texts(builder.GetMenu(MenuPanel.SYSTEM_MENU_ID)));
                    // NAV Engine goes first and System last, with Processing Unit ahead of the HMI
                    // Unit entry already there.
                    Assert.Equal(new[] { "NAV Engine", "Operator SW", "Processing Unit", "HMI Unit", "System" }, Texts(builder.GetSubMenu(MenuPanel.SYSTEM_MENU_ID, "Restart")));
                    // Stop gains only the NAV Engine entry.
                    Assert.Equal(new[] { "NAV Engine" }, Texts(builder.GetSubMenu(MenuPanel.SYSTEM_MENU_ID, "Stop")));
                    Assert.Equal(new[] { "Processing Unit", "HMI Unit", "System" }, Texts(builder.GetSubMenu(MenuPanel.SYSTEM_MENU_ID, "Shutdown")));

                    // Sub-items are found by their path, with the names joined by a dot.
                    CaldeviaMenuItem standard = builder.GetSubMenuItem(MenuPanel.SYSTEM_MENU_ID, "NAV Engine.Standard");
                    CaldeviaMenuItem advanced = builder.GetSubMenuItem(MenuPanel.SYSTEM_MENU_ID, "NAV Engine.Advanced");
                    // Offline disables the engine and processing unit entries; Operation enables
                    // them again.
                    engine.SetMenuItemsState(SystemMode.Offline);
                    Assert.False(standard.Enabled);
                    Assert.False(builder.GetSubMenuItem(MenuPanel.SYSTEM_MENU_ID, "Restart.Processing Unit").Enabled);
                    engine.SetMenuItemsState(SystemMode.Operation);
                    Assert.True(advanced.Enabled && builder.GetSubMenuItem(MenuPanel.SYSTEM_MENU_ID, "Shutdown.Processing Unit").Enabled);

                    int standardClicks = 0, advancedClicks = 0;
                    engine.StandardNavEngineConfigurationClick += delegate { standardClicks++; };
                    engine.ExpertNavEngineConfigurationClick += delegate { advancedClicks++; };
                    // A shortcut set after the menu is built still reaches the item through the
                    // panel's key handling.
                    standard.Shortcut = Keys.F9;
                    panel.HandleKeyPress(Keys.F9);
                    // Only the standard configuration event fires; the advanced one does not.
                    Assert.Equal(new[] { 1, 0 }, new[] { standardClicks, advancedClicks });
                }
            }
        }

        [Fact]
        public void LocalEngineHidesTheHmiUnitEntriesAndAddsNoProcessingUnit()
        {
            using (new EngineConnectionScope("0.0.0.0"))
            {
                using (var panel = new MenuPanel())
                {
                    WindowMenuBuilder builder = SystemMenu(panel);
                    // Without a name the entry is still titled "NAV Engine".
                    new NavEngineUserInteraction(new ApplicationContext()).CreateMenu(builder);
                    // The HMI Unit entries are hidden, not removed, and no Processing Unit entry
                    // is added.
                    Assert.Equal(new[] { "NAV Engine", "Operator SW", "System" }, Texts(builder.GetSubMenu(MenuPanel.SYSTEM_MENU_ID, "Restart")));
                    Assert.Equal(new[] { "System" }, Texts(builder.GetSubMenu(MenuPanel.SYSTEM_MENU_ID, "Shutdown")));
                }
            }
        }
    }
}

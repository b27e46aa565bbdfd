/*
 * Adds NAV engine entries to the application's System menu and carries out the confirmed restart,
 * stop and shutdown actions they trigger. CreateMenu looks up the Configuration item and the
 * Restart, Stop and Shutdown submenus through the menu builder, inserts new items into whichever
 * of them exist, and keeps the items in fields. SetMenuItemsState then enables or shows those
 * items for the current system mode, so it has an effect only after CreateMenu. Each action
 * handler asks for Yes/No confirmation before calling the engine service control or the Windows
 * shutdown API, while the two configuration items forward their clicks to subscribers of the
 * public events.
 */
using System;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;
using Taltezo.Services.Win32;
using System.Threading;
using Taltezo.HmiLib.Utils;


namespace Taltezo.HmiLib.Controllers
{
    public class NavEngineUserInteraction
    {
        /// <summary>
        /// Each item field stays null until CreateMenu builds it, and stays null if the menu it
        /// belongs in was not found; SetMenuItemsState checks for that before touching most of
        /// them.
        /// </summary>
        private CaldeviaMenuItem menuSystemNavEngineConfiguration = null;
        private CaldeviaMenuItem menuSystemRestartNavEngine = null;
        private CaldeviaMenuItem menuSystemStopNavEngine = null;
        private CaldeviaMenuItem menuSystemShutdownProcessingUnit = null;
        private CaldeviaMenuItem menuSystemRestartProcessingUnit = null;

        private CaldeviaMenuItem menuSystemRestart = null;
        private CaldeviaMenuItem menuSystemShutdown = null;

        private CaldeviaMenuItem menuSystemNavEngineStandardConfiguration = null;
        private CaldeviaMenuItem menuSystemNavEngineExpertConfiguration = null;

        /// <summary>
        /// May be null; the restart and shutdown handlers check it before setting
        /// AllowCloseMainForm.
        /// </summary>
        private ApplicationContext _appcontext = null;
        /// <summary>
        /// Caption of the engine's configuration, restart and stop items; the single-argument
        /// constructor passes the same default.
        /// </summary>
        private string _engineName = "NAV Engine";
        
        public NavEngineUserInteraction(ApplicationContext appcontext) 
            : this(appcontext,"NAV Engine")
        {
            
        }

        public NavEngineUserInteraction(ApplicationContext appcontext, string engineName)
        {
            _appcontext = appcontext;
            _engineName = engineName;
        }

        /// <summary>
        /// Backing delegate for the public event: the add and remove accessors only combine or
        /// remove handlers on it, and the click handler invokes it only when something is
        /// subscribed.
        /// </summary>
        private event CaldeviaMenuEventHandler _standardNavEngineConfigurationClick;
        public event CaldeviaMenuEventHandler StandardNavEngineConfigurationClick
        {
            add { _standardNavEngineConfigurationClick += value; }
            remove { _standardNavEngineConfigurationClick -= value; }
        }


        private event CaldeviaMenuEventHandler _expertNavEngineConfigurationClick;
        public event CaldeviaMenuEventHandler ExpertNavEngineConfigurationClick
        {
            add { _expertNavEngineConfigurationClick += value; }
            remove { _expertNavEngineConfigurationClick -= value; }
        }

        /// <summary>
        /// The existing Configuration item found by CreateMenu; stays null if that item was not
        /// found.
        /// </summary>
        public CaldeviaMenuItem ConfigurationMenu
        {
            get;
            private set;
        }

        public void CreateMenu(IMenuBuilder menuBuilder)
        {
            // Each lookup may return null, and each block below runs only for a menu that was
            // found, so a missing submenu simply gets no NAV engine items.
            CaldeviaMenuItem configMenu = menuBuilder.GetSubMenuItem("&System", "Configuration");
            CaldeviaMenu restartMenu = menuBuilder.GetSubMenu("&System", "Restart");
            CaldeviaMenu stopMenu = menuBuilder.GetSubMenu("&System", "Stop");
            CaldeviaMenu shutdownMenu = menuBuilder.GetSubMenu("&System", "Shutdown");

            if (configMenu != null)
            {
                ConfigurationMenu = configMenu;
                CaldeviaMenu sysMenu = menuBuilder.GetMenu("&System");
                // The engine's item goes in at configIndex + 1, directly after the existing
                // Configuration item in the System menu.
                int configIndex = sysMenu.IndexOf(configMenu);

                CaldeviaMenu configSubmenu = CaldeviaMenu.CreateChildMenu();
                menuSystemNavEngineStandardConfiguration = new CaldeviaMenuItem("Standard", OnMenuSystemNavEngineConfigurationStandardClicked);
                menuSystemNavEngineExpertConfiguration = new CaldeviaMenuItem("Advanced", OnMenuSystemNavEngineConfigurationExpertClicked);
                configSubmenu.AddItem(menuSystemNavEngineStandardConfiguration);
                configSubmenu.AddItem(menuSystemNavEngineExpertConfiguration);

                menuSystemNavEngineConfiguration = new CaldeviaMenuItem(_engineName, configSubmenu);
                sysMenu.InsertItem(configIndex + 1, menuSystemNavEngineConfiguration);
            }

            if (restartMenu != null)
            {
                CaldeviaMenuItem hmiReset = menuBuilder.GetSubMenuItem("&System", "Restart.Operator SW"); 
                menuSystemRestartNavEngine = new CaldeviaMenuItem(_engineName, OnMenuSystemRestartNavnEngineClicked);
                // Created in both the local and the remote branch, so SetMenuItemsState can set it
                // whenever the engine restart item exists, even though only the remote branch adds
                // it to the menu.
                menuSystemRestartProcessingUnit = new CaldeviaMenuItem("Processing Unit", OnMenuSystemRestartProcessingUnitClicked);
                menuSystemRestart = new CaldeviaMenuItem("System", OnMenuSystemRestartClicked);
                // The engine restart item goes first; the index of Operator SW is read after this
                // insert, so it already includes the shift. Example: Operator SW at 0 moves to 1,
                // and Processing Unit lands at 2.
                restartMenu.InsertItem(0, menuSystemRestartNavEngine);
                if (!NavEngineConnection.Local)
                {
                    if (hmiReset != null)
                    {
                        int indexHmiReset = restartMenu.IndexOf(hmiReset);
                        restartMenu.InsertItem(indexHmiReset + 1, menuSystemRestartProcessingUnit);
                    }
                    else
                    {
                        // Without an Operator SW item, Processing Unit goes to index 1, right
                        // after the engine item inserted above.
                        restartMenu.InsertItem(1, menuSystemRestartProcessingUnit);
                    }
                }
                else
                {
                    // With a local connection no processing unit item is added; the existing HMI
                    // Unit restart item is hidden instead.
                    CaldeviaMenuItem resetHmiOnlyMenu = menuBuilder.GetSubMenuItem("&System", "Restart.HMI Unit");
                    if (resetHmiOnlyMenu != null)
                    {
                        resetHmiOnlyMenu.Visible = false;
                    }
                }
                // AddItem appends, so System ends up as the last entry of the Restart submenu.
                restartMenu.AddItem(menuSystemRestart);
            }

            if (stopMenu != null)
            {
                menuSystemStopNavEngine = new CaldeviaMenuItem(_engineName, OnMenuSystemStopNavEngineClicked);
                stopMenu.InsertItem(0, menuSystemStopNavEngine);
            }

            if (shutdownMenu != null)
            {
                // Mirrors the Restart branch: a remote connection gets a Processing Unit item at
                // the top, a local one hides the existing HMI Unit shutdown item.
                if (!NavEngineConnection.Local)
                {
                    menuSystemShutdownProcessingUnit = new CaldeviaMenuItem("Processing Unit", OnMenuSystemShutdownProcessingUnitClicked);
                    shutdownMenu.InsertItem(0, menuSystemShutdownProcessingUnit);
                }
                else
                {
                    CaldeviaMenuItem shutdownHmiMenu = menuBuilder.GetSubMenuItem("&System", "Shutdown.HMI Unit");
                    if (shutdownHmiMenu != null)
                    {
                        shutdownHmiMenu.Visible = false;
                    }
                }

                menuSystemShutdown = new CaldeviaMenuItem("System", OnMenuSystemShutdownClicked);
                shutdownMenu.AddItem(menuSystemShutdown);
            }
        }

        /// <summary>
        /// Items that CreateMenu never created are skipped. Standard configuration and the engine
        /// configuration item are enabled in every mode except Offline, while Advanced
        /// configuration and the restart and shutdown items need Operation; in a mode that is
        /// neither, Standard is usable and Advanced is not.
        /// </summary>
        public void SetMenuItemsState(SystemMode currMode)
        {
            if (menuSystemNavEngineStandardConfiguration != null)
                menuSystemNavEngineStandardConfiguration.Enabled = (currMode != SystemMode.Offline);

            if (menuSystemNavEngineExpertConfiguration != null)
                menuSystemNavEngineExpertConfiguration.Enabled = (currMode == SystemMode.Operation);

            if (menuSystemNavEngineConfiguration != null)
                menuSystemNavEngineConfiguration.Enabled = (currMode != SystemMode.Offline);

            if (menuSystemRestartNavEngine != null)
            {
                menuSystemRestartNavEngine.Visible = true;
                menuSystemRestartNavEngine.Enabled = (currMode == SystemMode.Operation);
                // Not null-checked: CreateMenu assigns this item in the same block as the engine
                // restart item.
                menuSystemRestartProcessingUnit.Visible = true;
                menuSystemRestartProcessingUnit.Enabled = (currMode == SystemMode.Operation);
            }

            if (menuSystemShutdownProcessingUnit != null)
            {
                menuSystemShutdownProcessingUnit.Visible = true;
                menuSystemShutdownProcessingUnit.Enabled = (currMode == SystemMode.Operation);
            }
        }

        private void OnMenuSystemNavEngineConfigurationStandardClicked(object sender, CaldeviaMenuEventArgs args)
        {
            if (_standardNavEngineConfigurationClick != null)
                _standardNavEngineConfigurationClick(sender, args);
        }

        private void OnMenuSystemNavEngineConfigurationExpertClicked(object sender, CaldeviaMenuEventArgs args)
        {
            if (_expertNavEngineConfigurationClick != null)
                _expertNavEngineConfigurationClick(sender, args);
        }

        /// <summary>
        /// Restarts the engine only on Yes; any other answer does nothing.
        /// </summary>
        private void OnMenuSystemRestartNavnEngineClicked(object sender, CaldeviaMenuEventArgs e)
        {
            if (CaldeviaMessageBox.Show("This will restart NAV Engine. Are you sure?", "Restart",
                MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Taltezo.HmiLib.Utils.NavEngineSvcControl.RestartEngine();
            }
        }

        private void OnMenuSystemRestartProcessingUnitClicked(object sender, CaldeviaMenuEventArgs e)
        {
            if (CaldeviaMessageBox.Show("This will reboot the processing unit. Are you sure?", "Restart",
                MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Taltezo.HmiLib.Utils.NavEngineSvcControl.RebootProcessingUnit();
            }
        }

        private void OnMenuSystemRestartClicked(object sender, CaldeviaMenuEventArgs e)
        {
            if (CaldeviaMessageBox.Show("This will restart the system. Are you sure?", "Restart",
                MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The processing unit reboot is requested first, then the calling thread blocks
                // for three seconds before this machine is restarted.
                NavEngineSvcControl.RebootProcessingUnit(); 

                Thread.Sleep(3000);
                if (_appcontext != null)
                    _appcontext.AllowCloseMainForm = true;
                bool sucess = Advapi32.InitiateSystemShutdown(true); // true = restart
                if (!sucess)
                {
                    // GetLastError supplies the Win32 error code shown in the message.
                    CaldeviaMessageBox.Show(String.Format("Restart failed ({0})", Kernel32.GetLastError()), 
                        "Error", MessageButtons.OK, MessageIcons.Error);
                }
                else
                {
                    ShutdownMessage sm = new ShutdownMessage();
                    // The shutdown handler shows the same ShutdownMessage dialog; only this path
                    // calls RestartMode on it first.
                    sm.RestartMode();
                    CaldeviaApplication.ShowDialog(sm);
                }
            }
        }

        private void OnMenuSystemStopNavEngineClicked(object sender, CaldeviaMenuEventArgs e)
        {
            if (CaldeviaMessageBox.Show("This will stop NAV Engine. Are you sure?", "Stop",
                MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Taltezo.HmiLib.Utils.NavEngineSvcControl.StopEngine();
            }
        }

        private void OnMenuSystemShutdownProcessingUnitClicked(object sender, CaldeviaMenuEventArgs e)
        {
            if (CaldeviaMessageBox.Show("This will shut down the processing unit. Are you sure?", "Shutdown",
                MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                NavEngineSvcControl.ShutdownProcessingUnit();
            }
        }


        /// <summary>
        /// Same sequence as the restart handler, but with no pause after the processing unit
        /// request and with InitiateSystemShutdown(false).
        /// </summary>
        private void OnMenuSystemShutdownClicked(object sender, CaldeviaMenuEventArgs e)
        {
            if (CaldeviaMessageBox.Show("This will shut down the system. Are you sure?", "Shutdown",
                MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                NavEngineSvcControl.ShutdownProcessingUnit(); 
                
                if (_appcontext !=  null)
                    _appcontext.AllowCloseMainForm = true;
                bool sucess = Advapi32.InitiateSystemShutdown(false); // false = shutdown
                if (!sucess)
                {
                    CaldeviaMessageBox.Show(String.Format("Shutdown failed ({0})", Kernel32.GetLastError()), 
                        "Error", MessageButtons.OK, MessageIcons.Error);
                }
                else
                {
                    ShutdownMessage sm = new ShutdownMessage();
                    CaldeviaApplication.ShowDialog(sm);
                }
            }
        }
    }
}

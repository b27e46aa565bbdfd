/*
 * Connects the configuration main window to the model and to configuration screens that are found
 * by reflection in the subcontroller library. At construction each screen is created and wired to
 * report data changes, lock requests, error text and object requests back here. View events then
 * drive page changes, preview, apply, reload, connect and close. The screen on show keeps its
 * edits in the storage container of its page node. Each screen shown since the last PrepareViews
 * is saved again on preview or apply. _dirty, mirrored into the view's buttons, records whether
 * anything has changed since the last load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.Apps.Utils.Configuration.Model;
using Taltezo.Apps.Utils.Configuration.Model.Configuration;
using Taltezo.Apps.Utils.Configuration.View;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Configuration;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.Apps.Utils.Configuration.Controller
{
    /// <summary>
    /// MVC Controller: connects the main view with the model and hosts the configuration screens
    /// (the subcontrollers of the ClientConfiguration library), one per page identifier.
    /// </summary>
    public class ConfigurationController : IControllerQuery
    {
        private readonly MainForm _view;
        private readonly ConfigurationModel _model;
        /// <summary>
        /// Screens keyed by their Identifier. They are built once and reused across connections.
        /// </summary>
        private readonly IDictionary<string, ISubController> _screens;
        /// <summary>
        /// Screens shown since the last PrepareViews, each with the node it was last shown for.
        /// Saving, error checks and shutdown go over only these.
        /// </summary>
        private readonly IDictionary<ISubController, ConfigurationNode> _shown = new Dictionary<ISubController, ConfigurationNode>();
        /// <summary>
        /// Objects the screens wrote through PrismObjectRequestEvent, keyed by request id.
        /// </summary>
        private readonly IDictionary<string, object> _prismObjects = new Dictionary<string, object>();
        private ISubController _current;
        private bool _dirty;

        public ConfigurationController(MainForm view, ConfigurationModel model)
        {
            _view = view;
            _model = model;
            _screens = CreateScreens();
            foreach (ISubController screen in _screens.Values)
            {
                screen.QueryInterface = this;
                // Each screen is told the NavEngine is remote.
                screen.NavEngineIsRemote = true;
                screen.DataChanged += OnScreenDataChanged;
                screen.RequestLock += (sender, e) => _view.Locked = e.LockApplication;
                screen.RegisterErrorStatusWriter(text => _view.ErrorStatusBarMessage = text);
                // The event is looked up by name, so a screen without an event of that name gets
                // no object answers.
                EventInfo prismRequest = screen.GetType().GetEvent("PrismObjectRequestEvent");
                if (prismRequest != null)
                    prismRequest.AddEventHandler(screen, new EventHandler<PrismObjectEventArgs>(OnPrismObjectRequest));
            }
            _view.ConnectionDataRequest += OnConnectionDataRequest;
            _view.ConnectionChangeRequest += OnConnectionChangeRequest;
            // A node whose Tag is not a ConfigurationNode becomes null, which only hides the
            // current page.
            _view.PageSelected += (sender, e) => ShowPage(e.Node.Tag as ConfigurationNode);
            _view.ApplyRequested += (sender, e) => Apply();
            _view.PreviewChangesRequested += (sender, e) => Preview();
            _view.ReloadFromPuRequested += (sender, e) => Reload();
            _view.FormClosing += OnFormClosing;
            _view.DisplayConnectButton = true;
            // The buttons start in the clean state before anything is loaded.
            SetDirty(false);
        }

        public bool IsConfigurationDirty
        {
            get { return _dirty; }
        }

        /// <summary>
        /// Identifiers of the screens the library offers.
        /// </summary>
        public ICollection<string> Identifiers
        {
            // This is the dictionary's live key collection, not a copy.
            get { return _screens.Keys; }
        }

        /// <summary>
        /// Creates every screen of the ClientConfiguration library: each subcontroller class with
        /// its model and view, which its constructor names by interface.
        /// </summary>
        private static IDictionary<string, ISubController> CreateScreens()
        {
            var screens = new Dictionary<string, ISubController>();
            // These are all the types in the assembly that declares ISubController.
            Type[] types = typeof(ISubController).Assembly.GetTypes();
            foreach (Type type in types.Where(t => typeof(ISubController).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
            {
                foreach (ConstructorInfo constructor in type.GetConstructors())
                {
                    // For each parameter, the first concrete type in that assembly assignable to
                    // it with a parameterless constructor is taken. Failing that, one with a
                    // constructor taking a TaltezoProduct is taken, and if neither exists the
                    // entry is null.
                    ParameterInfo[] parameters = constructor.GetParameters();
                    // A model built for a product (the geometry screens' models) gets it through the screen's Product later.
                    Type[] classes = parameters.Select(p => types.FirstOrDefault(t => p.ParameterType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null)
                        ?? types.FirstOrDefault(t => p.ParameterType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(new[] { typeof(TaltezoProduct) }) != null)).ToArray();
                    // Parameterless constructors, and constructors with a parameter no type can
                    // fill, are skipped, and the type's next constructor is tried.
                    if (parameters.Length == 0 || classes.Any(c => c == null))
                        continue;
                    try
                    {
                        // Classes that are built for a product are given TaltezoProduct.Unknown
                        // here.
                        var screen = (ISubController)constructor.Invoke(classes.Select(c => c.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(c) : Activator.CreateInstance(c, TaltezoProduct.Unknown)).ToArray());
                        // When two screens report the same identifier, the first one keeps the
                        // slot and the later one is dropped.
                        if (!screens.ContainsKey(screen.Identifier))
                            screens.Add(screen.Identifier, screen);
                    }
                    catch (TargetInvocationException e)
                    {
                        // That page then shows no screen; the others stay usable.
                        Trace.WriteLine(type.Name + ": " + e.InnerException.Message, "ConfigurationController");
                    }
                    // Only the first constructor that gets this far is used, whether it succeeded
                    // or threw.
                    break;
                }
            }
            return screens;
        }

        /// <summary>
        /// Builds the page tree (used by the initial load dialog after the model has loaded).
        /// </summary>
        public bool PrepareViews()
        {
            // The shown screens, the current screen and the stored objects are forgotten without
            // being saved.
            _shown.Clear();
            _current = null;
            _prismObjects.Clear();
            _view.ShowPages(_model.Nodes);
            // This clears the page area, so no page is on show afterwards.
            _view.ShowPage(null);
            _view.ConfigurationSource = _model.Address + ":" + _model.Port;
            _view.ConfigurationTime = _model.ConfigurationTime;
            _view.Product = _model.Product;
            foreach (ISubController screen in _screens.Values)
            {
                // Each screen gets the current product, operating system and mapper flag before it
                // can be shown again.
                screen.Product = _model.Product;
                screen.OperatingSystem = _model.OperatingSystem;
                screen.ValidNetworkInterfaceMapper = _model.InterfacesMapped;
            }
            SetDirty(false);
            return true;
        }

        /// <summary>
        /// Shows the screen whose identifier the node names. The screen on show first keeps its
        /// edits in its storage container.
        /// </summary>
        public void ShowPage(ConfigurationNode node)
        {
            if (_current != null)
            {
                // Saving with ControllerChanged before hiding stores the screen's edits in its
                // node's container, so they survive a change of page.
                _current.PrepareForSave(_shown[_current].StorageContainer, Externals(_shown[_current]), SaveReason.ControllerChanged);
                _current.HideView();
                _current = null;
                _view.ShowPage(null);
            }
            ISubController screen;
            // A node that has no container, or whose identifier no screen has, leaves the page
            // area empty and is named in the status bar.
            if (node == null || node.StorageContainer == null || !_screens.TryGetValue(node.Identifier, out screen))
            {
                _view.StatusBarMessage = node == null ? string.Empty : node.DisplayName + ": no screen";
                return;
            }
            // Filling the screen with the stored values is no change.
            bool dirty = _dirty;
            _view.StatusBarMessage = node.DisplayName;
            // Panels are passed keyed by name, so two panels with the same name make ToDictionary
            // throw.
            CaldeviaUserControl page = screen.PrepareForView(node.StorageContainer, Externals(node), node.Panels.ToDictionary(panel => panel.Name));
            // When the screen returns no control, the page stays empty and the screen is not
            // recorded as shown.
            if (page == null)
                return;
            _view.ShowPage(page);
            // Showing a screen for another node replaces its entry, so later saves go only to the
            // node it was last shown for.
            _shown[screen] = node;
            _current = screen;
            screen.ShowView();
            // Putting back the flag taken before PrepareForView undoes any DataChanged raised
            // while the screen was filled.
            SetDirty(dirty);
        }

        private static IDictionary<string, IStorageContainer> Externals(ConfigurationNode node)
        {
            var externals = new Dictionary<string, IStorageContainer>();
            // External nodes that are null or have no container are left out. For duplicate
            // identifiers the last one wins.
            foreach (ConfigurationNode external in node.Externals.Where(e => e != null && e.StorageContainer != null))
                externals[external.Identifier] = external.StorageContainer;
            return externals;
        }

        /// <summary>
        /// Saves every screen shown into its storage container and those into the configuration.
        /// Returns null when a screen reports errors (checked on what the screens saved, as their
        /// models take the view's values in PrepareForSave).
        /// </summary>
        private ICollection<StorageChangeDescriptor> SaveScreens(SaveReason reason)
        {
            string message;
            // All shown screens are saved before any is checked, including the one on show, so the
            // checks see the values just saved.
            foreach (KeyValuePair<ISubController, ConfigurationNode> shown in _shown)
                shown.Key.PrepareForSave(shown.Value.StorageContainer, Externals(shown.Value), reason);
            foreach (ISubController screen in _shown.Keys)
            {
                // The first screen that reports an error stops the whole save, and nothing reaches
                // the model's configuration.
                if (screen.CheckForErrors(out message))
                {
                    _view.ErrorStatusBarMessage = message;
                    return null;
                }
            }
            return _model.SaveToConfiguration();
        }

        /// <summary>
        /// Shows what Apply would change; the configuration itself stays as loaded.
        /// </summary>
        public void Preview()
        {
            ICollection<StorageChangeDescriptor> changes = SaveScreens(SaveReason.ForPreview);
            if (changes == null)
                return;
            _view.ErrorStatusBarMessage = string.Empty;
            string comment;
            _view.DisplayChangesPreview(false, changes, out comment);
            // What SaveScreens put into the model is discarded, so the preview leaves the model
            // unchanged.
            _model.Discard();
        }

        /// <summary>
        /// Writes the changes into the NavEngine's configuration once the user accepts them, and
        /// restarts the NavEngine where a screen says it must.
        /// </summary>
        public bool Apply()
        {
            ICollection<StorageChangeDescriptor> changes = SaveScreens(SaveReason.ForApply);
            if (changes == null)
                return false;
            string comment;
            // When nothing changed or the user declines, the pending changes are dropped. Only "no
            // changes" clears the dirty flag, so declined edits stay marked.
            if (changes.Count == 0 || !_view.DisplayChangesPreview(true, changes, out comment))
            {
                _model.Discard();
                _view.StatusBarMessage = changes.Count == 0 ? "No changes" : "Changes not applied";
                if (changes.Count == 0)
                    SetDirty(false);
                return false;
            }
            string message = null, caption = null;
            // Any stops at the first screen that needs a restart, so message and caption come from
            // that screen. They are gathered before the commit.
            bool restart = _shown.Keys.Any(screen => screen.RequiresPuRestart(out message, out caption));
            if (!_model.Commit())
            {
                // A failed commit leaves the dirty flag set and skips the reload, so the same
                // edits can be applied again.
                _view.ErrorStatusBarMessage = "The configuration could not be stored";
                return false;
            }
            // The restart is offered after the commit, so declining it keeps the stored changes.
            if (restart && _view.AskRestart(message, caption))
                _model.RestartNavEngine();
            // Reloading rebuilds the pages from the stored configuration and clears the dirty flag
            // through PrepareViews.
            ReloadPages();
            _view.StatusBarMessage = changes.Count + " change(s) applied";
            return true;
        }

        /// <summary>
        /// Reads the configuration again from the NavEngine, dropping unsaved changes once the
        /// user agrees.
        /// </summary>
        public void Reload()
        {
            // Without a connection nothing happens. With unsaved edits, the user has to accept
            // losing them first.
            if (_model.Connected && (!IsConfigurationDirty || _view.DisplaySimpleAcceptance()))
            {
                _model.Discard();
                ReloadPages();
            }
        }

        private void ReloadPages()
        {
            // The page on show is remembered before PrepareViews forgets it, so it can be selected
            // again after the reload.
            ConfigurationNode current = _current != null ? _shown[_current] : null;
            _model.Load();
            PrepareViews();
            if (current != null)
                _view.SelectPage(current.Identifier);
        }

        private void OnScreenDataChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void SetDirty(bool dirty)
        {
            _dirty = dirty;
            // Apply stays disabled on a read-only view even when there are changes. Revert and
            // Preview follow the dirty flag alone.
            _view.ApplyButtonEnabled = dirty && !_view.ReadOnly;
            _view.RevertButtonEnabled = dirty;
            _view.PreviewButtonEnabled = dirty;
        }

        private void OnConnectionDataRequest(object sender, ConnectionDataRequestEventArgs e)
        {
            // Before the model has an address, the application settings supply both address and
            // port. ushort.Parse throws on any value that is not a number from 0 to 65535.
            e.Address = _model.Address ?? Program.Settings("NavEngineAddress");
            e.Port = _model.Address != null ? _model.Port : ushort.Parse(Program.Settings("NavEngineCommandPort"));
            e.Product = _model.Product;
        }

        private void OnConnectionChangeRequest(object sender, ConnectionRequestEventArgs e)
        {
            // While connected, the request acts as a disconnect, and unsaved edits need the user's
            // acceptance first.
            if (_model.Connected)
            {
                if (ConfirmClose())
                {
                    _model.Disconnect();
                    // PrepareViews after disconnecting forgets the shown screens and resets the
                    // dirty flag.
                    PrepareViews();
                    _view.Connected = false;
                    _view.StatusBarMessage = "Disconnected";
                }
                return;
            }
            if (_model.Connect(e.Address, e.Port, e.Product))
            {
                // The dialog runs the model's load and then PrepareViews. The view counts as
                // connected only when the dialog ends with OK.
                var dialog = new InitialLoadDialog { LoadModelDelegate = _model.Load, LoadViewDelegate = PrepareViews };
                _view.Connected = dialog.ShowDialog(_view) == DialogResult.OK;
            }
            // The status text follows the model's Connected state, not the dialog's result.
            _view.StatusBarMessage = _model.Connected ? "Connected to " + e.Address : "No NavEngine answers at " + e.Address + ":" + e.Port;
        }

        private bool ConfirmClose()
        {
            return !IsConfigurationDirty || _view.DisplaySimpleAcceptance();
        }

        private void ShutDownScreens()
        {
            // Only screens shown since the last PrepareViews are shut down.
            foreach (ISubController screen in _shown.Keys)
                screen.ShutDown();
            _shown.Clear();
            _current = null;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled when the user keeps unsaved edits or a shown screen refuses to
            // shut down. Any stops at the first refusal.
            if (!ConfirmClose() || _shown.Keys.Any(screen => !screen.CanShutDown()))
            {
                e.Cancel = true;
                return;
            }
            // The screens are shut down before the model disconnects.
            ShutDownScreens();
            _model.Disconnect();
        }

        /// <summary>
        /// Answers the screens' requests for NavEngine objects: its address and login, and the
        /// directories of its files; other objects (the vessel drawings' sources) are kept for the
        /// screens as they write them, until PrepareViews drops them (Connect, Disconnect, Apply, Reload).
        /// </summary>
        private void OnPrismObjectRequest(object sender, PrismObjectEventArgs e)
        {
            // Settings and the config database are fetched on every request. db is null when
            // ConfigDb.Instance is not an INavEngineConfigDb.
            var settings = Utilities.GetSettings(_model.Product);
            var db = ConfigDb.Instance as INavEngineConfigDb;
            switch (e.Id)
            {
                case "IPConnection":
                    // This uses the same Address:Port form as the view's ConfigurationSource.
                    e.Data = _model.Address + ":" + _model.Port;
                    break;
                case "Username":
                    e.Data = db.GetUsername(settings.Username);
                    break;
                case "Password":
                    e.Data = db.GetPassword(settings.Password);
                    break;
                case "MiscDirectory":
                    e.Data = db.GetRemoteMiscDirectory(settings.RemoteMiscDirectory);
                    break;
                default:
                    // Write stores or replaces the object, Delete removes it, and any other access
                    // reads it. A read of an unknown id leaves e.Data as the requester set it.
                    if (e.AccessMode == PrismObjectEventArgs.Access.Write)
                        _prismObjects[e.Id] = e.Data;
                    else if (e.AccessMode == PrismObjectEventArgs.Access.Delete)
                        _prismObjects.Remove(e.Id);
                    else if (_prismObjects.ContainsKey(e.Id))
                        e.Data = _prismObjects[e.Id];
                    break;
            }
        }
    }
}

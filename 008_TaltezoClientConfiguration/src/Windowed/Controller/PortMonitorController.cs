/*
 * Connects a port monitor view to its model so that a TCP port number can be loaded from a storage
 * container, edited as text and written back. PrepareForView fills the model from the container
 * and then pushes the port into the view through Load. PrepareForSave runs the reverse path: Save
 * parses the view text back into the model, and then the model writes to the container. The view's
 * DataChanged is raised again with this controller as sender, so listeners see the controller
 * rather than the view.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Controller for port monitor module
    /// </summary>
    public class PortMonitorController : BaseController, ISubController
    {
        private IPortMonitorModel _model;
        private IPortMonitorView _view;
        private TaltezoProduct _product;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view">port monitor view.</param>
        /// <param name="model">port monitor model.</param>
        public PortMonitorController(IPortMonitorView view, IPortMonitorModel model)
        {
            _view = view;
            _model = model;

            // The subscription is made once here and is never removed, since ShutDown does
            // nothing, so every edit in the view is forwarded for the lifetime of this controller.
            _view.DataChanged += new EventHandler(_view_DataChanged);
        }

        /// <summary>
        /// Load configuration.
        /// </summary>
        public void Load()
        {
            // The view is hidden while it is cleared and refilled, then shown at the end, so
            // calling Load always leaves the view visible even if it was hidden before.
            _view.HideView();
            _view.Clear();
            _view.TcpPort = _model.TcpPort.ToString();
            _view.ShowView();
        }

        /// <summary>
        /// Save Data.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool Save()
        {
            ushort tcp;

            // Parsing is limited to the ushort range 0 to 65535. For example, "8080" stores 8080,
            // while "70000", "-1" or empty text fail and leave the model's port unchanged.
            if (!ushort.TryParse(_view.TcpPort, out tcp))
            {
                return false;
            }

            _model.TcpPort = tcp;
            
            return true;
        }

        #region ISubController

        void _view_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Notify data changed event.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Id for port monitor
        /// </summary>
        public string Identifier
        {
            get 
            {
                return "Communication.PortMonitor"; 
            }
        }

        /// <summary>
        /// Product.
        /// </summary>
        public TaltezoProduct Product
        {
            set
            {
                _product = value;
            }
        }

        /// <summary>
        /// Prepare for view.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                if (!_model.Load(storageContainer))
                {
                    // Returning null instead of the view tells the caller that no panel is
                    // available, and the reason is left in the inherited status message.
                    ErrorStatusMessage = "Port monitor: Loading parameters failed.";
                    return null;
                }

                // This runs only when the container loaded successfully. With a null container the
                // view keeps whatever it showed before and is returned unchanged.
                Load();
            }

            // The as cast gives null if the view is not a CaldeviaUserControl.
            return _view as CaldeviaUserControl;
        }

        /// <summary>
        /// The SaveReason is ignored, and every save goes through the two-argument overload.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

        /// <summary>
        /// Prepare to save
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            if (storageContainer != null)
            {
                // The view text is parsed into the model before anything is written, so invalid
                // port text stops the save and leaves the container untouched.
                if (!Save())
                {
                    return false;
                }

                return _model.Save(storageContainer);
            }

            // A null container counts as a failed save, unlike PrepareForView, which accepts a
            // null container.
            return false;
        }

        /// <summary>
        /// Show view.
        /// </summary>
        public void ShowView()
        {
            _view.ShowView();
        }

        /// <summary>
        /// Hide view.
        /// </summary>
        public void HideView()
        {
            _view.HideView();
        }

        /// <summary>
        /// Shut down.
        /// </summary>
        public void ShutDown()
        {
        }

        #endregion //ISubController
    }
}

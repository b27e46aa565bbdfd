/*
 * Connects the command interface panel to its model. PrepareForView loads the model from a storage
 * container and puts its TCP port into the view as text. PrepareForSave parses that text back into
 * the model, and the model then writes itself to the container. The view's DataChanged event is
 * raised again with this controller as sender.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Handle command interface
    /// </summary>
    public class CommandIfController : BaseController, ISubController
    {
        private ICommandIfModel _model;
        private ICommandIfView _view;
        private TaltezoProduct _product;

        public CommandIfController(ICommandIfView view, ICommandIfModel model)
        {
            _view = view;
            _model = model;
            _view.DataChanged += _view_DataChanged;
        }

        public event EventHandler DataChanged;

        /// <summary>
        /// Hides the view while it is cleared and refilled, then shows it again. It reads the
        /// model's current port, so the model must already be loaded, as PrepareForView does before
        /// calling it.
        /// </summary>
        public void Load()
        {
            _view.HideView();
            _view.Clear();
            _view.TcpPort = _model.TcpPort.ToString();
            _view.ShowView();
        }
        /// <summary>
        /// Parses the port text as an unsigned 16-bit value. "502" and "65535" succeed, but "",
        /// "-1" or "65536" return false and leave the model's port unchanged.
        /// </summary>
        public bool Save()
        {
            ushort port;
            if (ushort.TryParse(_view.TcpPort, out port))
                _model.TcpPort = port;
            else
                return false;
            return true;
        }
        #region Implementation

        public string Identifier
        {
            get { return "CommunicationInterface.CommandInterface"; }
        }

        public TaltezoProduct Product
        {
            set { _product = value; }
        }

        /// <summary>
        /// A null container skips loading and returns the view as it is. A failed model load sets
        /// ErrorStatusMessage and returns null instead of the view.
        /// </summary>
        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                if (!_model.Load(storageContainer))
                {
                    ErrorStatusMessage = "Command interface: Loading parameters failed.";
                    return null;
                }
                Load();
            }
            return _view as Taltezo.UI.Controls.CaldeviaUserControl;
        }
        /// <summary>
        /// Returns false for a null container or a port that does not parse, and then nothing is
        /// written to the container. Otherwise it returns the result of the model's own Save.
        /// </summary>
        public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, SaveReason reason)
        {
            bool retVal = false;
            if (storageContainer != null)
            {
                retVal = this.Save();

                if (retVal)
                {
                    retVal = _model.Save(storageContainer);

                    return retVal;
                }

                return false;
            }

            return retVal;
        }

        public void ShowView()
        {
            _view.ShowView();
        }
        public void HideView()
        {
            _view.HideView();
        }
        public void ShutDown()
        {
        }
        #endregion

        private void _view_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

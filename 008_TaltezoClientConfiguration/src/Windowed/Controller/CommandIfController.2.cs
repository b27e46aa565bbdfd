/*
 * Connects the command interface settings page to its model. It copies the model's TCP port into
 * the view as text, parses it back on save, and relays the view's DataChanged as its own event.
 * PrepareForView loads the model from a storage container and then fills the view. PrepareForSave
 * checks the view first and only then writes the model to the container.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
    using Taltezo.ClientConfiguration.Windowed.Model;
    using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
    using Taltezo.ClientConfiguration.Windowed.View;
    using Taltezo.Services.Utils;
    using Taltezo.HmiLib.VesselShape.Model;
    using Taltezo.UI.Controls;

    public class CommandIfController : BaseController, ISubController
    {
        ICommandIfModel _model;
        ICommandIfView _view;
        TaltezoProduct _product;

        public CommandIfController(ICommandIfView view, ICommandIfModel model)
        {
            _view = view;
            _model = model;

            _view.DataChanged += _view_DataChanged;
        }

        /// <summary>
        /// Re-raises the view's change with the controller as sender.
        /// </summary>
        void _view_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        public void Load()
        {
            _view.HideView();
            _view.Clear();

            _view.TcpPort = _model.TcpPort.ToString();

            _view.ShowView();
        }

        public bool Save()
        {
            ushort temp;

            // The text must parse as a ushort, from 0 to 65535. Anything else, such as "70000" or
            // an empty box, fails the save and leaves the model's port unchanged.
            if (!ushort.TryParse(_view.TcpPort, out temp))
            {
                return false;
            }

            _model.TcpPort = temp;

            return true;
        }

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "CommunicationInterface.CommandInterface"; }
        }

        public TaltezoProduct Product
        {
            set { _product = value; }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // With no container, the view is returned without loading anything. A failed model
            // load sets the error message and returns null instead of the view.
            if (storageContainer != null)
            {
                if (!_model.Load(storageContainer))
                {
                    ErrorStatusMessage = "Command interface: Loading parameters failed.";
                    return null;
                }

                Load();
            }

            return _view as CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            if (storageContainer != null)
            {
                if (!Save())
                {
                    return false;
                }

                return _model.Save(storageContainer);
            }

            // A missing container counts as a failed save.
            return false;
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
    }
}

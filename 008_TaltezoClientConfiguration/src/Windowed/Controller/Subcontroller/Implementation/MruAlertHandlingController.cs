/*
 * Moves one alert-handling value between a model and its view. PrepareForView loads the model and
 * copies its value into the view. PrepareForSave copies the view's current value back into the
 * model and then saves. The view's DataChanged is raised again as this controller's event, but it
 * does not move any value by itself.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class MruAlertHandlingController : BaseController, ISubController
    {
        #region Privates

        private readonly IMruAlertHandlingModel _model;
        private readonly IMruAlertHandlingView _view;

        #endregion

        public MruAlertHandlingController(IMruAlertHandlingModel model, IMruAlertHandlingView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
        }

        #region Implementation of ISubController

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "CommunicationInterface.AlertHandling"; }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (_model.Load(storageContainer))
            {
                // The value reaches the view only when the load succeeds; otherwise the view keeps
                // whatever it held.
                _view.AlertHandlingValue = _model.AlertHandlingValue.Value;
                return _view as CaldeviaUserControl;
            }

            ErrorStatusMessage = "Not able to load Alert Handling View";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // A null container returns false before anything is copied, so the model keeps its old
            // value.
            if (storageContainer == null)
                return false;

            // The view's value is read only here. Without this copy, edits made in the view would
            // not be saved.
            _model.AlertHandlingValue.Value = _view.AlertHandlingValue;
            return _model.Save(storageContainer);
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
            if (_view != null) 
                _view.Dispose();
        }

        /// <summary>
        /// Raised again with this controller as sender.
        /// </summary>
        private void OnViewDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        /// <summary>
        /// The setter is empty, so an assigned product is dropped.
        /// </summary>
        public TaltezoProduct Product { set { } }

        #endregion
    }
}

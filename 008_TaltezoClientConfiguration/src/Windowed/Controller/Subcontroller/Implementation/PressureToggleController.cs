/*
 * Connects a single pressure validation flag between its model and view. PrepareForView loads the
 * model from the container and shows the flag, and PrepareForSave copies the view's flag back and
 * saves. View changes are forwarded as DataChanged.
 */
using System;
using System.Collections.Generic;

using Taltezo.UI.Controls;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class PressureToggleController : BaseController, ISubController
    {
        readonly IPressureToggleModel _model;
        readonly IPressureToggleView _view;
        
        public event EventHandler DataChanged;

        public PressureToggleController(IPressureToggleModel model, IPressureToggleView view)
        {
            _model = model;
            _view = view;

            // Subscribed once in the constructor for the controller's lifetime.
            _view.DataChanged += OnViewDataChanged;
        }

        public string Identifier
        {
            get { return "Processing.MeteoData.General"; }
        }

        public UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // On a failed load an error message is set and no view is returned.
            if (_model.Load(storageContainer))
            {
                _view.UsePressureValidation = _model.UsePressureValidation.Value;

                // return the view
                return _view as CaldeviaUserControl;
            }
            
            ErrorStatusMessage = "Not able to load Pressure-View";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // A null container fails the save before the model is changed.
            if (storageContainer == null)
                return false;

            _model.UsePressureValidation.Value = _view.UsePressureValidation;

            // The result is the model's own save result.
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
            // Disposal is skipped when no view was given.
            if (_view != null)
                _view.Dispose();
        }

        void OnViewDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        public Services.Utils.TaltezoProduct Product
        {
            // Setting the product has no effect here.
            set {}
        }
    }
}

/*
 * Drives the measurements panel, which depends on sensor and location data held in other
 * containers. PrepareForView loads sensors from the SensorGeometry and Sensors externals, then
 * locations, then this panel's own container. It stops with an error message at the first missing
 * or failing step and only then fills the view. PrepareForSave repeats the sensor and location
 * loading before writing the view's statistics window and measurements back and saving. The model
 * answers the view's observation-variable events, so it owns the creation and deletion of
 * variables.
 */
using System;
using System.Collections.Generic;

using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.HmiLib.VesselShape.Model;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class MeasurementsController : BaseController, ISubController
    {
        IMeasurementsModel _model;
        IMeasurementsView _view;

        public event EventHandler DataChanged;

        public MeasurementsController(IMeasurementsModel model, IMeasurementsView view)
        {
            // Setting through the properties subscribes to the view's events. A null model or view
            // is ignored, which leaves the field unset.
            Model = model;
            View = view;
        }

        #region ISubController Members

        public string Identifier
        {
            get { return "Measurements"; }
        }

        public TaltezoProduct Product
        {
            set { }
        }

        public UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // Both sensor containers must be present; if either is missing, loading ends with
            // 'Missing sensors'.
            if (externals.ContainsKey("SensorGeometry") && externals.ContainsKey("Sensors"))
            {
                if (!_model.LoadSensors(externals["SensorGeometry"], externals["Sensors"]))
                {
                    ErrorStatusMessage = "Measurements: Unable to load sensors";
                    return null;
                }
            }
            else 
            {
                ErrorStatusMessage = "Measurements: Missing sensors";
                return null;
            }
            if (externals.ContainsKey("Locations"))
            {
                if (!_model.LoadLocations(externals["Locations"]))
                {
                    ErrorStatusMessage = "Measurements: Unable to load locations";
                    return null;
                }
            }
            else
            {
                ErrorStatusMessage = "Measurements: Missing locations";
                return null;
            }

            // The view is filled only after sensors and locations are loaded, because
            // InitializeItems receives them together with the measurements.
            if (_model.Load(storageContainer))
            {
                _view.SensorRules = _model.SensorRules;
                _view.MaxMeasurements = _model.MaxMeasurements;
                // Sets the window's initial value from the model; its dirty flag later decides
                // whether the value is saved.
                _view.StatisticsWindow.InitialValue = _model.StatisticsWindow;
                _view.InitializeItems(_model.Sensors, _model.Locations, _model.Measurements);
                return _view as CaldeviaUserControl;
            }

            ErrorStatusMessage = "Measurements: Loading parameters failed";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            bool result = false;
            // Sensors and locations are reloaded from the externals given at save time. A missing
            // container or a failed load makes the save return false without touching the model.
            if (externals.ContainsKey("SensorGeometry") && externals.ContainsKey("Sensors"))
            {
                if (!_model.LoadSensors(externals["SensorGeometry"], externals["Sensors"]))
                    result = false;
                else
                    result = true;
            }
            else
                result = false;

            if (result && externals.ContainsKey("Locations"))
            {
                if (!_model.LoadLocations(externals["Locations"]))
                    result = false;
                else
                    result = true;
            }
            else
                result = false;

            if (result)
            {
                // The statistics window is copied only when it has changed. Its dirty flag is then
                // cleared so an unchanged value is not copied again on the next save.
                if (_view.StatisticsWindow.IsDirty)
                {
                    _model.StatisticsWindow = _view.StatisticsWindow.Value;
                    _view.StatisticsWindow.ResetDirtyFlag();
                    result = true;
                }

                // Measurements are always copied from the view, and the result is that of the
                // model's save.
                _model.UpdateMeasurements(_view.Measurements);
                return _model.Save(storageContainer);
            }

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
            _view.Dispose();
        }

        public override bool CheckForErrors(out string message)
        {
            return _model.CheckForErrors(out message);
        }

        #endregion

        protected IMeasurementsModel Model
        {
            get { return _model; }
            set
            {
                // Null is ignored, keeping the previous model.
                if (value != null)
                    _model = value;
            }
        }

        protected IMeasurementsView View
        {
            get { return _view; }
            set
            {
                if (value != null)
                {
                    _view = value;

                    // Handlers are attached each time a non-null view is set.
                    _view.DataChanged += OnViewDataChanged;
                    _view.NewObservationVariable += OnNewObservationVariable;
                    _view.DeletedObservationVariable += OnDeletedObservationVariable;
                }
            }
        }

        void OnDeletedObservationVariable(object sender, ObservationVariableEventArgs e)
        {
            _model.DeleteObservationVariable(e.Observation);
        }

        void OnNewObservationVariable(object sender, ObservationVariableEventArgs e)
        {
            // The model creates the variable and it is handed back through the event arguments.
            // The view that raised the event reads it from e.Observation after the call.
            e.Observation = _model.NewObservationVariable();
        }

        void OnViewDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);            
        }
    }
}

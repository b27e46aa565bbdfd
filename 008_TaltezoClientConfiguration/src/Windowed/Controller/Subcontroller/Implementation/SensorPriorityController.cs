/*
 * Edits the sensor priority table. Row edits are written into the model as they happen, through
 * SensorPriorityDataChanged, so PrepareForSave only has to save the model to the storage container
 * and externals. PrepareForView loads the model and hands its list to the view, or sets an error
 * message and returns null.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Panel for the sensor priority table: the model's rows go to the view, a row the user changes
    /// goes back into the model.
    /// </summary>
    public class SensorPriorityController : BaseController, ISubController
    {
        private readonly ISensorPriorityModel _model;
        private readonly ISensorPriorityView _view;

        public event EventHandler DataChanged;

        public SensorPriorityController(ISensorPriorityModel model, ISensorPriorityView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
            // This second subscription carries the row edits; DataChanged only tells listeners
            // that something changed.
            _view.SensorPriorityDataChanged += OnSensorPriorityDataChanged;
        }

        public string Identifier
        {
            get { return "Sensors.Priority"; }
        }

        public TaltezoProduct Product { set { } }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (_model.Load(storageContainer, externals))
            {
                _view.AddRows(_model.SensorPriorityList);
                return _view as CaldeviaUserControl;
            }

            ErrorStatusMessage = "Not able to load the sensor priorities";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // A missing container fails the save without calling the model.
            if (storageContainer == null)
                return false;
            return _model.Save(storageContainer, externals);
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

        private void OnSensorPriorityDataChanged(object sender, SensorPriorityDataChangedArgs e)
        {
            // RowIndex picks the row in the model's list, so the view's row order must match the
            // order of the list given to AddRows.
            SensorPriorityProperty row = _model.SensorPriorityList.Value[e.RowIndex];
            // Both fields are set on the fetched row; the model is written out later by
            // PrepareForSave.
            row.SensorPriorityIndex = e.PriorityIndex;
            row.InterfaceName = e.InterfaceName;
        }

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            // Forwarded with the controller as sender.
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

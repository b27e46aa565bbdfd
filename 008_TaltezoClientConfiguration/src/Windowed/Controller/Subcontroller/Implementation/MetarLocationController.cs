/*
 * Moves the METAR location between the external containers and its view; the panel's own storage
 * container is never read or written. PrepareForView needs a non-null externals dictionary and a
 * successful model load before it fills the view. PrepareForSave copies the view text into the
 * model first and then saves to the externals.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Panel for the METAR location code; the value lives in the external node "MetarLocation".
    /// </summary>
    public class MetarLocationController : BaseController, ISubController
    {
        private readonly IMetarLocationModel _model;
        private readonly IMetarLocationView _view;

        public event EventHandler DataChanged;

        public MetarLocationController(IMetarLocationModel model, IMetarLocationView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
        }

        public string Identifier
        {
            get { return "Sensors.Meteorology.MetarLocation"; }
        }

        /// <summary>
        /// Product is ignored; the setter discards it.
        /// </summary>
        public TaltezoProduct Product { set { } }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (externals != null && _model.Load(externals))
            {
                // The view gets the Value of the model's location property, not the property
                // object itself.
                _view.MetarLocation = _model.MetarLocation.Value;
                return _view as CaldeviaUserControl;
            }
            ErrorStatusMessage = "METAR location: Loading parameters failed.";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // The model takes the view's value even when externals is null, so a failed save still
            // leaves the edit in the model.
            _model.MetarLocation.Value = _view.MetarLocation;
            // && stops before Save when externals is null, giving false.
            return externals != null && _model.Save(externals);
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

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            // Forwarded with the controller as sender.
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

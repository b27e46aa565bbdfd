/*
 * A sub-controller that moves meteorology settings between a storage container, the meteorology
 * model and the view. PrepareForView loads the model from the container and copies the wind
 * observation period and the pressure values into the view, then returns the view as a user
 * control. PrepareForSave copies the editable values back into the model and lets the model save
 * them. Data changes in the view are re-raised as this controller's DataChanged event. Setting
 * Product also passes the value on to the view.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

using UITranslation = Taltezo.ClientConfiguration.UIText.MonitoringPoint.SensorsGroup.MeteorologyGroup.MeteorologySettingsPanel;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.Services.i18n;
using Taltezo.Services.i18n.Explanation;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class MeteorologyController : BaseController, ISubController
    {
        private TaltezoProduct _product;
        private IMeteorologyModel _model;
        private IMeteorologyView _view;

        #region ISubController Members

        public IMeteorologyView View
        {
            get { return _view; }
            set { _view = value; }
        }

        public MeteorologyController(IMeteorologyView view, IMeteorologyModel model)
        {
            _view = view;
            _model = model;
            // This subscription makes every edit reported by the view surface as this controller's
            // DataChanged event.
            _view.DataChanged += new EventHandler(_view_DataChanged);
        }

        private void _view_DataChanged(object sender, EventArgs e)
        {
            // The event is re-raised with the controller as sender, and the null check skips
            // raising it when nothing has subscribed.
            if (DataChanged != null) DataChanged(this, e);
        }
        public event EventHandler DataChanged;

        public string Identifier { get { return "Sensors.Meteorology"; } }

        public TaltezoProduct Product { protected get { return _product; } set { _product = value; _view.Product = value; } }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // A null container or a failed model load falls through to the error message and a
            // null result. On success the view is hidden while it is initialized and filled, and
            // then shown again.
            if (storageContainer != null && _model.Load(storageContainer))
            {
                _view.HideView();
                _view.InitializeView(panels);

                _view.WindObservationPeriodSet = _model.WindObservationPeriodSet;
                _view.WindObservationPeriod = _model.WindObservationPeriod;

                _view.PressureMSLToHelideck = _model.PressureHelideck;
                _view.PressureHelideckOffset = _model.PressureOffset;
                
                _view.ShowView();
                return _view as CaldeviaUserControl;
            }

            // Callers get null instead of a control, and the reason is recorded in
            // ErrorStatusMessage.
            ErrorStatusMessage = "Meteorology: Error loading model.";
            return null;
        }
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            // WindObservationPeriodSet is only shown in the view; only the period itself is copied
            // back into the model.
            _model.WindObservationPeriod = _view.WindObservationPeriod;

            _model.PressureHelideck = _view.PressureMSLToHelideck;
            _model.PressureOffset = _view.PressureHelideckOffset;
           
            // The result is whatever the model's Save reports.
            return _model.Save(storageContainer);
        }

        public void ShowView() { _view.ShowView(); }
        public void HideView() { _view.HideView(); }
        /// <summary>
        /// The view is disposed here, so ShowView and HideView should not be called after ShutDown.
        /// </summary>
        public void ShutDown() { _view.Dispose(); }
        #endregion


    }
}

/*
 * Binds the DARPS model to its view. PrepareForView loads the model from the panel's storage
 * container, then from whichever external containers are present, and seeds each view field's
 * initial value. PrepareForSave copies the view's current values back into the model and writes
 * them out. PrepareForView has to run first, since it is the only place the view gets its
 * monitoring point list. View edits reach listeners through DataChanged, re-raised with the
 * controller as sender.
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
    /// Panel for DARPS: own id, number, antenna side and monitoring point from the DARPS context; the monitoring
    /// points to pick from, the anchor points and the bridge wing display from the external nodes
    /// "MonitoringPoints", "AnchorPoints" and "BridgeWingDisplay".
    /// </summary>
    public class DarpsController : BaseController, ISubController
    {
        private readonly IDarpsModel _model;
        private readonly IDarpsView _view;

        public event EventHandler DataChanged;

        public DarpsController(IDarpsModel model, IDarpsView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
        }

        public string Identifier
        {
            get { return "Sensors.DARPS"; }
        }

        /// <summary>
        /// The product is not needed here: the setter discards the value.
        /// </summary>
        public TaltezoProduct Product { set { } }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // A failed main load stops before any external is read and leaves the view untouched;
            // null tells the caller there is no panel to show.
            if (!_model.Load(storageContainer))
            {
                ErrorStatusMessage = "DARPS: Loading parameters failed.";
                return null;
            }
            IStorageContainer external;
            // Each external is optional: a null dictionary or a missing key just skips that load.
            if (externals != null && externals.TryGetValue("MonitoringPoints", out external))
                _model.LoadMonitoringPoints(external);
            if (externals != null && externals.TryGetValue("AnchorPoints", out external))
                _model.LoadAnchorPoints(external);
            if (externals != null && externals.TryGetValue("BridgeWingDisplay", out external))
                _model.LoadBridgeWingDisplay(external);

            // Only the monitoring point list is set directly; every other field is seeded through
            // InitialValue and read back through Value in PrepareForSave.
            _view.MonitoringPoints = _model.MonitoringPoints;
            _view.SelectedMonitoringPoint.InitialValue = _model.SelectedMonitoringPoint;
            _view.AnchorPoint1.InitialValue = _model.AnchorPoint1;
            _view.AnchorPoint2.InitialValue = _model.AnchorPoint2;
            _view.Identifier.InitialValue = _model.Identifier;
            _view.DarpsNumber.InitialValue = _model.DarpsNumber;
            _view.AntennaLocation.InitialValue = _model.AntennaLocation;
            _view.EnableBridgeWingDisplay.InitialValue = _model.EnableBridgeWingDisplay;
            // as yields null if the view is not a CaldeviaUserControl.
            return _view as CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            _model.SelectedMonitoringPoint = _view.SelectedMonitoringPoint.Value;
            _model.AnchorPoint1 = _view.AnchorPoint1.Value;
            _model.AnchorPoint2 = _view.AnchorPoint2.Value;
            _model.Identifier = _view.Identifier.Value;
            _model.DarpsNumber = _view.DarpsNumber.Value;
            _model.AntennaLocation = _view.AntennaLocation.Value;
            _model.EnableBridgeWingDisplay = _view.EnableBridgeWingDisplay.Value;

            // Monitoring points are read on load but never written back; only the anchor points
            // and bridge wing display go to their externals.
            bool saved = _model.Save(storageContainer);
            IStorageContainer external;
            // &= does not short-circuit, so each present external is still written after an
            // earlier failure. Example: Save true, anchor points false, bridge wing true gives
            // false, and the bridge wing setting is saved anyway.
            if (externals != null && externals.TryGetValue("AnchorPoints", out external))
                saved &= _model.SaveAnchorPoints(external);
            if (externals != null && externals.TryGetValue("BridgeWingDisplay", out external))
                saved &= _model.SaveBridgeWingDisplay(external);
            return saved;
        }

        public override bool CheckForErrors(out string message)
        {
            // Validation is left to the model, which fills message.
            return _model.CheckForErrors(out message);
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
            // The null check skips raising when nobody is subscribed.
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

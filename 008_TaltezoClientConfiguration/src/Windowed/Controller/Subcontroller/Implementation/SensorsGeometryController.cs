/*
 * Controls the sensor geometry panel on top of the shared vessel controller. PrepareForView loads
 * vessel, sensor, equipment and monitoring-point geometry from external containers. LoadSensors
 * places each sensor in the view after converting it to the user's reference point system.
 * OnEquipmentChanged converts edits back to the vessel's system, applies them to the model and
 * returns a verified copy to the view. Saving writes the sensors through a translator made for the
 * current product.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class SensorsGeometryController : BaseVesselController, ISubController
    {
        #region Private Fields

        private ISensorsGeometryModel _model;

        #endregion Private Fields

        #region Public Constructors

        public SensorsGeometryController(ISensorsGeometryView view, ISensorsGeometryModel model) : base(view, model)
        {
            _model = model;
        }

        #endregion Public Constructors

        #region Public Events

        public event EventHandler DataChanged;

        #endregion Public Events

        #region Public Properties

        public string Identifier { get { return "Vessel.SensorGeometry"; } }

        #endregion Public Properties

        #region Public Methods

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, Model.DataEntity.ConfigurationPanelSpecification> panels)
        {
            // A null storage container skips loading entirely, and the view is returned as it is.
            if (storageContainer != null)
            {
                DataModel.Clear();
                View.Clear();

                // VesselGeometry is required; without it the cleared view is returned with nothing
                // loaded and no error set.
                if (externals.ContainsKey("VesselGeometry"))
                {
                    var vesselGeometryContainer = externals["VesselGeometry"];

                    // Optional
                    IStorageContainer equipmentGeometryContainer;
                    // TryGetValue leaves the container null when the key is missing, and that null
                    // is passed on to the load methods.
                    externals.TryGetValue("EquipmentGeometry", out equipmentGeometryContainer);

                    IStorageContainer monitoringPointsContainer;
                    externals.TryGetValue("MonitoringPointsGeometry", out monitoringPointsContainer);

                    // With a Sensors external the sensor status is loaded as well; otherwise only
                    // geometry is loaded.
                    if (externals.ContainsKey("Sensors"))
                    {
                        var sensorGeometryContainer = externals["Sensors"];
                        LoadGeometryAndStatusFromContainers(vesselGeometryContainer, storageContainer, sensorGeometryContainer, equipmentGeometryContainer, monitoringPointsContainer);
                    }
                    else
                    {
                        LoadGeometryFromContainers(vesselGeometryContainer, storageContainer, equipmentGeometryContainer, monitoringPointsContainer);
                    }

                    Reload();
                }
            }

            return View as CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // The data model creates the translator for the current product, and it is passed to
            // SaveSensors together with the container.
            IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(Product);
            return _model.SaveSensors(storageContainer, translator);
        }

        public void ShowView()
        {
            View.ShowView();
        }

        public void HideView()
        {
            View.HideView();
        }

        public void ShutDown()
        {
            View.Dispose();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);

            // DataChanged is raised after the base handling, so this controller's listeners hear
            // every configuration change the base class reports, including those from
            // OnEquipmentChanged.
            var handler = DataChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void LoadSensors()
        {
            foreach (IEquipmentModelObject obj in DataModel.SensorList)
            {
                // Model locations are in the vessel's reference point system and are converted to
                // the user's before they reach the view; OnEquipmentChanged does the reverse
                // conversion.
                PointF3D loc = PointToUserReferencePointSystem(obj.Location);

                View.AddEquipmentObject(obj.Id, obj.Name, obj.EquipmentType, loc, obj.Size, obj.Direction);
            }
        }

        protected override void OnEquipmentChanged(object sender, VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            // The edited location is converted back to the vessel's reference point system before
            // the model sees it.
            PointF3D loc = PointToVesselReferencePointSystem(e.Item.Location);

            if (!string.IsNullOrEmpty(e.Item.Name))
            {
                // If UpdateSensor fails, VerifiedItem is left as it was and no change is raised.
                if (_model.UpdateSensor(e.Item.Id, loc, e.Item.Name))
                {
                    IEquipmentModelObject sensor = _model.SensorById(e.Item.Id);

                    //Copy VerifiedView = e.Item
                    IEquipmentViewObject newV = (IEquipmentViewObject)e.Item.Clone();
                    // Override verified fields in View
                    newV.Location = PointToUserReferencePointSystem(sensor.Location);
                    newV.Name = sensor.Name;

                    // The clone carries the location and name read back from the model, so the
                    // view shows what the model holds after the update rather than what was typed.
                    e.VerifiedItem = newV;

                    OnConfigurationModified(EventArgs.Empty);
                }
            }
            else
            {
                // An empty or null name rejects the edit by setting VerifiedItem to null.
                e.VerifiedItem = null;
            }
        }

        #endregion Protected Methods
    }
}

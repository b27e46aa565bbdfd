using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using System.Windows.Forms;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class VesselEquipmentController : BaseVesselController, ISubController
    {
        private const string SENSOR_LAYER_NAME = "SensorLayer";

        private IVesselEquipmentModel _internalModel;

        public VesselEquipmentController(IVesselEquipmentView view, IVesselEquipmentModel model)
            : base(view, model)
        {
            // The model is also kept under its equipment-specific interface so that SaveEquipment
            // can be called in PrepareForSave.
            _internalModel = model;
        }

        #region Private Properties

        private IVesselEquipmentModel InternalModel
        {
            get { return _internalModel; }
        }
        #endregion
        #region Events

        /// <summary>
        /// This event indicates changes in the controller. View is listening for changes when the view is active.
        /// </summary>
        public event EventHandler DataChanged;

        #endregion

        #region Implementation of ISubController

        /// <summary>
        /// A identifier for this panel
        /// </summary>
        public string Identifier
        {
            get { return "Vessel.Equipment"; }
        }

        /// <summary>
        /// Must be called by MainController when new panel must be loaded, but are not displayed yet.
        /// Method is expected to initialize Model and (if necessary) load data in the universe.
        /// </summary>
        /// <param name="storageContainer">container to be loaded</param>
        /// <returns>The GUI to be displayed</returns>
      public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
      {
            if (storageContainer != null)
            {
                // Model and view are cleared first so nothing from a previously loaded container
                // remains, even when no vessel geometry is found.
                DataModel.Clear();
                View.Clear();

                // Externals must be non-null whenever a container is given. Without vessel
                // geometry the panel is returned empty.
                if (externals.ContainsKey("VesselGeometry"))
                {
                    IStorageContainer vesselContainer = externals["VesselGeometry"];
                    // Sensor and monitoring-point geometry are optional; TryGetValue leaves the
                    // container null when the key is absent.
                    IStorageContainer sensorContainer = null;
                    externals.TryGetValue("SensorGeometry", out sensorContainer);
                    IStorageContainer mpGeometryContainer = null;
                    externals.TryGetValue("MonitoringPointsGeometry", out mpGeometryContainer);
                    // Sensor status is loaded only when the Sensors container exists; otherwise
                    // only geometry is read.
                    if (externals.ContainsKey("Sensors"))
                    {
                        IStorageContainer statusContainer = externals["Sensors"];
                        LoadGeometryAndStatusFromContainers(vesselContainer, sensorContainer,statusContainer, storageContainer, mpGeometryContainer);
                    }
                    else
                    {

                        LoadGeometryFromContainers(vesselContainer, sensorContainer, storageContainer, mpGeometryContainer);
                    }
                    // The equipment limit is passed to the view before Reload repopulates it.
                    View.MaxEquipmentCount = DataModel.MaxEquipmentCount;
                    Reload();
                }
            }
            return View as Taltezo.UI.Controls.CaldeviaUserControl;
    }

        /// <summary>
        /// Must be called by MainController just before performing a save-request on the container.        
        /// </summary>
        /// <param name="storageContainer">The container to be stored</param>
        /// <returns>True if panel wants a save to be performed.</returns>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // A new translator is built from the current Product on every save and passed to
            // SaveEquipment.
            IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(Product);
            return InternalModel.SaveEquipment(storageContainer, translator, Product);
        }

        /// <summary>
        /// Must be called by MainController when panel is displayed.
        /// </summary>
        public void ShowView()
        {
         View.ShowView();
         // The equipment layer is hidden for every product; monitoring points and sensors are
         // shown only outside PipelineInspectionTool.
         if (Product == TaltezoProduct.PipelineInspectionTool)
         {
            View.ShowEquipmentVisible = false;
            View.ShowMonitoringPointsVisible = false;
            View.ShowSensorsVisible = false;
         }
         else
         {
            View.ShowEquipmentVisible = false; // Hide Equipment
            View.ShowMonitoringPointsVisible = true;
            View.ShowSensorsVisible = true;
         }
        }

        /// <summary>
        /// Must be called by MainController when panel no longer is displayed.
        /// </summary>
        public void HideView()
        {
         View.HideView();
        }

        /// <summary>
        /// Must be called by MainController before application shutdown. Will not be called in
        /// case of abnormal termination.
        /// </summary>
        public void ShutDown()
        {
         // The view is disposed here, so nothing may use it after shutdown.
         View.Dispose();
        }

        #endregion

        protected override void OnConfigurationModified(EventArgs e)
        {
            // The base handler runs first, then DataChanged is raised with this controller as
            // sender.
            base .OnConfigurationModified(e);
            if(DataChanged!=null)
            {
                DataChanged(this, e);
            }
        }

        protected override void LoadEquipment()
        {

            PointF3D rp;
            foreach (IEquipmentModelObject e in DataModel.EquipmentList)
            {

                // Locations are converted into the user's reference point system before display;
                // all other fields go to the view unchanged.
                rp = PointToUserReferencePointSystem(e.Location);

                View.AddEquipmentObject(e.Id, e.Name, e.EquipmentType,
                    rp,
                    e.Size, e.Direction);
            }
        }
    }
}

/*
 * Drives the equipment page of the vessel configuration. PrepareForView empties the shared
 * DataModel and View, then loads the vessel geometry, if supplied, along with optional sensor and
 * monitoring-point geometry, and reloads the display through the base class. PrepareForSave hands
 * the equipment model a default translator built for the current Product. Changes reported by the
 * base class are passed on through DataChanged.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class VesselEquipmentController : BaseVesselController, ISubController
	{
		#region fields
		private const string SENSOR_LAYER_NAME = "SensorLayer";

		/// <summary>
		/// This is the same object the base constructor receives, kept under its equipment
		/// interface so SaveEquipment can be called without a cast.
		/// </summary>
		private IVesselEquipmentModel _internalModel;

		#endregion fields

		#region construction
		public VesselEquipmentController(IVesselEquipmentView view, IVesselEquipmentModel model) : base(view, model)
		{
			_internalModel = model;
		}
		#endregion construction

		#region properties
		private IVesselEquipmentModel InternalModel
		{
            get
            {
				return _internalModel;
            }       
        }
		#endregion properties

		#region ISubController

		public event EventHandler DataChanged;

        public string Identifier
		{
			get { return "Vessel.Equipment"; }
		}

		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			// With a null container nothing is cleared or loaded, and the current view is returned
			// unchanged.
			if ((storageContainer != null))
			{
				DataModel.Clear();
				View.Clear();

				if (externals.ContainsKey("VesselGeometry"))
				{
					IStorageContainer geometryContainer = externals["VesselGeometry"];
					IStorageContainer geometrySensorContainer = null;
					// TryGetValue leaves these null when the key is absent, so sensor and
					// monitoring-point geometry are optional.
					externals.TryGetValue("SensorGeometry", out geometrySensorContainer);
					IStorageContainer geometryMonitoringPointsContainer = null;
					externals.TryGetValue("MonitoringPointsGeometry", out geometryMonitoringPointsContainer);

					LoadGeometryFromContainers(geometryContainer, geometrySensorContainer, storageContainer, geometryMonitoringPointsContainer);
					// Reload runs only after vessel geometry is loaded; without it the model and
					// view stay empty.
					Reload();
				}
			}
			// Yields null if the view is not an CaldeviaUserControl.
			return View as CaldeviaUserControl;
		}

		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
		{
			IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(Product);
			return InternalModel.SaveEquipment(storageContainer, translator, Product);
		}

		public void ShowView()
		{
			View.ShowView();
			// These flags are set after ShowView, so equipment is hidden while sensors and
			// monitoring points are shown each time the page opens.
			View.ShowEquipmentVisible = false;
			View.ShowMonitoringPointsVisible = true;
			View.ShowSensorsVisible = true;
		}

		public void HideView()
		{
			View.HideView();
		}

		public void ShutDown()
		{
			View.Dispose();
		}
        #endregion ISubController

        #region overrides

        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);
            if (DataChanged != null)
            {
                // Subscribers are notified only after the base handling has run.
                DataChanged(this, e);
            }
        }
        protected override void LoadEquipment()
        {
            foreach (IEquipmentModelObject equipment in DataModel.EquipmentList)
            {
                // The location is converted to the user reference point system before display,
                // while size and direction pass through unchanged.
                PointF3D pnt = PointToUserReferencePointSystem(equipment.Location);
                View.AddEquipmentObject(equipment.Id, equipment.Name, equipment.EquipmentType,
                                          pnt,
                                          equipment.Size, equipment.Direction);
            }
        }
        #endregion overrides
    }
}

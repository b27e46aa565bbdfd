/*
 * Vessel geometry is configured here: vessel size, shape illustration, navigation reference point
 * (NRP) and model offset, loaded from storage containers into a data model and shown in a view.
 * PrepareForView picks a loading path by product: MRC products read MRU, sensor and monitoring
 * point data through fixed-product translators, while other products hand the optional containers
 * to the base loader. View events change the shape, the drawing offset and the validated fields,
 * and each change is reported through DataChanged. A suspension counter holds that event back
 * while loading, and two validation flags feed HasErrors.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.MonitoringPoint.Common;
using Taltezo.HmiLib.MonitoringPoint.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;
using Taltezo.UI.Drawing;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.SubModel;
using Taltezo.ClientConfiguration.Windowed.Model.SubModel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.SubView.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
	public class VesselGeometryController: BaseVesselController, ISubController
	{
		#region Data members
		/// <summary>
		/// Set from the result of the most recent vessel field validation, so it reflects only the
		/// last field checked.
		/// </summary>
		private bool _vesselGeometryInvalid = false;
		/// <summary>
		/// Mirrors the Cancel result of the most recent reference point validation.
		/// </summary>
		private bool _referencePointInvalid = false;
		/// <summary>
		/// Nesting counter; DataChanged is suppressed while it is above zero, so each SuspendEvents
		/// needs a matching ResumeEvents.
		/// </summary>
		private int _eventSuspendedCounter = 0;
		#endregion

		#region Constructor
		public VesselGeometryController(Taltezo.ClientConfiguration.Windowed.View.SubView.Interface.IVesselGeometryView view, Taltezo.ClientConfiguration.Windowed.Model.SubModel.Interface.IVesselGeometryModel model) : base(view, model)
		{
			// View edits, shape selections and drawing offset changes are routed into this
			// controller for as long as the view lives.
			view.DataChanged += view_DataChanged;
			view.VesselShapeTypeChanged += OnVesselShapeTypeChanged;
			view.VesselDrawingOffsetChanged += OnVesselDrawingOffsetChanged;
		}

		private void view_DataChanged(object sender, EventArgs e)
		{
			this.OnDataChanged(e);
		}
		#endregion

		#region IConfigurationSubController Members

		public event EventHandler DataChanged;

		public string Identifier => "Vessel.Geometry";

		/// <summary>
		/// The setter updates the view before the stored product changes, so the check inside still
		/// sees the previous product.
		/// </summary>
		public override TaltezoProduct Product
		{
			protected get => base.Product;
			set
			{
				this.View.Product = value;
				// The shape list is filled only while the stored product still equals this mask
				// value, because the comparison runs before base.Product is replaced at the end of
				// the setter.
				if (base.Product == TaltezoProduct.__Disabled__Product__Mask__)
				{
					Dictionary<SymbolShape, string> vesselShapeTypes = new Dictionary<SymbolShape, string>();

					// For this product the Other entry is left out, so no custom illustration can
					// be chosen; every other product gets Other first, followed by the four
					// built-in shapes.
					if (value != TaltezoProduct.Seapath380_RDMS410_AMS401_RS400)
					{
						vesselShapeTypes.Add(SymbolShape.Other, Shapes.SymbolShapeToString(SymbolShape.Other));
					}

					vesselShapeTypes.Add(SymbolShape.Surface, Shapes.SymbolShapeToString(SymbolShape.Surface));
					vesselShapeTypes.Add(SymbolShape.Rig, Shapes.SymbolShapeToString(SymbolShape.Rig));
					vesselShapeTypes.Add(SymbolShape.JackUp3, Shapes.SymbolShapeToString(SymbolShape.JackUp3));
					vesselShapeTypes.Add(SymbolShape.JackUp4, Shapes.SymbolShapeToString(SymbolShape.JackUp4));

					IVesselGeometryView subView = this.View as IVesselGeometryView;
					subView.PopulateShapeList(vesselShapeTypes);
				}
				base.Product = value;
			}
		}

		/// <summary>
		/// Errors from either the vessel fields or the reference point make the whole panel report
		/// an error.
		/// </summary>
		public override bool HasErrors => _vesselGeometryInvalid || _referencePointInvalid;

		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			// Events stay suspended throughout the load so that model and view updates raise no
			// DataChanged; each return path below resumes them. With a null storage container
			// nothing is loaded and the view is returned unchanged.
			SuspendEvents();
			if (storageContainer != null)
			{
				DataModel.Clear();
				this.View.Clear();
				this.View.InitializeView(panels);

				// Illustration specific
				if (!TaltezoProductUtils.SupportsIMU(this.Product) && !TaltezoProductUtils.IsMrc(Product))
				{
					// The NRP panel is hidden for products that neither support an IMU nor are MRC
					// products.
					this.View.SetControlProperties("nrpPanel", new System.Drawing.Point(0), false);
				}

				if (TaltezoProductUtils.IsMrc(Product))
				{
					// The MRC path loads through translators built for a fixed product rather than
					// the current one.
					DataModel.LoadVesselGeometry(storageContainer, Product, this.NavEngineIsRemote);

					if (externals.ContainsKey("MruGeometry"))
					{
						IStorageContainer storageContainerMru = externals["MruGeometry"];
						DataModel.LoadFirstMru(storageContainerMru, null);
						IReferencePointTranslator defaultTranslator = DataModel.CreateDefaultTranslator(TaltezoProduct.CADES_2000_RS410_RCS422);
						IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.CADES_2000_RS410_RCS422);

						// specific nrp-data
						DataModel.LoadNavReferencePoint(storageContainer, nrpTranslator, this.Product);
						if (externals.ContainsKey("SensorGeometry"))
						{
							DataModel.LoadSensors(externals["SensorGeometry"], defaultTranslator);
						}

						if (externals.ContainsKey("MonitoringPointsGeometry"))
						{
							DataModel.LoadMonitoringPoints(externals["MonitoringPointsGeometry"], nrpTranslator, TaltezoProduct.CADES_2000_RS410_RCS422);
						}
					}
					else
					{
						// Without the MRU container nothing more is loaded, the error message is
						// set and null is returned in place of the view.
						this.ErrorStatusMessage = "Monitoring points: Missing external node containing MRU configuration.";
						this.ResumeEvents();
						return null;
					}
				}
				else
				{
					IStorageContainer equipmentStorage = null;
					// Each external is optional here; a missing key leaves its container null for
					// the base loader.
					externals.TryGetValue("EquipmentGeometry", out equipmentStorage);

					IStorageContainer sensorStorage = null;
					externals.TryGetValue("SensorGeometry", out sensorStorage);

					IStorageContainer monitoringPointStorage = null;
					externals.TryGetValue("MonitoringPointsGeometry", out monitoringPointStorage);

					base.LoadGeometryFromContainers(storageContainer, sensorStorage, equipmentStorage, monitoringPointStorage);
				}
				// Runs only after loading, so the view is rebuilt from the filled model.
				this.Reload();
			}
			this.ResumeEvents();

			// The as-cast gives null if the view is not a CaldeviaUserControl.
			return this.View as CaldeviaUserControl;
		}

		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
		{
			// For MRC products this translator is replaced with an NRP translator, after the MRU
			// data is reloaded, before the NRP is saved.
			IReferencePointTranslator defaultTranslator = DataModel.CreateDefaultTranslator(this.Product);
			bool result = DataModel.Vessel.Save(storageContainer, this.NavEngineIsRemote);

			if (TaltezoProductUtils.IsMrc(Product))
			{
				// Saving an MRC product reads the MRU container again so that the translator
				// reflects its current geometry.
				IStorageContainer mruStorageContainer = externals["MruGeometry"];
				DataModel.LoadFirstMru(mruStorageContainer, defaultTranslator);
				defaultTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.CADES_2000_RS410_RCS422);
			}

			// When an NRP exists, its save result is combined with the vessel's result, so either
			// failure is reported.
			if (DataModel.NavReferencePoint != null)
				result = DataModel.NavReferencePoint.Save(storageContainer, defaultTranslator) && result;

			return result;
		}

		public void ShowView()
		{
			this.View.ShowView();
			// Equipment is shown only for products that are neither Seapath nor MRC; sensors and
			// monitoring points are always shown.
			this.View.ShowEquipmentVisible = !TaltezoProductUtils.IsSeapath(Product) && !TaltezoProductUtils.IsMrc(Product);
			this.View.ShowMonitoringPointsVisible = true;
			this.View.ShowSensorsVisible = true;
		}

		public void HideView()
		{
			this.View.HideView();
		}

		public void ShutDown()
		{
			this.View.Dispose();
		}
		#endregion

		#region Event handling
		private bool EventsSuspended => _eventSuspendedCounter > 0;

        private void SuspendEvents()
		{
			_eventSuspendedCounter++;
		}
        
        private void ResumeEvents()
		{
			_eventSuspendedCounter--;
		}

		/// <summary>
		/// VMS and HMS are checked first, so a product that also supports an IMU still shows no
		/// NRP. IMU products show the NRP under its own name and type; MRC products show the same
		/// point labelled CG as a centre of gravity; all others use the base behaviour.
		/// </summary>
		protected override void LoadNavigationReferencePoint()
		{
            if (TaltezoProductUtils.IsVMS(this.Product) || TaltezoProductUtils.IsHMS(this.Product))
            {
                return;
            }
            else if (TaltezoProductUtils.SupportsIMU(this.Product))
            {
                IEquipmentModelObject eqObject = DataModel.NavReferencePoint;
                // The stored location is converted to the user reference point system before both
                // drawing and marking the NRP.
                var pointAbsoluteZero = this.PointToUserReferencePointSystem(eqObject.Location);
                this.View.AddEquipmentObject(eqObject.Id, eqObject.Name, eqObject.EquipmentType, pointAbsoluteZero, eqObject.Size, eqObject.Direction);
                this.View.NavReferencePoint = pointAbsoluteZero;
            }
            else if (TaltezoProductUtils.IsMrc(Product))
            {
                IEquipmentModelObject eqObject = DataModel.NavReferencePoint;
                var pointAbsoluteZero = this.PointToUserReferencePointSystem(eqObject.Location);
                this.View.AddEquipmentObject(eqObject.Id, "CG", EquipmentType.CenterOfGravity, pointAbsoluteZero, eqObject.Size, eqObject.Direction);
                this.View.NavReferencePoint = pointAbsoluteZero;
            }
            else
            {
                base.LoadNavigationReferencePoint();
            }
		}

		private void OnVesselShapeTypeChanged(object sender, VesselShapeTypeChangedEventArgs e)
		{
			// Reselecting the current shape does nothing, so the image node is not deleted and no
			// change is raised.
			if (DataModel.VesselShape.VesselShape == e.VesselShapeType) return;

			IVesselShapeSpecification vessel = null;
			// Only the Other case keeps the existing image node, since a custom illustration may
			// rely on it.
			bool deleteOldImgNode = true;
			switch (e.VesselShapeType)
			{
				case SymbolShape.Rig:
					vessel = new BasicRigShapeSpecification();
					e.Result = true;
					break;
				case SymbolShape.JackUp3:
					vessel = new BasicJackup3LegShapeSpecification();
					e.Result = true;
					break;
				case SymbolShape.JackUp4:
					vessel = new BasicJackup4LegShapeSpecification();
					e.Result = true;
					break;
				case SymbolShape.Other:
					// Starts as an unknown custom shape, and e.Result is left untouched unless an
					// import succeeds.
					vessel = new BasicCustomShapeSpecification("UNKNOWN");
					deleteOldImgNode = false;

					string msg;
					IVesselGeometryModel vesselGeometryModel = DataModel as IVesselGeometryModel;
					IExternalSource importedVesselSource;
					if (vesselGeometryModel.LoadVesselCustomShape(this.Product, false, this.NavEngineIsRemote, out importedVesselSource, out msg))
					{
						IVesselShapeSpecification referenceVessel = null;
						IVesselShapeImplementation vesselImplementation = null;
						try
						{
							// The imported source is tried as a text-based specification first and
							// then as an image-based one; the first that yields an implementation
							// is used.
							referenceVessel = new TextBasedVesselShapeSpecification(importedVesselSource);
							vesselImplementation = referenceVessel.CreateImplementation();
						}
						catch
						{
							// just ignore, maybe it is a file based specification.
						}

						if (vesselImplementation == null)
						{
							try
							{
								referenceVessel = new ImageBasedVesselShapeSpecification(importedVesselSource);
								vesselImplementation = referenceVessel.CreateImplementation();
							}
							catch
							{
								// just ignore
							}
						}

						if (vesselImplementation != null)
						{
							vessel = referenceVessel;
							e.Result = true;
						}
					}
					else
					{
						if (e.ReportError)
						{
							CaldeviaMessageBox.Show(msg, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
						}
					}
					break;
				case SymbolShape.Surface:
				default:
					vessel = new BasicVesselShapeSpecification();
					e.Result = true;
					break;
			}
			DataModel.VesselShape = vessel;
			// The view may replace the specification through the ref parameter, so the model is
			// reassigned when a different instance comes back.
			View.UpdateVesselSpecification(DataModel.LOA, DataModel.Beam, DataModel.Height, ref vessel);
			if (!ReferenceEquals(DataModel.VesselShape, vessel))
			{
				DataModel.VesselShape = vessel;
			}

			if (deleteOldImgNode)
			{
				// Asks for the stored vessel image object to be deleted, because a built-in shape
				// does not use it.
				PrismObjectEventArgs poEventArgs = new PrismObjectEventArgs("Vessel.Img", null);
				poEventArgs.AccessMode = PrismObjectEventArgs.Access.Delete;
				OnPrismObjectRequestEvent(poEventArgs);
			}

			this.OnDataChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The view's offset is copied into the model before DataChanged is raised, so listeners
		/// see the new value.
		/// </summary>
		private void OnVesselDrawingOffsetChanged(object sender, EventArgs e)
		{
			DataModel.VesselModelOffset = View.VesselDrawingOffset;
			this.OnDataChanged(EventArgs.Empty);
		}

		protected override void OnReferencePointValidating(object sender, ReferencePointValidationEventArgs e)
		{
			// X must lie within 10 of the vessel length and Y within 10 of the beam, while Z is
			// only checked for NaN. For example, with LOA 100, X = 110 passes and X = 110.5 is
			// rejected. NaN is tested separately because it fails every comparison.
			if (float.IsNaN(e.ReferencePoint.X) || e.ReferencePoint.X < -10 || e.ReferencePoint.X > this.DataModel.LOA + 10 ||
				float.IsNaN(e.ReferencePoint.Y) || e.ReferencePoint.Y < -10 || e.ReferencePoint.Y > this.DataModel.Beam + 10 ||
				float.IsNaN(e.ReferencePoint.Z))
			{
				e.Cancel = true;
			}
			// The message is also set when an earlier handler already cancelled the event.
			if (e.Cancel)
			{
				e.ErrorMessage = "Value outside valid range.";
			}

			_referencePointInvalid = e.Cancel;
		}
		protected override void OnVesselValidating(object sender, VesselValidationEventArgs e)
		{
			String validationMessage = String.Empty;
			switch (e.ValidationType)
			{
				case VesselValidationType.LOA: // LOA
					// Length, beam and height checks are left to the vessel model, and on failure
					// the current model value is handed back so the view can restore it.
					if (DataModel.Vessel.ValidateLoa(e.Value, out validationMessage))
					{
						e.Valid = true;
					}
					else
					{
						e.Valid = false;
						e.ErrorMessage = validationMessage;
						e.OriginalValue = DataModel.LOA;
					}
					break;
				case VesselValidationType.Beam: // Beam
					if (DataModel.Vessel.ValidateBeam(e.Value, out validationMessage))
					{
						e.Valid = true;

					}
					else
					{
						e.Valid = false;
						e.ErrorMessage = validationMessage;
						e.OriginalValue = DataModel.Beam;
					}
					break;
				case VesselValidationType.Depth: //Height
					if (DataModel.Vessel.ValidateHeight(e.Value, out validationMessage))
					{
						e.Valid = true;

					}
					else
					{
						e.Valid = false;
						e.ErrorMessage = validationMessage;
						e.OriginalValue = DataModel.Height;
					}
					break;
				case VesselValidationType.NavReferencePointX:///X coordinate of NRP
					// NRP coordinates are checked only for IMU and MRC products; they must not be
					// NaN and must satisfy |v| <= 1000, so 1000.0 passes and 1000.1 fails. Other
					// products accept any value.
					if (TaltezoProductUtils.SupportsIMU(this.Product) || TaltezoProductUtils.IsMrc(Product))
					{
						if (float.IsNaN(e.Value) || (Math.Abs(e.Value) > 1000.0f))
						{
							e.Valid = false;
							e.ErrorMessage = "Given X-coordinate for NRP is invalid";
							e.OriginalValue = this.DataModel.NavReferencePoint.Location.X;
						}
						else
						{
							e.Valid = true;
						}
					}
					else
					{
						e.Valid = true;
					}
					break;
				case VesselValidationType.NavReferencePointY:
					if (TaltezoProductUtils.SupportsIMU(this.Product) || TaltezoProductUtils.IsMrc(Product))
					{
						if (float.IsNaN(e.Value) || (Math.Abs(e.Value) > 1000.0f))
						{
							e.Valid = false;
							e.ErrorMessage = "Given Y-coordinate for NRP is invalid";
							e.OriginalValue = this.DataModel.NavReferencePoint.Location.Y;
						}
						else
						{
							e.Valid = true;
						}
					}
					else
					{
						e.Valid = true;
					}
					break;
				case VesselValidationType.NavReferencePointZ: // Z coordinate of NRP
					if (TaltezoProductUtils.SupportsIMU(this.Product) || TaltezoProductUtils.IsMrc(Product))
					{
						if (float.IsNaN(e.Value) || (Math.Abs(e.Value) > 1000.0f))
						{
							e.Valid = false;
							e.ErrorMessage = "Given Z-coordinate for NRP is invalid";
							e.OriginalValue = this.DataModel.NavReferencePoint.Location.Z;
						}
						else
						{
							e.Valid = true;
						}
					}
					else
					{
						e.Valid = true;
					}
					break;
				case VesselValidationType.OffsetX:// X coordinate of model offset
					// Offset coordinates allow at most 100 in either direction, so -100.0 passes
					// and 100.5 fails, and NaN is rejected.
					if (float.IsNaN(e.Value) || (Math.Abs(e.Value) > 100.0f))
					{
						e.Valid = false;
						e.ErrorMessage = "Given X-coordinate of model offset is invalid";
						e.OriginalValue = this.DataModel.VesselModelOffset.X;
					}
					else
					{
						e.Valid = true;
					}
					break;
				case VesselValidationType.OffsetY: // Y coordinate of model offset
					if (float.IsNaN(e.Value) || (Math.Abs(e.Value) > 100.0f))
					{
						e.Valid = false;
						e.ErrorMessage = "Given Y-coordinate of model offset is invalid";
						e.OriginalValue = this.DataModel.VesselModelOffset.Y;
					}
					else
					{
						e.Valid = true;
					}
					break;
				case VesselValidationType.OffsetZ: //Z coordinate of model offset
					if (float.IsNaN(e.Value) || (Math.Abs(e.Value) > 100.0f))
					{
						e.Valid = false;
						e.ErrorMessage = "Given Z-coordinate of model offset is invalid";
						e.OriginalValue = this.DataModel.VesselModelOffset.Z;
					}
					else
					{
						e.Valid = true;
					}
					break;
				// Unhandled types leave e.Valid as it came in, and that value still sets the flag
				// below.
				default:
					break;
			}

			// Only the field just validated decides the flag, so a valid entry in one field clears
			// an earlier error in another.
			_vesselGeometryInvalid = !e.Valid;
		}
		protected override void OnVesselDefinitionChanged(object sender, VesselDefinitionEventArgs e)
		{
			// These products pass the definition on unchanged; every other product has its
			// reference point replaced by the model NRP, converted to the user reference point
			// system, while length, beam and depth are kept.
			if(TaltezoProductUtils.IsVMS(this.Product) || TaltezoProductUtils.IsHMS(this.Product) || TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
			{
				base.OnVesselDefinitionChanged(sender, e);
				return;
			}
			VesselDefinitionEventArgs eNew = new VesselDefinitionEventArgs(e.LOA, e.Beam, e.Depth, this.PointToUserReferencePointSystem(this.DataModel.NavReferencePoint.Location));
			base.OnVesselDefinitionChanged(sender, eNew);
		}

		protected override void OnConfigurationModified(EventArgs e)
		{
			// Every configuration change is also reported as a DataChanged event.
			base.OnConfigurationModified(e);
			this.OnDataChanged(e);
		}

		protected virtual void OnDataChanged(EventArgs e)
		{
			// Raised only when no suspension is active and at least one handler is attached.
			if(!this.EventsSuspended && this.DataChanged != null)
			{
				this.DataChanged(this, e);
			}
		}
		#endregion
	}
}

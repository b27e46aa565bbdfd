/*
 * Connects a vessel geometry view to its model: it loads vessel, shape, reference point, sensor,
 * equipment and monitoring point data into the model and view, validates what the user types, and
 * writes the vessel and navigation reference point back on save. PrepareForView clears the model
 * and view and loads from the main storage container plus named external containers. MRC products
 * take a separate path that needs an MRU container. The validation handlers store invalid flags
 * that CheckForErrors reports later. A counter suppresses DataChanged while loading, so a full
 * reload does not look like a user edit.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Windowed.View.SubView.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.Drawing;
using System.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Acts as the "Vessel.Geometry" subcontroller; most of the drawing and model wiring comes from
    /// BaseVesselController, and this class overrides the product-specific parts.
    /// </summary>
    public class VesselGeometryController : BaseVesselController, ISubController
    {
        /// <summary>
        /// Holds the outcome of the most recent OnVesselValidating call only, so a later valid
        /// field clears an earlier failure: Loa invalid followed by Beam valid leaves this false.
        /// </summary>
        private bool _vesselGeometryInvalid;
        /// <summary>
        /// Copies the final e.Cancel of the last reference point validation.
        /// </summary>
        private bool _referencePointInvalid;


        /// <summary>
        /// Nesting counter rather than a flag, so suspensions can overlap; each SuspendEvents must
        /// be matched by exactly one ResumeEvents or DataChanged stays muted.
        /// </summary>
        private int _eventSuspendedCounter = 0;


        public VesselGeometryController(IVesselGeometryView view, IVesselGeometryModel model)
            : base(view, model)
        {
            // View edits go through OnDataChanged so they are muted while events are suspended.
            view.DataChanged += view_DataChanged;
            view.VesselShapeTypeChanged += OnVesselShapeTypeChanged;
            view.VesselDrawingOffsetChanged += OnVesselDrawingOffsetChanged;
        }


        /// <summary>
        /// Relays the view's change notification as this controller's DataChanged instead of
        /// passing the view as sender.
        /// </summary>
        void view_DataChanged(object sender, EventArgs e)
        {
            this.OnDataChanged(e);
        }




        #region ISubController Members

        /// <summary>
        /// Raised only through OnDataChanged, which drops it while events are suspended.
        /// </summary>
        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "Vessel.Geometry"; }
        }

        /// <summary>
        /// The getter is protected while the setter is public, so outside callers can assign the
        /// product but not read it back through this property.
        /// </summary>
        public override TaltezoProduct Product
        {
            protected get
            {
                return base.Product;
            }
            set
            {
                View.Product = value;
                // base.Product is read before the assignment further down, so this switch tests
                // the product held before the call, not the new value.
                switch (base.Product)
                {
                    case TaltezoProduct.Unknown:
                        // Four symbol shapes mapped to their display strings become the view's
                        // shape choices.
                        Dictionary<SymbolShape, String> shapesDict = new Dictionary<SymbolShape, string>();
                        shapesDict.Add(SymbolShape.MonitorPoint, Shapes.SymbolShapeToString(SymbolShape.MonitorPoint));
                        shapesDict.Add(SymbolShape.Gyroscope, Shapes.SymbolShapeToString(SymbolShape.Gyroscope));
                        shapesDict.Add(SymbolShape.Gps, Shapes.SymbolShapeToString(SymbolShape.Gps));
                        shapesDict.Add(SymbolShape.Mru, Shapes.SymbolShapeToString(SymbolShape.Mru));

                        IVesselGeometryView view = this.View as IVesselGeometryView;
                        view.PopulateShapeList(shapesDict);

                        break;

                }

                base.Product = value;
            }
        }

        /// <summary>
        /// Returns the view as a user control, or null when an MRC product has no "MruGeometry"
        /// external. A null storageContainer skips all loading and still returns the view.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {

            // Mutes DataChanged for the whole load; the early return below calls ResumeEvents
            // itself so the counter stays balanced.
            SuspendEvents();

            if (storageContainer != null)
            {
                // Model and view are cleared before the panels are initialized, so nothing from a
                // previous load survives.
                DataModel.Clear();
                View.Clear();
                View.InitializeView(panels);

                // The NRP panel is hidden unless the product supports IMU or is an MRC.
                if (!TaltezoProductUtils.SupportsIMU(Product) && !TaltezoProductUtils.IsMrc(Product))
                {
                    View.SetControlProperties("nrpPanel", Point.Empty, false);
                }

                // The MRC path needs the MRU geometry; sensors are loaded with the default
                // translator, while the NRP and monitoring points use the NRP translator.
                if (TaltezoProductUtils.IsMrc(Product))
                {
                    DataModel.LoadVesselGeometry(storageContainer, Product, NavEngineIsRemote);

                    if (externals.ContainsKey("MruGeometry"))
                    {
                        IStorageContainer mruStorageContainer = externals["MruGeometry"];
                        // The MRU is loaded before the translators are created, matching
                        // PrepareForSave, where a loaded MRU is needed to save the NRP correctly.
                        DataModel.LoadFirstMru(mruStorageContainer, null);

                        IReferencePointTranslator rpTranslator = DataModel.CreateDefaultTranslator(TaltezoProduct.MRC);
                        IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.MRC);

                        DataModel.LoadNavReferencePoint(storageContainer, nrpTranslator, Product);

                        if (externals.ContainsKey("SensorGeometry"))
                        {
                            DataModel.LoadSensors(externals["SensorGeometry"], rpTranslator);
                        }

                        if (externals.ContainsKey("MonitoringPointsGeometry"))
                        {
                            DataModel.LoadMonitoringPoints(externals["MonitoringPointsGeometry"], nrpTranslator, TaltezoProduct.MRC);
                        }
                    }
                    else
                    {
                        // Sets the error text and returns null, so the caller has the message but
                        // no view.
                        ErrorStatusMessage = "Monitoring points: Missing external node containing MRU configuration.";
                        ResumeEvents();
                        return null;
                    }
                }
                else
                {
                    // TryGetValue leaves each variable null when its key is absent, so the loaders
                    // below receive null for missing externals instead of throwing.
                    IStorageContainer equipmentStorageContainer = null;
                    externals.TryGetValue("EquipmentGeometry", out equipmentStorageContainer);

                    IStorageContainer sensorStorageContainer = null;
                    externals.TryGetValue("SensorGeometry", out sensorStorageContainer);

                    IStorageContainer monitoringPointsStorageContainer = null;
                    externals.TryGetValue("MonitoringPointsGeometry", out monitoringPointsStorageContainer);
                    
                    // A "Sensors" container switches loading to the variant that also reads sensor
                    // status.
                    if (externals.ContainsKey("Sensors"))
                    {
                        IStorageContainer sensorsStorageContainer = externals["Sensors"];
                        LoadGeometryAndStatusFromContainers(storageContainer, sensorStorageContainer, sensorsStorageContainer, equipmentStorageContainer, monitoringPointsStorageContainer);
                    }
                    else
                    {
                        LoadGeometryFromContainers(storageContainer, sensorStorageContainer, equipmentStorageContainer, monitoringPointsStorageContainer);
                    }

                }

                // Runs while events are still suspended, so refreshing the view raises no
                // DataChanged.
                Reload();
            }

            ResumeEvents();

            // The as cast yields null if the view is not a CaldeviaUserControl.
            return View as CaldeviaUserControl;
        }

        /// <summary>
        /// Returns true only if the vessel save and, when a navigation reference point exists, the
        /// NRP save both succeed.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            IReferencePointTranslator rpTranslator = DataModel.CreateDefaultTranslator(Product);
            
            bool returnValue = DataModel.Vessel.Save(storageContainer, NavEngineIsRemote);

            // For MRC the externals must contain "MruGeometry"; the indexer is used directly here.
            if (TaltezoProductUtils.IsMrc(Product))
            {
                IStorageContainer mruStorageContainer = externals["MruGeometry"];
                
                // We need a preconfigured mru in order to save NRP correctly
                DataModel.LoadFirstMru(mruStorageContainer, rpTranslator);
                // The default translator is replaced, so for MRC the NRP is saved through the NRP
                // translator built after the MRU load.
                rpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.MRC);
            }

            if (DataModel.NavReferencePoint != null)
            {
                // Save is evaluated before the && so the NRP is written even when the vessel save
                // already failed.
                returnValue = DataModel.NavReferencePoint.Save(storageContainer, rpTranslator) && returnValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Hides the base ShowView with new, so this body runs only when called through this
        /// class's type. Equipment is shown except for Seapath and MRC products.
        /// </summary>
        public new void ShowView()
        {
            View.ShowView();

            View.ShowEquipmentVisible = !TaltezoProductUtils.IsSeapath(Product) && !TaltezoProductUtils.IsMrc(Product);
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

        /// <summary>
        /// The base check comes first; only when it finds no error are the local flags checked,
        /// with vessel geometry taking precedence over the reference point, and the message is
        /// cleared when both pass.
        /// </summary>
        public override bool CheckForErrors(out string message)
        {
            bool _validationErrors = base.CheckForErrors(out message);

            if (!_validationErrors)
            {
                if (_vesselGeometryInvalid)
                {
                    message = "Vessel geometry is invalid";
                    _validationErrors = true;
                }
                else if (_referencePointInvalid)
                {
                    message = "Reference point is invalid";
                    _validationErrors = true;
                }
                else
                {
                    message = string.Empty;
                }
            }
            return _validationErrors;
        }
        #endregion ISubController Members

        #region Event-related functions

        /// <summary>
        /// True while at least one SuspendEvents call has not yet been matched.
        /// </summary>
        private Boolean EventsSuspended
        {
            get
            {
                return _eventSuspendedCounter > 0;
            }
        }

        private void SuspendEvents()
        {
            _eventSuspendedCounter++;
        }

        private void ResumeEvents()
        {
            _eventSuspendedCounter--;
        }
        #endregion

        #region Override methods

        /// <summary>
        /// VMS and HMS products add no reference point here. IMU products add the NRP equipment
        /// under its own name and type. MRC products add it labelled "CG" as an MRU. Other products
        /// use the base behaviour. The location is converted to the user reference point system
        /// before it reaches the view.
        /// </summary>
        protected override void LoadNavigationReferencePoint()
        {
            if (!TaltezoProductUtils.IsVMS(Product) && !TaltezoProductUtils.IsHMS(Product))
            {
                if (TaltezoProductUtils.SupportsIMU(Product))
                {
                    IEquipmentModelObject navEquipmentObject = DataModel.NavReferencePoint;
                    PointF3D temp = PointToUserReferencePointSystem(navEquipmentObject.Location);
                    View.AddEquipmentObject(navEquipmentObject.Id, navEquipmentObject.Name, navEquipmentObject.EquipmentType, temp, navEquipmentObject.Size, navEquipmentObject.Direction);
                    View.NavReferencePoint = temp;
                }
                else if (TaltezoProductUtils.IsMrc(Product))
                {
                    IEquipmentModelObject cg = DataModel.NavReferencePoint;
                    PointF3D temp = PointToUserReferencePointSystem(cg.Location);
                    View.AddEquipmentObject(cg.Id, "CG", EquipmentType.Mru, temp, cg.Size, cg.Direction);
                    View.NavReferencePoint = temp;
                }
                else
                {
                    base.LoadNavigationReferencePoint();
                }
            }
        }

        /// <summary>
        /// Acts only when the shape type or the custom-model flag actually differs from the model,
        /// so reselecting the current shape does nothing.
        /// </summary>
        void OnVesselShapeTypeChanged(object sender, VesselShapeTypeChangedEventArgs e)
        {
            if (DataModel.VesselShape.VesselShape != e.VesselShapeType || DataModel.VesselShape.UsesCustomVesselModel != e.UseCustomVesselModel)
            {
                IVesselShapeSpecification newShapeSpecification = null;
                // Stays true for the basic shape, which later triggers deletion of the custom
                // model file; a custom model keeps the file.
                Boolean hiddenModelVesselFile = true;

                if (e.UseCustomVesselModel)
                {
                    // Fallback: if neither custom format can be built, the basic shape is kept and
                    // e.Result is left as it was.
                    newShapeSpecification = new BasicVesselShapeSpecification(e.VesselShapeType);
                    hiddenModelVesselFile = false;

                    String loadError = null;
                    IVesselGeometryModel model = this.DataModel as IVesselGeometryModel;
                    IExternalSource source = null;

                    // On failure loadError explains why, and a message box appears only when the
                    // event asks for error reporting.
                    if (model.LoadVesselCustomShape(Product, false, NavEngineIsRemote, out source, out loadError))
                    {
                        IVesselShapeSpecification specification = null;
                        IVesselShapeImplementation implementation = null;
                        try
                        {
                            // The text-based format is tried first; any exception is swallowed and
                            // leaves implementation null so the image-based format gets a turn.
                            specification = new TextBasedVesselShapeSpecification(e.VesselShapeType, source);
                            implementation = specification.CreateImplementation();
                        } catch { }

                        if (implementation == null) {
                            try
                            {
                                // The image-based format is tried only after the text-based one
                                // produced no implementation.
                                specification = new ImageBasedVesselShapeSpecification(e.VesselShapeType, source);
                                implementation = specification.CreateImplementation();
                            } catch { }
                        }

                        if (implementation != null)
                        {
                            newShapeSpecification = specification;
                            e.Result = true;
                        }
                    }
                    else if (e.ReportError)
                    {
                        CaldeviaMessageBox.Show(loadError, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Warning);
                    }
                }
                else
                {
                    newShapeSpecification = new BasicVesselShapeSpecification(e.VesselShapeType);
                    e.Result = true;
                }

                DataModel.VesselShape = newShapeSpecification;

                // The view may replace the specification through ref; the check below stores the
                // replacement in the model only if it is a different instance.
                View.UpdateVesselSpecification(DataModel.LOA, DataModel.Beam, DataModel.Height, ref newShapeSpecification);

                if (!Object.ReferenceEquals(DataModel.VesselShape, newShapeSpecification))
                {
                    DataModel.VesselShape = newShapeSpecification;
                }

                if (hiddenModelVesselFile)
                {
                    // Don't leave any custom vessel model files in the file system ...
                    PrismObjectEventArgs fe = new PrismObjectEventArgs("vessel.svm", null);
                    fe.AccessMode = PrismObjectEventArgs.Access.Delete;
                    this.OnPrismObjectRequestEvent(fe);
                }

                // Raised whether or not a custom model loaded, because the model's shape has been
                // reassigned either way.
                this.OnDataChanged(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Copies the offset the view now shows into the model and reports the change.
        /// </summary>
        void OnVesselDrawingOffsetChanged(object sender, EventArgs e)
        {
            DataModel.VesselModelOffset = View.VesselDrawingOffset;
            this.OnDataChanged(EventArgs.Empty);
        }


        /// <summary>
        /// X must lie within [-10, LOA+10] and Y within [-10, Beam+10], with NaN rejected; Z is
        /// only checked for NaN. With LOA 50, X = 60 passes and X = 60.5 fails.
        /// </summary>
        protected override void OnReferencePointValidating(object sender, ReferencePointValidationEventArgs e)
        {
            if (Single.IsNaN(e.ReferencePoint.X) || e.ReferencePoint.X < -10 || e.ReferencePoint.X > DataModel.LOA + 10 ||
                Single.IsNaN(e.ReferencePoint.Y) || e.ReferencePoint.Y < -10 || e.ReferencePoint.Y > DataModel.Beam + 10 ||
                Single.IsNaN(e.ReferencePoint.Z))
            {
                e.Cancel = true;
            }

            // e.Cancel is only ever set to true here, so a cancel already set by an earlier
            // handler also gets the message and marks the point invalid.
            if (e.Cancel)
            {
                e.ErrorMessage = "Value outside valid range.";
            }
            _referencePointInvalid = e.Cancel;
        }

        /// <summary>
        /// Length, beam and height are checked by the vessel model; NRP coordinates and model
        /// offsets are range-checked here. On failure OriginalValue carries the current model
        /// value. Types not listed leave e.Valid as received.
        /// </summary>
        protected override void OnVesselValidating(object sender, VesselValidationEventArgs e)
        {
            String errorMessage = String.Empty;

            switch (e.ValidationType)
            {
                case VesselValidationType.Loa:
                    if (DataModel.Vessel.ValidateLoa(e.Value, out errorMessage))
                    {
                        e.Valid = true;
                    }
                    else
                    {
                        e.Valid = false;
                        e.ErrorMessage = errorMessage;
                        e.OriginalValue = DataModel.LOA;
                    }
                    break;
                case VesselValidationType.Beam:
                    if (DataModel.Vessel.ValidateBeam(e.Value, out errorMessage))
                    {
                        e.Valid = true;
                    }
                    else
                    {
                        e.Valid = false;
                        e.ErrorMessage = errorMessage;
                        e.OriginalValue = DataModel.Beam;
                    }
                    break;
                case VesselValidationType.Height:
                    if (DataModel.Vessel.ValidateHeight(e.Value, out errorMessage))
                    {
                        e.Valid = true;
                    }
                    else
                    {
                        e.Valid = false;
                        e.ErrorMessage = errorMessage;
                        e.OriginalValue = DataModel.Height;
                    }
                    break;
                case VesselValidationType.NrpX:
                    // The NRP limit of |value| ≤ 1000 applies only to IMU and MRC products; any
                    // other product accepts any value, NaN included.
                    if (TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
                    {
                        if (Single.IsNaN(e.Value) || Math.Abs(e.Value) > 1000f)
                        {
                            e.Valid = false;
                            e.ErrorMessage = "Given X-coordinate for NRP is invalid";
                            e.OriginalValue = DataModel.NavReferencePoint.Location.X;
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
                case VesselValidationType.NrpY:
                    if (TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
                    {
                        if (Single.IsNaN(e.Value) || Math.Abs(e.Value) > 1000f)
                        {
                            e.Valid = false;
                            e.ErrorMessage = "Given Y-coordinate for NRP is invalid";
                            e.OriginalValue = DataModel.NavReferencePoint.Location.Y;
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
                case VesselValidationType.NrpZ:
                    if (TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
                    {
                        if (Single.IsNaN(e.Value) || Math.Abs(e.Value) > 1000f)
                        {
                            e.Valid = false;
                            e.ErrorMessage = "Given Z-coordinate for NRP is invalid";
                            e.OriginalValue = DataModel.NavReferencePoint.Location.Z;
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
                case VesselValidationType.ModelOffsetX:
                    // Model offsets allow |value| ≤ 100: 100 passes, 100.5 and NaN fail.
                    if (Single.IsNaN(e.Value) || Math.Abs(e.Value) > 100f)
                    {
                        e.Valid = false;
                        e.ErrorMessage = "Given X-coordinate of model offset is invalid";
                        e.OriginalValue = DataModel.VesselModelOffset.X;
                    }
                    else
                    {
                        e.Valid = true;
                    }
                    break;
                case VesselValidationType.ModelOffsetY:
                    if (Single.IsNaN(e.Value) || Math.Abs(e.Value) > 100f)
                    {
                        e.Valid = false;
                        e.ErrorMessage = "Given Y-coordinate of model offset is invalid";
                        e.OriginalValue = DataModel.VesselModelOffset.Y;
                    }
                    else
                    {
                        e.Valid = true;
                    }
                    break;
                case VesselValidationType.ModelOffsetZ:
                    if (Single.IsNaN(e.Value) || Math.Abs(e.Value) > 100f)
                    {
                        e.Valid = false;
                        e.ErrorMessage = "Given Z-coordinate of model offset is invalid";
                        e.OriginalValue = DataModel.VesselModelOffset.Z;
                    }
                    else
                    {
                        e.Valid = true;
                    }
                    break;
            }
            // Overwrites the flag on every call, so only the latest validated field decides what
            // CheckForErrors reports.
            _vesselGeometryInvalid = !e.Valid;
        }

        protected override void OnVesselDefinitionChanged(object sender, VesselDefinitionEventArgs e)
        {
            // For products outside VMS, HMS, IMU, MRC and Radius the event is rebuilt so it
            // carries the NRP location converted to the user reference point system; the listed
            // products pass the event unchanged.
            if (!(TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product) || TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product) || TaltezoProductUtils.IsRadius(Product)))
            {
                VesselDefinitionEventArgs newEventArgs = new VesselDefinitionEventArgs(e.LOA, e.Beam, e.Depth, PointToUserReferencePointSystem(DataModel.NavReferencePoint.Location));
                base.OnVesselDefinitionChanged(sender, newEventArgs);
            }
            else
            {
                base.OnVesselDefinitionChanged(sender, e);
            }
        }

        /// <summary>
        /// Any configuration change the base reports also reaches subscribers of DataChanged,
        /// unless events are suspended.
        /// </summary>
        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);
            this.OnDataChanged(e);
        }

        /// <summary>
        /// Drops the event while the suspend counter is above zero, and the null check avoids
        /// raising it when nobody subscribed.
        /// </summary>
        protected virtual void OnDataChanged(EventArgs e)
        {
            if ((!EventsSuspended) && (DataChanged != null))
            {
                DataChanged(this, e);
            }
        }

        #endregion
    }
}

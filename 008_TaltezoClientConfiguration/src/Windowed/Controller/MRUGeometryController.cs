/*
 * Connects the MRU geometry view to its model. It loads MRU and Seapath sensors from storage
 * containers, checks edits to their location and mounting angles, runs an automount wizard, and
 * writes the geometry back on save. PrepareForView clears the shared DataModel and view, then
 * loads vessel geometry, MRU geometry and optional MRU type, and ends with Reload; Load then
 * places each sensor in the view. Locations are converted to the user reference point system for
 * display and converted back to the vessel reference point system when an edit is committed.
 * Committed edits go through OnEquipmentChanged into the model and raise DataChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Sub-controller for the "Sensors.MRU.Geometry" module, built on the shared vessel controller
    /// so it can reuse its reference point conversions and DataModel.
    /// </summary>
    public class MRUGeometryController : BaseVesselController, ISubController
    {
        /// <summary>
        /// Upper bound on the magnitude of each separate axis component of the arm from the
        /// navigation reference point to an MRU, used by the three coordinate validators and
        /// formatted with Distance for their messages.
        /// </summary>
        const float MAX_MRU_ARM = 150;

        IMRUGeometryModel _model;
        IMRUGeometryView _view;
        /// <summary>
        /// Created when the wizard starts and set back to null right after Run returns.
        /// </summary>
        AutomountController _automountController;

        /// <summary>
        /// This event will be raised when a client changes some setting.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// The base class receives the same view and model. The three view events are wired here,
        /// so these handlers stay attached to the view passed in.
        /// </summary>
        public MRUGeometryController(IMRUGeometryView view, IMRUGeometryModel model) : base(view, model)
        {
            _view = view;
            _model = model;
            _view.StartAutomountWizardEvent += new EventHandler<ConfigurationItemEventArgs<MRUViewObject>>(_view_StartAutomountWizardEvent);
            _view.ValidationRequest += OnValidationRequest;
            _view.EquipmentValidating += OnEquipmentValidating;
        }

        /// <summary>
        /// Gets and sets the IMRUGeometry view.
        /// </summary>
        public IMRUGeometryView View
        {
            get
            {
                return _view;
            }
            // Only the reference is replaced; the handlers subscribed in the constructor remain on
            // the original view.
            set
            {
                _view = value;
            }
        }

        #region handling automount wizard events

        /// <summary>
        /// Builds an AutomountController seeded with the item's Id and Angle and the view's current
        /// sensor type, then requests a UI lock before running the wizard. The lock is released by
        /// either callback. The item must be a BaseEquipmentViewObject, otherwise the cast throws.
        /// </summary>
        void _view_StartAutomountWizardEvent(object sender, ConfigurationItemEventArgs<MRUViewObject> e)
        {
            if (_automountController == null)
            {
                var angle = ((BaseEquipmentViewObject)e.Item).Angle;

                var view = new AutomountView( Product, ((BaseEquipmentViewObject)e.Item).Id, angle, this._view.SensorType);
                _automountController = new AutomountController(view, new AutomountModel(((BaseEquipmentViewObject)e.Item).Id));
            }

            // Lock first so the configuration cannot be edited elsewhere while the wizard owns the
            // container.
            var requestLockEventArgs = new RequestLockEventArgs(true);
            OnRequestLock(requestLockEventArgs);

            _automountController.Run(_view.GetContainer(), AutomountResultCallback, AutomountCancelCallback);
            // Dropping the reference means the next wizard start builds a controller for whichever
            // item it is started on, with that item's angle.
            _automountController = null;
        }
    
        #endregion

        /// <summary>
        /// Whole-item check. It tests X, then Y, then Z, and stops at the first failure, so the
        /// message only ever names one axis. On failure the edit is cancelled and ValidItem carries
        /// the model's stored location in user reference point coordinates, which the view can
        /// restore. Mounting angles are not checked here. An unknown Id cancels and hands back the
        /// item unchanged.
        /// </summary>
        void OnEquipmentValidating(object sender, ItemValidationEventArgs<IEquipmentViewObject> e)
        {
            // Find current location
            var currentMRU = _model.SensorById(e.Item.Id);
            // The clone takes the restored location, which leaves the item being validated
            // untouched.
            var restorationMRU = e.Item.Clone() as IEquipmentViewObject;

            if (currentMRU != null)
            {
                string error;

                if (!ValidateXCoordinate(e.Item.Location.X, out error))
                {
                    e.Cancel = true;
                    e.ErrorMessage = error;
                    restorationMRU.Location = PointToUserReferencePointSystem(currentMRU.Location);
                    e.ValidItem = restorationMRU;
                    return;
                }

                if (!ValidateYCoordinate(e.Item.Location.Y, out error))
                {
                    e.Cancel = true;
                    e.ErrorMessage = error;
                    restorationMRU.Location = PointToUserReferencePointSystem(currentMRU.Location);
                    e.ValidItem = restorationMRU;
                    return;
                }

                if (!ValidateZCoordinate(e.Item.Location.Z, out error))
                {
                    e.Cancel = true;
                    e.ErrorMessage = error;
                    restorationMRU.Location = PointToUserReferencePointSystem(currentMRU.Location);
                    e.ValidItem = restorationMRU;
                    return;
                }
            }
            else
            {
                e.Cancel = true;
                e.ErrorMessage = "Given MRU doesn't exist.";
                e.ValidItem = e.Item;
            }
        }

        /// <summary>
        /// Per-property check driven by PropertyType. Every failure sets Result, ValidationMessage
        /// and OriginalValue, the stored model value the view can fall back to. Pitch only gets the
        /// range test. Roll and yaw are also passed to ValidateMruMounting, which may return
        /// Warning instead of Ok. A PropertyType not handled in the switch leaves Result as it was.
        /// </summary>
        void OnValidationRequest(object sender, MruGeometryValidationEventArgs e)
        {
            var currentMRU = _model.SensorById(e.SensorIdentifier);

            if (currentMRU != null)
            {
                string errorMessage = string.Empty;

                switch (e.PropertyType)
                {
                    case MruGeometryPropertyType.LocationX:
                        if (!ValidateXCoordinate(e.Value, out errorMessage))
                        {
                            e.Result = MruGeometryValidationType.Error;
                            e.ValidationMessage = errorMessage;
                            e.OriginalValue = currentMRU.Location.X;
                        }
                        else
                        {
                            e.Result = MruGeometryValidationType.Ok;
                        }
                        break;
                    case MruGeometryPropertyType.LocationY:
                        if (!ValidateYCoordinate(e.Value, out errorMessage))
                        {
                            e.Result = MruGeometryValidationType.Error;
                            e.ValidationMessage = errorMessage;
                            e.OriginalValue = currentMRU.Location.Y;
                        }
                        else
                        {
                            e.Result = MruGeometryValidationType.Ok;
                        }
                        break;
                    case MruGeometryPropertyType.LocationZ:
                        if (!ValidateZCoordinate(e.Value, out errorMessage))
                        {
                            e.Result = MruGeometryValidationType.Error;
                            e.ValidationMessage = errorMessage;
                            e.OriginalValue = currentMRU.Location.Z;
                        }
                        else
                        {
                            e.Result = MruGeometryValidationType.Ok;
                        }
                        break;
                    case MruGeometryPropertyType.AngleRoll:
                        if (!IsAngleValid(e.Value, out errorMessage))
                        {
                            e.Result = MruGeometryValidationType.Error;
                            e.ValidationMessage = errorMessage;
                            e.OriginalValue = currentMRU.MountingAngle.Roll;
                        }
                        else
                        {
                            // The candidate roll is combined with the stored pitch and yaw, so the
                            // mounting check sees the orientation that would result. Example:
                            // stored (0,0,0) with new roll 0.5 rad on a Fiber unit classifies as
                            // orientation 0 with basis (0,0,0), and since 0.5 > 20° (about 0.349
                            // rad) the result is Warning.
                            var mounting = ValidateMruMounting(e.PropertyType, new EulerAngles(e.Value, currentMRU.MountingAngle.Pitch, currentMRU.MountingAngle.Yaw), currentMRU.SensorType, out errorMessage);
                            if (mounting != MruGeometryValidationType.Ok)
                            {
                                e.Result = mounting;
                                e.ValidationMessage = errorMessage;
                                e.OriginalValue = currentMRU.MountingAngle.Roll;
                            }
                            else
                            {
                                e.Result = MruGeometryValidationType.Ok;
                            }
                        }
                        break;
                    case MruGeometryPropertyType.AnglePitch:
                        if (!IsAngleValid(e.Value, out errorMessage))
                        {
                            e.Result = MruGeometryValidationType.Error;
                            e.ValidationMessage = errorMessage;
                            e.OriginalValue = currentMRU.MountingAngle.Pitch;
                        }
                        else
                        {
                            e.Result = MruGeometryValidationType.Ok;
                        }
                        break;
                    case MruGeometryPropertyType.AngleYaw:
                        if (!IsAngleValid(e.Value, out errorMessage))
                        {
                            e.Result = MruGeometryValidationType.Error;
                            e.ValidationMessage = errorMessage;
                            e.OriginalValue = currentMRU.MountingAngle.Yaw;
                        }
                        else
                        {
                            // Same as the roll case but with the candidate yaw substituted.
                            var mounting = ValidateMruMounting(e.PropertyType, new EulerAngles(currentMRU.MountingAngle.Roll, currentMRU.MountingAngle.Pitch, e.Value), currentMRU.SensorType, out errorMessage);
                            if (mounting != MruGeometryValidationType.Ok)
                            {
                                e.Result = mounting;
                                e.ValidationMessage = errorMessage;
                                e.OriginalValue = currentMRU.MountingAngle.Yaw;
                            }
                            else
                            {
                                e.Result = MruGeometryValidationType.Ok;
                            }
                        }
                        break;
                }
            }
            else
            {
                e.Result = MruGeometryValidationType.Error;
                e.ValidationMessage = "Given MRU doesn't exist.";
                // With no sensor there is no stored value, so 0 is reported.
                e.OriginalValue = 0;
            }
        }

        /// <summary>
        /// Two stages. The value is first limited to an absolute magnitude of 100, and NaN needs
        /// its own test because Math.Abs(NaN) &gt; 100 is false. The model then computes the arm
        /// from a point holding only Z, and only the Z component is compared with MAX_MRU_ARM.
        /// Example: z = 120 fails the first stage with "Z coordinate out of range."
        /// </summary>
        bool ValidateZCoordinate(double zCoordinate, out string errorMessage)
        {
            bool isPositionAccepted = false;
            errorMessage = string.Empty;

            if (double.IsNaN(zCoordinate) || Math.Abs(zCoordinate) > 100)
            {
                isPositionAccepted = false;
                errorMessage = "Z coordinate out of range.";
            }
            else
            {
                // Convert.ToSingle narrows to float, because PointF3D is built from
                // single-precision components.
                var newPoint = new PointF3D(0, 0, Convert.ToSingle(zCoordinate));

                if (Math.Abs(_model.CalculateArmToReferencePoint(newPoint).Z) > MAX_MRU_ARM)
                {
                    isPositionAccepted = false;
                    // The message names the navigation reference point and formats the limit with
                    // the Distance helpers under the framework culture.
                    errorMessage = string.Format(ENFormat.FrameworkCulture, "Arm from {0} to MRU cannot exceed {1}{2}", _model.NavReferencePoint.Name, Distance.FormatDistance(MAX_MRU_ARM), Distance.Unit(1));
                }
                else
                {
                    isPositionAccepted = true;
                }
            } 

            return isPositionAccepted;
        }

        /// <summary>
        /// Same two-stage scheme as the Z check, with a first-stage limit of 200 and only the Y
        /// component of the arm compared.
        /// </summary>
        bool ValidateYCoordinate(double yCoordinate, out string errorMessage)
        {
            bool isPositionAccepted = false;
            errorMessage = string.Empty;

            if (double.IsNaN(yCoordinate) || Math.Abs(yCoordinate) > 200)
            {
                isPositionAccepted = false;
                errorMessage = "Y coordinate out of range.";
            }
            else
            {
                var newPoint = new PointF3D(0, Convert.ToSingle(yCoordinate), 0);

                if (Math.Abs(_model.CalculateArmToReferencePoint(newPoint).Y) > MAX_MRU_ARM)
                {
                    isPositionAccepted = false;
                    errorMessage = string.Format(ENFormat.FrameworkCulture, "Arm from {0} to MRU cannot exceed {1}{2}", _model.NavReferencePoint.Name, Distance.FormatDistance(MAX_MRU_ARM), Distance.Unit(1));
                }
                else
                {
                    isPositionAccepted = true;
                }
            }

            return isPositionAccepted;
        }

        /// <summary>
        /// Same two-stage scheme as the Z check, with a first-stage limit of 500 and only the X
        /// component of the arm compared.
        /// </summary>
        bool ValidateXCoordinate(double xCoordinate, out string errorMessage)
        {
            bool isPositionAccepted = false;
            errorMessage = string.Empty;

            if (double.IsNaN(xCoordinate) || Math.Abs(xCoordinate) > 500)
            {
                isPositionAccepted = false;
                errorMessage = "X coordinate out of range.";
            }
            else
            {
                var newPoint = new PointF3D(Convert.ToSingle(xCoordinate), 0, 0);

                if (Math.Abs(_model.CalculateArmToReferencePoint(newPoint).X) > MAX_MRU_ARM)
                {
                    isPositionAccepted = false;
                    errorMessage = string.Format(ENFormat.FrameworkCulture, "Arm from {0} to MRU cannot exceed {1}{2}", _model.NavReferencePoint.Name, Distance.FormatDistance(MAX_MRU_ARM), Distance.Unit(1));
                }
                else
                {
                    isPositionAccepted = true;
                }
            }

            return isPositionAccepted;
        }

        /// <summary>
        /// Angles are in radians and the bounds ±π are inclusive: π itself passes and 3.2 fails.
        /// The message gives the same bounds in degrees. NaN is rejected explicitly because
        /// comparisons against NaN are false.
        /// </summary>
        static bool IsAngleValid(double angle, out string errorMessage)
        {
            const double pi = System.Math.PI;

            if (Double.IsNaN(angle) || angle > pi || angle < -pi)
            {
                errorMessage = "Angle should be in the range [-180, 180]";
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Classifies the candidate mounting with FindOrientation. For Fiber, FiberFOG and
        /// Mechanical units, orientation codes above 7 (roll near ±90°) produce the "vertically"
        /// warning; other sensor types skip that test. Then, for roll or yaw edits, a deviation of
        /// more than 20° from the basis mounting is a Warning that overrides the message. The Error
        /// initial value is always replaced, so only Warning or Ok is returned.
        /// </summary>
        static MruGeometryValidationType ValidateMruMounting(MruGeometryPropertyType candidate, EulerAngles newMounting,  IMUType sensorType, out string errorMessage)
        {
            var result = MruGeometryValidationType.Error;
            errorMessage = string.Empty;

            EulerAngles basisMounting;
            // An orientation of -1, when no bucket matched, is not above 7, so it never triggers
            // the vertical warning.
            int orientation = FindOrientation(newMounting, out basisMounting);

            switch (sensorType)
            {
                case IMUType.Fiber:
                case IMUType.FiberFOG:
                    if (orientation > 7)
                    {
                        result = MruGeometryValidationType.Warning;
                        errorMessage = "MRU type has to be mounted vertically";
                    }
                    break;
                case IMUType.Mechanical:
                    if (orientation > 7)
                    {
                        result = MruGeometryValidationType.Warning;
                        errorMessage = "MRU type has to be mounted vertically";
                    }
                    break;
            }

            // Only the property being edited is compared against the basis. The deviation is a
            // plain difference in radians, with 20° converted as 20π/180.
            if (candidate == MruGeometryPropertyType.AngleRoll
                &&
                Math.Abs(newMounting.Roll - basisMounting.Roll) > 20 * Math.PI / 180)
            {
                result = MruGeometryValidationType.Warning;
                errorMessage = "Angle shouldn't exceed +-20 degrees compared to base mounting";
            }
            else if (candidate == MruGeometryPropertyType.AngleYaw
                &&
             Math.Abs(newMounting.Yaw - basisMounting.Yaw) > 20 * Math.PI / 180)
            {
                result = MruGeometryValidationType.Warning;
                errorMessage = "Angle shouldn't exceed +-20 degrees compared to base mounting";
            }
            else if (result != MruGeometryValidationType.Warning)
            {
                result = MruGeometryValidationType.Ok;
            }

            return result;
        }
    
        /// <summary>
        /// The wizard was dismissed, so only the lock taken when it started is released.
        /// </summary>
        void AutomountCancelCallback()
        {
            //Terminate the automount view.
            var requestLockEventArgs = new RequestLockEventArgs(false);
            OnRequestLock(requestLockEventArgs);
        }

        /// <summary>
        /// Writes the wizard's roll, pitch and yaw straight into the model entry with the result's
        /// id, then reloads so the view shows the new angles. The lock is released last.
        /// </summary>
        void AutomountResultCallback( AutomountController.AutomountResult result )
        {
            // copy the result from the automounting wizard to the visible MRU items.
            _model.MRUList[result.id].MountingAngle = new EulerAngles(result.roll, result.pitch, result.yaw);

            // Reload to put the difference from the basis to the textbox for error-checking.
            Reload();

            //Terminate the automount view.
            var requestLockEventArgs = new RequestLockEventArgs(false);
            OnRequestLock(requestLockEventArgs);
        }

        /// <summary>
        /// After the base load, each model sensor is converted into the user reference point system
        /// and added to the view. MRUModelObject is tested before SeapathModelObject, and only MRU
        /// entries carry direction and mounting angle. Entries of any other type are not shown.
        /// </summary>
        public override void Load()
        {
            base.Load();

            foreach (var item in _model.MRUList)
            {
                var pos = PointToUserReferencePointSystem(item.Value.Location);
                if (item.Value is MRUModelObject)
                {
                    _view.AddMRUSensor(pos, item.Value.Size, item.Value.Id, item.Value.Name, 
                        ((IEquipmentModelObject)item.Value).Direction, item.Value.MountingAngle);
                }
                else if (item.Value is SeapathModelObject)
                {
                    _view.AddSeapathSensor(pos, item.Value.Size, item.Value.Id, item.Value.Name);
                }
            }
        }

        #region ISubcontroller Members

        /// <summary>
        /// Read-only property.
        /// Returns the module identifier for the module that
        /// the controller represents
        /// </summary>
        public string Identifier
        {
            get { return "Sensors.MRU.Geometry"; }
        }

        /// <summary>
        /// This sets the Product property of the controller.
        /// </summary>
        public override TaltezoProduct Product
        {
            // The setter also pushes the product to the view, so both sides see the same product.
            protected get
            {
                return base.Product;
            }
            set
            {
                base.Product = value;
                _view.Product = value;
            }
        }

        /// <summary>
        /// This method prepares a controller for viewing a selected configuration
        /// by setting up the configuration
        /// </summary>
        /// <param name="storageContainer">The module that will be configured.</param>
        /// <param name="externals">External information that the controller uses for viewing purpose.</param>
        /// <param name="panels">The panel specifications used to initialize the view.</param>
        /// <returns>Returns the view for viewing the configuration</returns>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer,
             IDictionary<string, IStorageContainer> externals,
            IDictionary<String, ConfigurationPanelSpecification> panels)
        {
            // Clearing the shared DataModel and the view first stops data from a previously viewed
            // configuration from carrying over.
            DataModel.Clear();
            View.Clear();

            _view.InitializeView(panels);
            // Without a "VesselGeometry" external nothing is loaded, and the initialized but empty
            // view is returned.
            if (externals.ContainsKey("VesselGeometry"))
            {
                IStorageContainer vesselGeometryContainer = externals["VesselGeometry"];
                // MRC products read angles in radians and use the MRC default translator. They
                // also load monitoring points and the navigation reference point here, then show
                // the MRU arm to that point.
                if (TaltezoProductUtils.IsMrc(Product))
                {
                    DataModel.LoadVesselGeometry(vesselGeometryContainer, TaltezoProduct.MRC, NavEngineIsRemote);
                    var translator = DataModel.CreateDefaultTranslator(TaltezoProduct.MRC);
                    var nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.MRC);

                    bool loaded = _model.LoadMRUGeometry(storageContainer, AngleUnit.Radians, translator, TaltezoProduct.MRC);
                    if (!loaded)
                    {
                        ErrorStatusMessage = "MRU geometry: Loading parameters failed.";
                        return null;
                    }

                    // A second creation attempt is made if the first call returned null.
                    if (nrpTranslator == null)
                    {
                        nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.MRC);
                    }
                    if (externals.ContainsKey("MonitoringPointsGeometry"))
                    {
                        DataModel.LoadMonitoringPoints(externals["MonitoringPointsGeometry"], nrpTranslator, TaltezoProduct.MRC);
                    }
                    DataModel.LoadNavReferencePoint(vesselGeometryContainer, nrpTranslator, Product);
                    _view.MruArmToReferencePoint = _model.CalculateMruArmToReferencePoint();
                }
                else
                {
                    // Other products read angles in degrees and load the combined geometry first.
                    // If LoadGeometryFromContainers returns false, MRU geometry is skipped but the
                    // MRU type and Reload steps still run.
                    var mru = LocateSensorContainer(storageContainer);

                    IStorageContainer equipment = null;
                    IStorageContainer monitoring = null;
                    // TryGetValue leaves equipment or monitoring as null when the key is absent.
                    externals.TryGetValue("EquipmentGeometry", out equipment);
                    externals.TryGetValue("MonitoringPointsGeometry", out monitoring);

                    if (LoadGeometryFromContainers( vesselGeometryContainer, mru, equipment, monitoring) )
                    {
                        var nrpTranslator = DataModel.CreateNrpTranslator(Product);

                        bool loaded = _model.LoadMRUGeometry(storageContainer, AngleUnit.Degrees, nrpTranslator, Product);
                        if (!loaded)
                        {
                            ErrorStatusMessage = "MRU geometry: Loading parameters failed.";
                            return null;
                        }
                    }
                }

                //  mru type support
                if (externals.ContainsKey("MRUType"))
                {
                    bool mruType = _model.LoadMRUType(externals["MRUType"]);
                    if (!mruType)
                    {
                        ErrorStatusMessage = "MRU type: Loading parameters failed.";
                        return null;
                    }
                    _view.SensorType = _model.MRUTypeList[_model.MRUList.Values.First().Id].SensorType.Value;
                    _view.SensorTypeEnabled = true;
                    _view.SensorTypeShown = true;
                }
                else
                {
                    // Without MRU type data the selector is hidden and the type falls back to
                    // Unknown.
                    _view.SensorType = IMUType.Unknown;
                    _view.SensorTypeShown = false;
                }
                Reload();
            }

            // The as cast yields null if the view is not a CaldeviaUserControl.
            return _view as CaldeviaUserControl;
        }

        /// <summary>
        /// Overload that ignores the save reason and delegates to the two-argument form.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

        /// <summary>
        /// This method processes a configuration and returns the buffer for being save to disk
        /// </summary>
        /// <param name="storageContainer">This is the module that will receive the updated configuration.</param>
        /// <param name="externals">Any external information required by the controller to create the new configuration.</param>
        /// <returns>Returns true if the configuration was saved.</returns>
        public bool PrepareForSave(IStorageContainer storageContainer, 
            IDictionary<string, IStorageContainer> externals)
        {
            // First initialize the translation model. Commons to all, except possibly the navReference point
            IReferencePointTranslator translator = null;
            // MRC uses the default translator whatever externals holds. Other products need
            // externals with a "VesselGeometry" entry, and the IDictionary indexer throws if that
            // entry is missing.
            if (TaltezoProductUtils.IsMrc(Product))
            {
                translator = DataModel.CreateDefaultTranslator(TaltezoProduct.MRC);
            }
            else if (externals != null)
            {
                IStorageContainer vesselGeometryContainer = externals["VesselGeometry"];
                var defaultizedTranslator = DataModel.CreateDefaultTranslator(Product);
                // The navigation reference point is loaded through a default translator before the
                // NRP translator is created, because that translator is built from it.
                DataModel.LoadNavReferencePoint(vesselGeometryContainer, defaultizedTranslator, Product);

                translator = DataModel.CreateNrpTranslator(Product);
            }

            //  mru type support
            if (externals != null && externals.ContainsKey("MRUType"))
            {
                _model.MRUTypeList[_model.MRUList.Values.First().Id].SensorType.Value = _view.SensorType;
                _model.SaveMRUType(externals["MRUType"]);
            }

            // Returns false without saving geometry when no translator exists, which happens for
            // non-MRC products when externals is null.
            return translator != null && _model.SaveMRUGeometry(storageContainer, translator, Product);
        }

        # endregion

        /// <summary>
        /// Commits a view edit. The location is converted back into the vessel reference point
        /// system, the inverse of the conversion used in Load, and stored in the model. The change
        /// is then announced through OnConfigurationModified, which raises DataChanged. MRC
        /// products also refresh the displayed arm.
        /// </summary>
        protected override void OnEquipmentChanged(object sender, VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            base.OnEquipmentChanged(sender, e);

            var mru = e.Item;
            var pos = PointToVesselReferencePointSystem(e.Item.Location);

            _model.SaveMRUGeometry(mru.Id, mru.Name, pos, mru.Size, mru.Angle, mru.Direction);
            OnConfigurationModified(EventArgs.Empty);

            if (TaltezoProductUtils.IsMrc(Product))
            {
                _view.MruArmToReferencePoint = _model.CalculateMruArmToReferencePoint();
            }
        }

        #region ISubController Members


        /// <summary>
        /// This method displays the view.
        /// </summary>
        public void ShowView()
        {
            // Visibility follows the product. The MRU selector shows only for VMS. Equipment is
            // hidden for Seapath and MRC, sensors are hidden for MRC, and only MRC shows the arm
            // to CG.
            _view.MRUSelectorVisible = TaltezoProductUtils.IsVMS(Product);
            _view.ShowView();
            View.ShowEquipmentVisible = !TaltezoProductUtils.IsSeapath(Product) && !TaltezoProductUtils.IsMrc(Product);
            View.ShowMonitoringPointsVisible = true;
            View.ShowSensorsVisible = !TaltezoProductUtils.IsMrc(Product);
            View.ShowArmToCg = TaltezoProductUtils.IsMrc(Product);
        }

        /// <summary>
        /// This method hides the view.
        /// </summary>
        public void HideView()
        {
            _view.HideView();
        }

        public void ShutDown()
        {
            // Intentionally left blank for now
        }

        #endregion

        /// <summary>
        /// The base handler runs before subscribers of DataChanged are notified.
        /// </summary>
        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);

            if (DataChanged != null)
                DataChanged(this, e);
        }

        protected override void LoadNavigationReferencePoint()
        {
            // The navigation reference point is loaded only for products that support IMU or are
            // MRC.
            if (TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
            {
                base.LoadNavigationReferencePoint();
            }
        }

        protected override bool FilterEquipmentItem(EquipmentType type)
        {
            // Mru and Seapath return true here; every other type is decided by the base filter.
            if (type == EquipmentType.Mru || type == EquipmentType.Seapath)
                return true;
            else
                return base.FilterEquipmentItem(type);
        }

        /// <summary>
        /// Returns the candidate's grandparent container, or null for VMS and HMS or when the
        /// candidate has no parent. The grandparent itself may be null.
        /// </summary>
        IStorageContainer LocateSensorContainer( IStorageContainer candidate )
        {
            // HMS/VMS guard - no more than one MRU is supported in these products, and we don't need to locate the correct instance.
            if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                return null;
            }
            if (candidate.Parent != null)
            {
                return candidate.Parent.Parent;
            }
            return null;
        }

        /// <summary>
        /// Snaps a mounting to the nearest right-angle orientation. Roll is placed in one of four
        /// quarter-turn ranges around 0, π/2, ±π and -π/2, and yaw the same way; pitch is ignored.
        /// Codes 0–7 cover roll near 0 or ±π, and 8–15 cover roll near ±π/2. All bounds are strict,
        /// so values exactly at ±π/4 or ±0.75π match nothing and return -1. Example: roll 1.6, yaw
        /// 0.1 gives orientation 15 with basis (π/2, 0, 0).
        /// </summary>
        static int FindOrientation( EulerAngles angles, out EulerAngles basisMounting  )
        {
            // These defaults are returned when no range matches.
            int orientation = -1;
            basisMounting = new EulerAngles();

            // This block is getting somewhat horrible, but need to parse out which of the orientations the current mounting is close to.
            // we start with Roll only cases.
            if (angles.Roll > -Math.PI / 4 && angles.Roll < Math.PI / 4)
            {
                if (angles.Yaw > -Math.PI / 4 && angles.Yaw < Math.PI / 4)
                {
                    basisMounting = new EulerAngles(0,0,0);
                    orientation = 0;
                }
                else if (angles.Yaw > Math.PI / 4 && angles.Yaw < 0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(0, 0, 0.5 * Math.PI);
                    orientation = 1;
                }
                else if (angles.Yaw > 0.75 * Math.PI || angles.Yaw < -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(0, 0, Math.PI);
                    orientation = 2;
                }
                else if (angles.Yaw < -Math.PI / 4 && angles.Yaw > -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(0, 0, -0.5 * Math.PI);
                    orientation = 3;
                }
                
            }
            else if (angles.Roll > Math.PI/4 && angles.Roll < 0.75 * Math.PI)
            {
                if (angles.Yaw > 0.75 * Math.PI || angles.Yaw < -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(Math.PI * 0.5, 0, Math.PI);
                    orientation = 10;
                }
                else if (angles.Yaw > Math.PI / 4 && angles.Yaw < 0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(Math.PI * 0.5, 0, Math.PI * 0.5);
                    orientation = 8;
                }
                else if (angles.Yaw < -Math.PI / 4 && angles.Yaw > -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(Math.PI * 0.5, 0, -Math.PI * 0.5);
                    orientation = 12;
                }
                else if (angles.Yaw > -Math.PI / 4 && angles.Yaw < Math.PI / 4)
                {
                    basisMounting = new EulerAngles(Math.PI * 0.5, 0, 0);
                    orientation = 15;
                }
            }
            else if (angles.Roll > 0.75 * Math.PI || angles.Roll < -0.75 * Math.PI)
            {
                if (angles.Yaw > -Math.PI / 4 && angles.Yaw < Math.PI / 4)
                {
                    basisMounting = new EulerAngles(Math.PI, 0, 0);
                    orientation = 4;
                }
                else if (angles.Yaw > Math.PI / 4 && angles.Yaw < 0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(Math.PI, 0, Math.PI * 0.5);
                    orientation = 5;
                }
                else if (angles.Yaw > 0.75 * Math.PI || angles.Yaw < -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(Math.PI, 0, Math.PI);
                    orientation = 6;
                }
                else if (angles.Yaw < -Math.PI / 4 && angles.Yaw > -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(Math.PI, 0, -Math.PI * 0.5);
                    orientation = 7;
                }
            }
            else if (angles.Roll < -Math.PI / 4 && angles.Roll > -0.75 * Math.PI)
            {
                if (angles.Yaw < -Math.PI / 4 && angles.Yaw > -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(-Math.PI * 0.5, 0, -Math.PI * 0.5);
                    orientation = 9;
                }
                else if (angles.Yaw > -Math.PI / 4 && angles.Yaw < Math.PI / 4)
                {
                    basisMounting = new EulerAngles(-Math.PI * 0.5, 0, 0);
                    orientation = 11;
                }
                else if (angles.Yaw > Math.PI / 4 && angles.Yaw < 0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(-Math.PI * 0.5, 0, Math.PI * 0.5);
                    orientation = 13;
                }
                else if (angles.Yaw > 0.75 * Math.PI || angles.Yaw < -0.75 * Math.PI)
                {
                    basisMounting = new EulerAngles(-Math.PI * 0.5, 0, Math.PI);
                    orientation = 14;
                }
            }

            return orientation;
        }
    }
}

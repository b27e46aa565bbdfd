/*
 * Edits the geometry of a vessel's primary GNSS antenna and its secondary antennas, keeping the
 * editing view, the geometry model and stored configuration in step. Events raised by the view are
 * validated and then written back to the model. Secondary antennas are held as a baseline length,
 * a heading offset and a height difference from the primary, and are converted to and from
 * absolute locations on request. PrepareForView loads the model from storage containers and
 * PrepareForSave writes it back, with a different container layout for products with and without
 * IMU support. A calibration wizard can be started for a secondary antenna; it holds a lock until
 * its result or cancel callback releases it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Net;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Descriptor;
using Taltezo.ClientConfiguration.Windowed.Model.Persistence;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.ServerConfig.RPC.Messages.Antenna;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Sub-controller for the GNSS geometry panel, built on the shared vessel editing behaviour of
    /// BaseVesselController.
    /// </summary>
    public class GnssGeometryController : BaseVesselController, ISubController
    {
        /// <summary>
        /// Typed references to the same model and view passed to the base constructor, so
        /// GNSS-specific members can be reached without casting.
        /// </summary>
        private IGnssGeometryModel _model;
        private IGnssGeometryView _view;

        /// <summary>
        /// Created when the calibration wizard first starts and set back to null when its view is
        /// hidden, so a new wizard is built for the next run.
        /// </summary>
        private AntennaCalibrationController _antennaCalibrationController;

        /// <summary>
        /// Subscribes to the view's GNSS-specific requests; the base class receives the same view
        /// and model.
        /// </summary>
        public GnssGeometryController(IGnssGeometryView view, IGnssGeometryModel model)
            : base(view, model)
        {
            _model = model;
            _view = view;

            _view.StartCalibrationWizardEvent += View_StartCalibrationWizardEvent;
            _view.SecondaryGnssSensorCalculationRequest += OnSecondaryGnssSensorLocationCalculationRequest;
            _view.SecondaryGnssSensorReverseCalculationRequest += OnSecondaryGnssSensorOffsetCalculationRequest;

            _view.EquipmentValidating += OnEquipmentValidating;

            _view.AntennaSelectionChanged += OnAntennaSelectionChanged;
        }

        /// <summary>
        /// Forwards any view data change as a configuration modification, which in turn raises
        /// DataChanged.
        /// </summary>
        private void OnDataChanged(object sender, EventArgs e)
        {
            OnConfigurationModified(e);
        }

        /// <summary>
        /// Commits a moved or edited antenna to the model once it passes validation; when
        /// validation fails, VerifiedItem is set to the corrected copy that ValidateSensor
        /// returned.
        /// </summary>
        protected override void OnEquipmentChanged(object sender, VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            string errorMessage = String.Empty;
            IEquipmentViewObject validEquipment = null;
            // ValidateSensor returns true on error, so the result is negated to get a "valid"
            // flag.
            var validSensor = !ValidateSensor(e.Item, out errorMessage, out validEquipment);

            var primaryPosition = PointToVesselReferencePointSystem(e.Item.Location);
            if (e.Item.EquipmentType == EquipmentType.GnssAntenna)
            {
                // Secondary antennas that are not beam-mounted must keep their absolute position
                // when the primary moves. Their locations are copied before the primary is
                // updated, so each old location can be expressed again as offsets from the new
                // primary. Beam-mounted secondaries keep their offsets and so move along with the
                // primary.
                if (validSensor)
                { 
                    // Store secondary sensors manually
                    var secondarySensors = new Dictionary<int, PointF3D>(_model.GnssAntenna.SecondaryAntennas.Count);
                    foreach (GnssSecondaryAntennaModelObject gnssSensor in _model.GnssAntenna.SecondaryAntennas)
                        if (gnssSensor.BeamMounted == false)
                            secondarySensors.Add(gnssSensor.Id, gnssSensor.Location);

                    //Update primary
                    _model.GnssAntenna.Location = primaryPosition;

                    ////Computed locations are relative to new primary.
                    var gnssView = e.Item as GnssAntennaViewObject;
                    foreach (KeyValuePair<int, PointF3D> secondary in secondarySensors)
                    {
                        // Offsets are recomputed against the already updated primary location.
                        var gnssSensor = _model.GnssAntenna.SecondaryAntennaByIdentifier(secondary.Key);
                        var secondaryPosition = PointToVesselReferencePointSystem(secondary.Value);
                        var computedOrientation = _model.GnssAntenna.OffsetOfSecondaryAntenna(secondaryPosition,
                                                                                              out var baseLineLength,
                                                                                              out var antennaOrientation,
                                                                                              out var heightDifference);
                        // When the offsets cannot be computed, or fail the baseline and height
                        // checks, this secondary keeps its old offsets.
                        if (computedOrientation && ValidateGnssSensorOffsets(baseLineLength, antennaOrientation, heightDifference, out errorMessage)==false)  // Ignore if errors
                        {
                            var offsets = new PointF3D(baseLineLength, antennaOrientation, heightDifference);
                            offsets = SecondaryAntennaToUserReferencePointSystem(offsets);

                            gnssSensor.BaselineLength = offsets.X;
                            gnssSensor.HeadingOffset = offsets.Y;
                            // The model receives the height difference as computed, while the view
                            // receives the Z value after conversion to the user reference frame.
                            gnssSensor.HeightDifference = heightDifference;

                            var gnssViewSensor = gnssView.SecondaryAntennaByIdentifier(secondary.Key);
                            gnssViewSensor.BaselineLength = offsets.X;
                            gnssViewSensor.HeadingOffset = offsets.Y;
                            gnssViewSensor.HeightDifference = offsets.Z;
                        }
                    }
                    // The edited item is accepted as shown and listeners are told the
                    // configuration changed.
                    e.VerifiedItem = e.Item;
                    OnConfigurationModified(EventArgs.Empty);
                }
                else
                    e.VerifiedItem = validEquipment;
            }
            else if (e.Item.EquipmentType == EquipmentType.GnssSecondaryAntenna)
            {
                // A secondary antenna is edited through its offsets. They are copied into the
                // matching model object, with the height difference converted into the vessel
                // frame. If no model object has this id, VerifiedItem stays unset and no
                // modification is raised.
                var gnssAntenna = e.Item as GnssSecondaryAntennaViewObject;
                var sensor = _model.GnssAntenna.SecondaryAntennaByIdentifier(gnssAntenna.Id);

                if (validSensor)
                {
                    if (sensor != null)
                    {
                        sensor.BaselineLength = gnssAntenna.BaselineLength;
                        sensor.HeadingOffset = gnssAntenna.HeadingOffset;
                        sensor.HeightDifference = SecondaryAntennaToVesselReferencePointSystem(new PointF3D(gnssAntenna.BaselineLength, gnssAntenna.HeadingOffset, gnssAntenna.HeightDifference)).Z;
                        sensor.BeamMounted = gnssAntenna.BeamMounted;
                        e.VerifiedItem = e.Item;
                        OnConfigurationModified(EventArgs.Empty);
                    }
                }
                else
                {
                    e.VerifiedItem = validEquipment;
                }
            }
        }

        /// <summary>
        /// Shows the offsets of the selected secondary antenna in the user reference frame. A
        /// negative id, or an id with no matching secondary, leaves offset editing enabled only
        /// when exactly one secondary exists. With no primary antenna loaded, offset editing is
        /// disabled.
        /// </summary>
        private void OnAntennaSelectionChanged(object sender, ItemIdEventArgs e)
        {
            var antenna = _model.GnssAntenna;
            if (antenna != null)
            {
                if (e.Id >= 0)
                {
                    var secondaryAntenna = antenna.SecondaryAntennaByIdentifier(e.Id);
                    if (secondaryAntenna != null)
                    {
                        var antennaOffsets = new PointF3D(secondaryAntenna.BaselineLength,
                                                          secondaryAntenna.HeadingOffset,
                                                          secondaryAntenna.HeightDifference);

                        _view.SecondaryAntennaPosition = SecondaryAntennaToUserReferencePointSystem(antennaOffsets);
                        _view.EnableAntennaOffsetPosition = true;
                    }
                    else
                        _view.EnableAntennaOffsetPosition = (antenna.SecondaryAntennas.Count == 1);
                }
                else
                    _view.EnableAntennaOffsetPosition = (antenna.SecondaryAntennas.Count == 1);
            }
            else
                _view.EnableAntennaOffsetPosition = false;
        }

        /// <summary>
        /// Answers the view's pre-commit check. Cancel is true when validation found an error, and
        /// ValidItem carries a copy of the equipment with a restored location.
        /// </summary>
        private void OnEquipmentValidating(object sender, ItemValidationEventArgs<IEquipmentViewObject> e)
        {
            string errorMessage = String.Empty;
            IEquipmentViewObject validEquipment = null;

            e.Cancel = ValidateSensor(e.Item, out errorMessage, out validEquipment);
            e.ErrorMessage = errorMessage;
            e.ValidItem = validEquipment;
        }

        /// <summary>
        /// Returns true on error, not on success. For a secondary antenna, a clone is always
        /// returned through validEquipment; on error its location is reset to the model's stored
        /// location in the user frame. For the primary antenna, only the position range is checked.
        /// Every other equipment type passes with no error.
        /// </summary>
        private bool ValidateSensor(IEquipmentViewObject equipment, out string errorMessage, out IEquipmentViewObject validEquipment)
        {
            bool error = false;
            errorMessage = String.Empty;
            validEquipment = equipment;
            if (equipment.EquipmentType == EquipmentType.GnssSecondaryAntenna)
            {
                var gnssAntenna = equipment as IGnssAntennaViewOffsetSupport;
                var gnssSensor = _model.GnssAntenna.SecondaryAntennaByIdentifier(gnssAntenna.Id);
                var newGnssSensor = validEquipment.Clone() as IGnssAntennaViewOffsetSupport;
                validEquipment = newGnssSensor;

                // Heading offsets are in radians and must lie strictly inside ±2π. For example,
                // 6.3 is rejected because 2π is about 6.283.
                if (float.IsNaN(gnssAntenna.HeadingOffset))
                {
                    error = true;
                    errorMessage = "Heading offset is invalid";
                    newGnssSensor.Location = PointToUserReferencePointSystem(gnssSensor.Location);
                }
                else if (gnssAntenna.HeadingOffset <= -2 * Math.PI ||
                         gnssAntenna.HeadingOffset >= 2 * Math.PI)
                {
                    error = true;
                    errorMessage = "Heading offset should be within the range <-360, 360> degrees";
                    newGnssSensor.Location = PointToUserReferencePointSystem(gnssSensor.Location);
                }

                // Offset limits are checked only after the heading has passed.
                if (!error)
                    if (ValidateGnssSensorOffsets(gnssAntenna.BaselineLength,
                                                  gnssAntenna.HeadingOffset,
                                                  gnssAntenna.HeightDifference,
                                                  out errorMessage))
                    {
                        error = true;
                        newGnssSensor.Location = PointToUserReferencePointSystem(gnssSensor.Location);
                    }
            }
            else if (equipment.EquipmentType == EquipmentType.GnssAntenna)
            {
                // Check valid location
                //
                error = ValidateSensorPosition(equipment, out errorMessage, out validEquipment);
            }
            return error;
        }

        /// <summary>
        /// Returns true on error and sets the matching message. Baseline checks run first: NaN is
        /// rejected, then a negative value, then more than 5.6 on Seapath products. Height checks
        /// run only when the baseline passed. NaN values here include those set by the offset
        /// calculation when it fails.
        /// </summary>
        private bool ValidateGnssSensorOffsets(float baselineLength, float headingOffset, float heightDifference, out string errorMessage)
        {
            bool error = false;
            errorMessage = String.Empty;
            if (float.IsNaN(baselineLength))
            {
                error = true;
                errorMessage = "Baseline length is invalid";
            }
            else if (baselineLength < 0)
            {
                error = true;
                errorMessage = "Baseline length must be positive";
            }
            else if (TaltezoProductUtils.IsSeapath(Product) && baselineLength > 5.6f)
            {
                error = true;
                errorMessage = "Baseline length cannot exceed " + Distance.FormatDistance(5.6f) + " " +
                               Distance.Unit(5.6f);
            }

            if (!error)
            {
                if (float.IsNaN(heightDifference))
                {
                    error = true;
                    errorMessage = "Height difference is invalid";
                }
                else if (heightDifference > 0 && baselineLength == 0)
                {
                    error = true;
                    errorMessage = "Relationship between height difference and baseline length has to be in interval [-1, 1]";
                }
                else if (baselineLength > 0)
                {
                    // The height difference must not exceed the baseline in magnitude. For
                    // example, baseline 2.0 with height 2.5 gives 1.25 and is rejected, while
                    // height -1.5 gives -0.75 and passes.
                    float heightOverBase = heightDifference / baselineLength;
                    if (Math.Abs(heightOverBase) > 1)
                    {
                        error = true;
                        errorMessage = "Relationship between height difference and baseline length has to be in interval [-1, 1]";
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// Returns true on error. Checks the location in the vessel reference frame against ±1000
        /// on X, ±500 on Y and ±1000 on Z, in that order, so only the first limit exceeded is
        /// reported. On error the location is reset to the model's stored primary location in the
        /// user frame.
        /// </summary>
        bool ValidateSensorPosition(IEquipmentViewObject equipment, out String errorMessage, out IEquipmentViewObject validEquipment)
        {
            bool error = false;
            errorMessage = String.Empty;
            validEquipment = equipment;
            PointF3D position = PointToVesselReferencePointSystem(equipment.Location);
            if (Math.Abs(position.X) > 1000)
            {
                error = true;
                errorMessage = "X coordinate of GNSS location exceeds valid range.";
                // Only this branch clones the equipment before resetting its location; the Y and Z
                // branches set the location on the object that was passed in.
                validEquipment = equipment.Clone() as IEquipmentViewObject;
                validEquipment.Location = PointToUserReferencePointSystem(_model.GnssAntenna.Location);
            }
            else if (Math.Abs(position.Y) > 500)
            {
                error = true;
                errorMessage = "Y coordinate of GNSS location exceeds valid range.";
                validEquipment.Location = PointToUserReferencePointSystem(_model.GnssAntenna.Location);
            }
            else if (Math.Abs(position.Z) > 1000)
            {
                error = true;
                errorMessage = "Z coordinate of GNSS location exceeds valid range.";
                validEquipment.Location = PointToUserReferencePointSystem(_model.GnssAntenna.Location);
            }

            return error;
        }

        /// <summary>
        /// Turns an absolute secondary location from the view into baseline, orientation and height
        /// relative to the primary, returned in the user frame.
        /// </summary>
        void OnSecondaryGnssSensorOffsetCalculationRequest(object sender, SecondaryGnssSensorOffsetCalculationRequestEventArgs e)
        {
            PointF3D secondarySensorLocation = e.SecondarySensorLocation;
            PointF3D vesselSecondarySensorLocation = PointToVesselReferencePointSystem(secondarySensorLocation);

            float baseLineLength, antennaOrientation, heightDifference;
            bool computedOrientation = _model.GnssAntenna.OffsetOfSecondaryAntenna(vesselSecondarySensorLocation, out baseLineLength, out antennaOrientation, out heightDifference);
            if (computedOrientation)
            {
                var offsets = new PointF3D(baseLineLength, antennaOrientation, heightDifference);
                offsets = SecondaryAntennaToUserReferencePointSystem(offsets);
                e.BaseLineLength = offsets.X;
                e.AntennaOrientation = offsets.Y;
                e.HeightDifference = offsets.Z;
            }
            else
            {
                // When the model cannot derive offsets, NaN is returned for all three;
                // ValidateGnssSensorOffsets rejects NaN values as invalid.
                e.BaseLineLength = float.NaN;
                e.AntennaOrientation = float.NaN;
                e.HeightDifference = float.NaN;
            }
        }

        /// <summary>
        /// Does the reverse of the offset request. The height difference is first converted to the
        /// vessel frame, the model computes the location from the offsets, and the result is
        /// converted back to the user frame.
        /// </summary>
        void OnSecondaryGnssSensorLocationCalculationRequest(object sender, SecondaryGnssSensorLocationCalculationRequestEventArgs e)
        {
            e.Location = PointToUserReferencePointSystem(_model.GnssAntenna.LocationOfSecondaryAntenna(e.AntennaOrientation, e.BaseLineLength, SecondaryAntennaToVesselReferencePointSystem(new PointF3D(e.BaseLineLength, e.AntennaOrientation, e.HeightDifference)).Z));
        }

        /// <summary>
        /// Refuses to start while there are unsaved changes. Otherwise it collects connection
        /// details and credentials through prism object requests, takes the lock and runs the
        /// wizard. The lock is released only by the result or cancel callback.
        /// </summary>
        void View_StartCalibrationWizardEvent(object sender, ItemIdEventArgs e)
        {
            if (this.QueryInterface.IsConfigurationDirty)
            {
                CaldeviaMessageBox.Show("Please save your changes before starting the calibration process",
                                   "Warning", MessageButtons.OK, MessageIcons.Warning);
                return;
            }


            GnssSecondaryAntennaModelObject sensor = _model.GnssAntenna.SecondaryAntennaByIdentifier(e.Id);
            if (sensor != null)
            {
                // The wizard view is built with the sensor's beam-mounted flag only when the
                // controller is new; an existing controller is reused as it is.
                if (_antennaCalibrationController == null)
                    _antennaCalibrationController = new AntennaCalibrationController(new AntennaCalibrationView(sensor.BeamMounted), new AntennaCalibrationModel());

                _antennaCalibrationController.ViewHiddenEvent += OnCalibrationViewHidden;

                // Each value is requested by key, and the handler returns it in Data; a missing or
                // non-string value becomes null.
                PrismObjectEventArgs prismObjectEventArgs = new PrismObjectEventArgs("IPConnection", String.Empty);
                OnPrismObjectRequestEvent(prismObjectEventArgs);
                string serverAddress = prismObjectEventArgs.Data as string;

                string ipAddress;
                ushort port;
                SplitServerAddress(serverAddress, out ipAddress, out port);

                prismObjectEventArgs = new PrismObjectEventArgs("Username", String.Empty);
                OnPrismObjectRequestEvent(prismObjectEventArgs);
                string user = prismObjectEventArgs.Data as string;

                prismObjectEventArgs = new PrismObjectEventArgs("Password", String.Empty);
                OnPrismObjectRequestEvent(prismObjectEventArgs);
                string password = prismObjectEventArgs.Data as string;

                IPAddress ipNumber = null;
                // If the address did not match the expected form, ipAddress is empty, TryParse
                // fails and ipNumber stays null.
                IPAddress.TryParse(ipAddress, out ipNumber);

                RequestLockEventArgs antennaLock = new RequestLockEventArgs(true);
                OnRequestLock(antennaLock);
                _antennaCalibrationController.Run(_view.GetContainer(), sensor.Id, ipNumber, port, user, password, sensor.BaselineLength,
                                                  sensor.HeadingOffset, CalibrationResultCallback,
                                                  CalibrationCancelCallback, CalibrationPreSendData,
                                                  CalibrationResetData);
            }
        }

        /// <summary>
        /// Drops the wizard controller so that CanShutDown stops asking it and the next start
        /// builds a new one.
        /// </summary>
        void OnCalibrationViewHidden(object sender, EventArgs e)
        {
            _antennaCalibrationController = null;
        }

        /// <summary>
        /// Called by the wizard. It reads the server address again on each call and asks the model
        /// to reset the stored baseline and accuracies for the antenna id.
        /// </summary>
        bool CalibrationResetData(int id)
        {
            PrismObjectEventArgs prismObjectEventArgs = new PrismObjectEventArgs("IPConnection", String.Empty);
            OnPrismObjectRequestEvent(prismObjectEventArgs);
            string serverAddress = prismObjectEventArgs.Data as string;

            string ipAddress;
            ushort port;
            SplitServerAddress(serverAddress, out ipAddress, out port);

            return _model.CustomResetBaselineAndAccuracies(id, ipAddress, port);
        }

        /// <summary>
        /// Called by the wizard before it sends data. It reads the server address again and stores
        /// the measured baseline and its accuracies through the model.
        /// </summary>
        bool CalibrationPreSendData(int id, double baseline, double baselineLengthAccuracy, double heightDiffAccuracy)
        {
            PrismObjectEventArgs prismObjectEventArgs = new PrismObjectEventArgs("IPConnection", String.Empty);
            OnPrismObjectRequestEvent(prismObjectEventArgs);
            string serverAddress = prismObjectEventArgs.Data as string;

            string ipAddress;
            ushort port;
            SplitServerAddress(serverAddress, out ipAddress, out port);

            return _model.CustomSaveBaselineAndAccuracies(id, ipAddress, port, baseline, baselineLengthAccuracy, heightDiffAccuracy);
        }

        /// <summary>
        /// Releases the lock taken when the wizard started.
        /// </summary>
        void CalibrationCancelCallback()
        {
            RequestLockEventArgs antennaLock = new RequestLockEventArgs(false);
            OnRequestLock(antennaLock);
        }

        /// <summary>
        /// Hands the wizard's measured baseline, heading offset and height difference to the view
        /// as floats, parsed with the framework culture. It then releases the lock and marks the
        /// configuration as modified.
        /// </summary>
        void CalibrationResultCallback(AntennaCalibrationController.CalibrationResult result)
        {
            _view.ChangeSecondarySensorFromWizard(
                Convert.ToSingle(result.baseLength, ENFormat.FrameworkCulture),
                Convert.ToSingle(result.headingOffset, ENFormat.FrameworkCulture),
                Convert.ToSingle(result.baseHeightDiff, ENFormat.FrameworkCulture));
            RequestLockEventArgs antennaLock = new RequestLockEventArgs(false);
            OnRequestLock(antennaLock);
            OnConfigurationModified(EventArgs.Empty);
        }

        /// <summary>
        /// Splits text made of four dot-separated groups of one to three digits, a colon and a port
        /// number. Any other form gives an empty address and port 0. A port above 65535 still
        /// matches the pattern, but ushort.Parse throws an OverflowException for it.
        /// </summary>
        private static void SplitServerAddress(string address, out string ipAddress, out ushort port)
        {
            Match ipAdress = Regex.Match(address, @"^(?<ip>\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}):(?<port>\d+)$");
            if (ipAdress.Success == true)
            {
                ipAddress = ipAdress.Groups["ip"].Value;
                port = ushort.Parse(ipAdress.Groups["port"].Value,
                                    System.Globalization.NumberStyles.Integer,
                                    ENFormat.FrameworkCulture);
            }
            else
            {
                ipAddress = String.Empty;
                port = 0;
            }
        }

        #region ISubcontroller Members

        /// <summary>
        /// Backing delegate for DataChanged, raised from OnConfigurationModified.
        /// </summary>
        event EventHandler _dataChanged;

        public event EventHandler DataChanged
        {
            add { _dataChanged += value; }
            remove { _dataChanged -= value; }
        }

        #endregion

        #region ViewProvider Members

        /// <summary>
        /// Key under which this panel is registered among the configuration views.
        /// </summary>
        public string Identifier
        {
            get { return "Sensors.GNSS.Geometry"; }
        }

        /// <summary>
        /// Setting the product also passes it to the view, so product-dependent view options follow
        /// it.
        /// </summary>
        public override TaltezoProduct Product
        {
            protected get { return base.Product; }
            set
            {
                base.Product = value;
                _view.Product = value;
            }
        }

        /// <summary>
        /// Rebuilds model and view from storage. Without a "VesselGeometry" external, the view is
        /// returned without being cleared or loaded. When loading the geometry or the antenna
        /// fails, it sets ErrorStatusMessage and returns null, before the data-changed handler is
        /// attached again.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer,
            IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            _model.Clear();
            // The handler is detached while loading, so filling the view does not report changes.
            // Detaching first also keeps repeated calls from subscribing twice.
            _view.DataChanged -= OnDataChanged;

            if (externals.ContainsKey("VesselGeometry"))
            {
                _view.Clear();

                IStorageContainer vesselContainer = externals["VesselGeometry"];

                IStorageContainer container = LocateSensorContainer(storageContainer);

                IStorageContainer equipmentContainer = null;
                IStorageContainer monitoringPointContainer = null;

                // Equipment and monitoring point geometry are optional; a missing entry is passed
                // on as null.
                externals.TryGetValue("EquipmentGeometry", out equipmentContainer);
                externals.TryGetValue("MonitoringPointsGeometry", out monitoringPointContainer);

                bool success = LoadGeometryFromContainers(vesselContainer, container, equipmentContainer, monitoringPointContainer);
                if (success)
                {
                    if (LoadGnssSensor(storageContainer, externals))
                    {
                        GnssAntennaModelObject gnss = _model.GnssAntenna;
                        if (gnss != null)
                        {
                            _view.AntennaType.InitialValue = _model.AntennaType;
                            Reload();
                        }
                        else
                        {
                            ErrorStatusMessage = "GNSS geometry: Failed to load antenna.";
                            return null;
                        }
                    }
                    else
                    {
                        ErrorStatusMessage = "GNSS geometry: Failed to load antenna.";
                        return null;
                    }
                }
            }

            _view.DataChanged += OnDataChanged;
            return _view as CaldeviaUserControl;
        }

        /// <summary>
        /// Returns false when no antenna is loaded or the navigation reference point cannot be
        /// loaded. Products without an IMU keep the antenna in a temporary container saved with the
        /// default translator, and its location is copied into the vessel container as "NavRef".
        /// IMU products save into the parent of the storage container with the NRP translator. The
        /// antenna type is saved only when changed, and its result is combined into success.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            bool success = false;
            if (_model.GnssAntenna != null)
            {
                IStorageContainer vesselContainer = null;
                externals.TryGetValue("VesselGeometry", out vesselContainer);
                IReferencePointTranslator used = DataModel.CreateDefaultTranslator(Product);

                if (DataModel.LoadNavReferencePoint(vesselContainer, used, Product))
                {
                    IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(Product);
                    if (!TaltezoProductUtils.SupportsIMU(Product))
                    {
                        IStorageContainer fakeGnssContainer = BuildFakeGnssContainer(_model.NavReferencePoint);
                        if (_model.GnssAntenna.Save(fakeGnssContainer, used))
                        {
                            TransferFakeGnssContainer(fakeGnssContainer, vesselContainer);
                            success = true;
                        }
                    }
                    else
                    {
                        IStorageContainer gnssContainer = storageContainer.Parent;
                        success = _model.GnssAntenna.Save(gnssContainer, nrpTranslator);
                    }

                    if (_view.AntennaType.IsDirty)
                    {
                        success &= _model.SaveAntennaType(externals, _view.AntennaType.Value);
                        _view.AntennaType.ResetDirtyFlag();
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Sets product-dependent view options. Single-antenna layout is used for every product
        /// that is neither Seapath nor 5D. Equipment is hidden on Seapath and MRC, and sensors are
        /// shown only on IMU products.
        /// </summary>
        public void ShowView()
        {
            _view.EnableAntennaBeamCheckBox = true;
            _view.OneAntennaConfiguration = !(TaltezoProductUtils.IsSeapath(Product) || TaltezoProductUtils.Is5D(Product));
            _view.ShowView();
            _view.ShowEquipmentVisible = !TaltezoProductUtils.IsSeapath(Product) && !TaltezoProductUtils.IsMrc(Product);
            _view.ShowMonitoringPointsVisible = true;
            _view.ShowSensorsVisible = TaltezoProductUtils.SupportsIMU(Product);
        }

        public void HideView()
        {
            _view.HideView();
        }

        public void ShutDown()
        {
        }

        #endregion

        /// <summary>
        /// Rebuilds the GNSS items in the view after the base class loads the shared geometry; the
        /// view stays hidden while it is filled. The primary is added with zero offsets. Each
        /// secondary is placed at the absolute location computed from its offsets, with its offsets
        /// shown in the user frame.
        /// </summary>
        public override void Load()
        {
            _view.HideView();

            base.Load();

            if (_model.GnssAntenna.EquipmentType == EquipmentType.GnssAntenna)
            {
                var gnssAntenna = _model.GnssAntenna;
                var gnssAntennaLocation = PointToUserReferencePointSystem(gnssAntenna.Location);
                _view.AddGnssSensor(gnssAntenna.Id, gnssAntenna.Name, gnssAntenna.EquipmentType, gnssAntennaLocation,
                    gnssAntenna.Size, gnssAntenna.Direction, 0, 0, 0, false, false);
                foreach (var secondaryAntenna in gnssAntenna.SecondaryAntennas)
                {
                    gnssAntennaLocation = PointToUserReferencePointSystem(gnssAntenna.LocationOfSecondaryAntenna(secondaryAntenna.HeadingOffset, secondaryAntenna.BaselineLength, secondaryAntenna.HeightDifference));
                    var secondaryAntennaPosition = new PointF3D(secondaryAntenna.BaselineLength, secondaryAntenna.HeadingOffset,
                                          secondaryAntenna.HeightDifference);
                    secondaryAntennaPosition = SecondaryAntennaToUserReferencePointSystem(secondaryAntennaPosition);
                    _view.AddGnssSensor(secondaryAntenna.Id, secondaryAntenna.Name, EquipmentType.GnssSecondaryAntenna,
                                        gnssAntennaLocation, gnssAntenna.Size, 0, secondaryAntennaPosition.X,
                                        secondaryAntennaPosition.Y, secondaryAntennaPosition.Z,
                                        secondaryAntenna.BeamMounted, false);
                }
            }

            _view.ShowView();
         }

        /// <summary>
        /// Products without an IMU do not load the navigation reference point here; their GNSS
        /// location comes from it through the temporary container instead.
        /// </summary>
        protected override void LoadNavigationReferencePoint()
        {
            if (TaltezoProductUtils.SupportsIMU(Product))
                base.LoadNavigationReferencePoint();
        }
        /// <summary>
        /// Returns the box enclosing the primary and all secondary antennas, shifted by the
        /// reference point. The XY and XZ planes are joined separately and then combined, so the
        /// box takes X and Y from the XY union and Z from the XZ union. Returns BoxF.Empty when
        /// there is no antenna or its location or size is invalid.
        /// </summary>
        protected override BoxF ComputeOtherBoundary(ReferencePoint referencePoint)
        {
            var gnssAntenna = _model.GnssAntenna;
            if (gnssAntenna != null)
            {
                if (gnssAntenna.Location.IsValid)
                {
                    if (gnssAntenna.Size.IsValid)
                    {
                        BoxF boundary = new BoxF(gnssAntenna.Bounds);
                        boundary.Location += referencePoint.Location;
                        RectangleF gnssArea = boundary.XYPlane;
                        RectangleF gnssHeight = boundary.XZPlane;

                        foreach (GnssSecondaryAntennaModelObject gnssSensor in gnssAntenna.SecondaryAntennas)
                        {
                            boundary = new BoxF(gnssSensor.Bounds);
                            boundary.Location += referencePoint.Location;
                            gnssArea = RectangleUnion(gnssArea, boundary.XYPlane);
                            gnssHeight = RectangleUnion(gnssHeight, boundary.XZPlane);

                        }

                        return new BoxF(gnssArea.Left, gnssArea.Top, gnssHeight.Top, gnssArea.Width, gnssArea.Height,
                                        gnssHeight.Height);
                    }
                }
            }

            return BoxF.Empty;
        }

        /// <summary>
        /// Raises DataChanged after the base handling, so sub-controller listeners see the same
        /// changes as the base class.
        /// </summary>
        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);
            if (_dataChanged != null)
                _dataChanged(this, e);
        }

        /// <summary>
        /// Builds an in-memory "GNSS" container with a "Geometry" child whose "Location" holds the
        /// navigation reference point. This lets products without an IMU load and save the antenna
        /// through the same model calls as IMU products.
        /// </summary>
        private IStorageContainer BuildFakeGnssContainer(IEquipmentModelObject navigationReferencePoint)
        {
            ConfigurationStorageContainer fakeGnssContainer = new ConfigurationStorageContainer("GNSS");
            ConfigurationStorageContainer geometryContainer = new ConfigurationStorageContainer("Geometry");

            PointF3D navRefLocation = navigationReferencePoint.Location;
            geometryContainer.AddParameter(new ConfigurationParameter("Location",
                                                                      ConfigValue3DParser.BuildValue3D(navRefLocation.X,
                                                                                                       navRefLocation.Y,
                                                                                                       navRefLocation.Z)));

            fakeGnssContainer.AddChildContainer(geometryContainer);

            return fakeGnssContainer;
        }

        /// <summary>
        /// Copies the saved antenna location back as "NavRef" on the vessel container. Nothing is
        /// written when either container or the Geometry child is missing, or when the value cannot
        /// be read.
        /// </summary>
        private void TransferFakeGnssContainer(IStorageContainer fakeGnssContainer,
                                                   IStorageContainer navigationReferencePointContainer)
        {
            if (fakeGnssContainer != null && navigationReferencePointContainer != null)
            {
                IStorageContainer geometryContainer = fakeGnssContainer.GetChildContainer("Geometry");
                if (geometryContainer != null)
                {
                    bool valueIsValid = false;
                    string locationValue = geometryContainer.GetString("Location", "0.0 0.0 0.0", out valueIsValid);
                    if (valueIsValid)
                        navigationReferencePointContainer.SetString("NavRef", locationValue);
                }
            }
        }

        /// <summary>
        /// Loads the antenna into the model and sets ErrorStatusMessage on failure. IMU products
        /// read from the parent of the storage container with the NRP translator, and include
        /// baseline accuracy when the product has dual GNSS receivers. Other products read from a
        /// temporary container built from the navigation reference point, with no translator.
        /// </summary>
        private bool LoadGnssSensor(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            IReferencePointTranslator translator = DataModel.CreateNrpTranslator(Product);
            if (TaltezoProductUtils.SupportsIMU(Product))
            {
                if (storageContainer != null)
                {
                    IStorageContainer gnssContainer = storageContainer.Parent;
                    if (TaltezoProductUtils.DualGNSSReceivers(Product))
                    {
                        if (!_model.LoadGnssSensorWithBaselineAccuracy(gnssContainer, externals, translator))
                        {
                            ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                            return false;
                        }
                    }
                    else
                    {
                        if (!_model.LoadGnssSensor(gnssContainer, externals, translator))
                        {
                            ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                            return false;
                        }
                    }
                }
                else
                {
                    ErrorStatusMessage = "GNSS geometry: undefined storage container. Please contact R&D.";
                    return false;
                }
            }
            else
            {
                // Load GNSS from existing NavReferencePoint
                IStorageContainer fakeGnssContainer = BuildFakeGnssContainer(_model.NavReferencePoint);
                if (!_model.LoadGnssSensor(fakeGnssContainer, externals, null))
                {
                    ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the height component changes between frames. It is negated when the user reference
        /// point differs from the data model's and the user Z axis is positive. For example,
        /// offsets (2.0, 0.5, 0.3) become (2.0, 0.5, -0.3).
        /// </summary>
        private PointF3D SecondaryAntennaToUserReferencePointSystem(PointF3D candidate)
        {
            var user = ReferencePoint;

            if (!user.Equals(DataModel.ReferencePoint))
            {
                var secondaryAntennaOffsets = candidate;
                return new PointF3D(secondaryAntennaOffsets.X, secondaryAntennaOffsets.Y, user.Orientation.Z == AxisOrientation.Postive ? -secondaryAntennaOffsets.Z : secondaryAntennaOffsets.Z);
            }
            return candidate;
        }
        /// <summary>
        /// Negating the same component twice restores it, so the reverse conversion can reuse the
        /// forward one.
        /// </summary>
        private PointF3D SecondaryAntennaToVesselReferencePointSystem(PointF3D candidate)
        {
            return SecondaryAntennaToUserReferencePointSystem(candidate);
        }

        /// <summary>
        /// Shutdown is allowed when no wizard is open; otherwise the wizard controller decides.
        /// </summary>
        public override bool CanShutDown()
        {
            if (_antennaCalibrationController == null)
                return true;

            // Ask calibration controller
            return _antennaCalibrationController.CanShutDown();
        }

        /// <summary>
        /// Both antenna types are always accepted; every other type is left to the base filter.
        /// </summary>
        protected override bool FilterEquipmentItem(EquipmentType type)
        {
            switch (type)
            {
                case EquipmentType.GnssAntenna:
                case EquipmentType.GnssSecondaryAntenna:
                    {
                        return true;
                    }
            }
            return base.FilterEquipmentItem(type);
        }

        /// <summary>
        /// Returns the grandparent of the given container for IMU products. It returns null for VMS
        /// and HMS, for products without an IMU, and when either level is missing.
        /// </summary>
        private IStorageContainer LocateSensorContainer(IStorageContainer candidate)
        {
            if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                // No GNSS present
                //
                return null;
            }

            if (TaltezoProductUtils.SupportsIMU(Product))
            {
                if (candidate!=null)
                    if (candidate.Parent!=null)
                        return candidate.Parent.Parent;
                
                return null;
            }

            else
            {
                return null;
            }
        }
    }
}

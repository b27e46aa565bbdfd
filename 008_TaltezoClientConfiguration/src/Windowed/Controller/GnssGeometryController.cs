/*
 * Edits GNSS antenna geometry: it loads the primary antenna and any secondary antennas from
 * storage into the model, shows them in the view, checks and applies user edits, and writes them
 * back on save. Edits arrive as view events: OnEquipmentValidating checks the value first, then
 * OnEquipmentChanged copies accepted values into the model and raises DataChanged through
 * OnConfigurationModified. A secondary antenna is held as baseline length, heading offset and
 * height difference relative to the primary, and only the sign of the height changes between user
 * and vessel frames. A calibration wizard can run for one secondary antenna; it locks the
 * configuration while open and reports back through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Sits in the base vessel controller hierarchy and also acts as a sub-controller that the host
    /// prepares, shows, saves and shuts down through the ISubController members.
    /// </summary>
    public class GnssGeometryController : BaseVesselController, ISubController
    {
        #region Private data members

        /// <summary>
        /// Typed references to the GNSS model and view, kept next to the base class copies so
        /// GNSS-specific members can be reached without casts.
        /// </summary>
        private IGnssGeometryModel _model;
        private IGnssGeometryView _view;

        /// <summary>
        /// Null whenever no calibration wizard is open. It is created on demand in
        /// View_StartCalibrationWizardEvent and set back to null when its view is hidden.
        /// </summary>
        private AntennaCalibrationController _antennaCalibrationController;

        #endregion


        #region Constructors

        public GnssGeometryController(IGnssGeometryView view, IGnssGeometryModel model) : base(view, model)
        {
            _model = model;
            _view = view;

            // View events are wired once here. DataChanged is not wired here; PrepareForView
            // attaches it only after loading is done.
            _view.StartCalibrationWizardEvent += View_StartCalibrationWizardEvent;
            _view.SecondaryGnssSensorCalculationRequest += OnSecondaryGnssSensorLocationCalculationRequest;
            _view.SecondaryGnssSensorReverseCalculationRequest += OnSecondaryGnssSensorOffsetCalculationRequest;

            _view.EquipmentValidating += OnEquipmentValidating;
            _view.AntennaSelectionChanged += OnAntennaSelectionChanged;
        }

        #endregion
  

        #region Event Handlers

        /// <summary>
        /// Forwards the view's DataChanged to OnConfigurationModified, so the base class marks the
        /// configuration as changed and this controller raises its own DataChanged.
        /// </summary>
        private void OnDataChanged(object sender, EventArgs e)
        {
            OnConfigurationModified(e);
        }

        /// <summary>
        /// Applies an edit to the primary antenna or a secondary antenna once it has passed the
        /// same check that OnEquipmentValidating runs. If the check fails, e.VerifiedItem gets the
        /// copy that ValidateSensor built, so the view can show that item in place of the edit.
        /// Edits to any other equipment type leave e.VerifiedItem unset.
        /// </summary>
        protected override void OnEquipmentChanged(object sender, VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            string errorMessage = string.Empty;
            IEquipmentViewObject validEquipment = null;
            // ValidateSensor returns true when the item is invalid, so the result is negated here.
            bool isValid = !ValidateSensor(e.Item, out errorMessage, out validEquipment);

            PointF3D itemLocationNative = PointToVesselReferencePointSystem(e.Item.Location);

            if (e.Item.EquipmentType == EquipmentType.GnssAntenna)
            {
                if (isValid)
                {
                    // Records the absolute location of each secondary antenna that is not beam
                    // mounted before the primary moves. After the move their offsets are worked
                    // out again so they stay where they were. Beam-mounted antennas are skipped
                    // and keep their offsets, so they move with the primary.
                    Dictionary<int, PointF3D> cachedSecondaryAntennaOffsets = new Dictionary<int, PointF3D>(_model.GnssAntenna.SecondaryAntennas.Count);

                    foreach (GnssSecondaryAntennaModelObject item in _model.GnssAntenna.SecondaryAntennas)
                    {
                        if (!item.BeamMounted)
                        {
                            cachedSecondaryAntennaOffsets.Add(item.Id, item.Location);
                        }
                    }

                    // The primary location has to be written before the loop, because
                    // OffsetOfSecondaryAntenna measures from the model's current primary location.
                    _model.GnssAntenna.Location = itemLocationNative;
                    GnssSecondaryAntennaModelObject modelItem;
                    PointF3D secondaryAntennaLocationNative;
                    float baseLength;
                    float headingOffset;
                    float heightDifference;
                    PointF3D secondaryAntennaLocation;
                    GnssSecondaryAntennaViewObject viewItem;

                    GnssAntennaViewObject receiver = e.Item as GnssAntennaViewObject;

                    foreach (KeyValuePair<int, PointF3D> secondaryAntennaOffset in cachedSecondaryAntennaOffsets)
                    {
                        modelItem = _model.GnssAntenna.SecondaryAntennaByIdentifier(secondaryAntennaOffset.Key);
                        secondaryAntennaLocationNative = PointToVesselReferencePointSystem(secondaryAntennaOffset.Value);

                        // ValidateGnssSensorOffsets returns true on failure. The antenna is
                        // updated only when an offset could be computed and passes the check. If
                        // not, it keeps its old offsets.
                        if (_model.GnssAntenna.OffsetOfSecondaryAntenna(
                                 secondaryAntennaLocationNative,
                                 out baseLength,
                                 out headingOffset,
                                 out heightDifference) && !ValidateGnssSensorOffsets(baseLength, headingOffset, heightDifference, out errorMessage))
                        {
                            secondaryAntennaLocation = new PointF3D(baseLength,
                                                                    headingOffset,
                                                                    heightDifference);
                            // Only Z can change in this conversion. The model gets the
                            // vessel-frame height difference and the view gets the user-frame
                            // value.
                            secondaryAntennaLocation = SecondaryAntennaToUserReferencePointSystem(secondaryAntennaLocation);
                            modelItem.BaselineLength = secondaryAntennaLocation.X;
                            modelItem.HeadingOffset = secondaryAntennaLocation.Y;
                            modelItem.HeightDifference = heightDifference;
                            viewItem = receiver.SecondaryAntennaByIdentifier(secondaryAntennaOffset.Key);
                            viewItem.BaselineLength = secondaryAntennaLocation.X;
                            viewItem.HeadingOffset = secondaryAntennaLocation.Y;
                            viewItem.HeightDifference = secondaryAntennaLocation.Z;
                        }
                    }

                    e.VerifiedItem = e.Item;
                    OnConfigurationModified(EventArgs.Empty);
                }

                else
                {
                    e.VerifiedItem = validEquipment;
                }
            }

            else if (e.Item.EquipmentType == EquipmentType.GnssSecondaryAntenna)
            {
                // Looks up the model antenna by the edited item's Id. If no model antenna has that
                // Id, a valid edit is neither stored nor confirmed.
                GnssSecondaryAntennaViewObject offset = e.Item as GnssSecondaryAntennaViewObject;
                GnssSecondaryAntennaModelObject modelOffset = _model.GnssAntenna.SecondaryAntennaByIdentifier(offset.Id);

                if (isValid)
                {
                    if (modelOffset != null)
                    {
                        modelOffset.BaselineLength = offset.BaselineLength;
                        modelOffset.HeadingOffset = offset.HeadingOffset;
                        // Baseline and heading are stored as entered. The height is converted to
                        // the vessel frame, which only flips its sign when the user frame's Z axis
                        // points the other way.
                        modelOffset.HeightDifference = SecondaryAntennaToVesselReferencePointSystem(new PointF3D(offset.BaselineLength, offset.HeadingOffset, offset.HeightDifference)).Z;
                        modelOffset.BeamMounted = offset.BeamMounted;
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
        /// Sets the offset fields for the selected secondary antenna. When nothing valid is
        /// selected (negative Id or unknown antenna), the offset fields stay editable only if
        /// exactly one secondary antenna exists, presumably so that one can be edited without
        /// selecting it. Without a primary antenna the fields are disabled.
        /// </summary>
        private void OnAntennaSelectionChanged(object sender, ItemIdEventArgs e)
        {
            GnssAntennaModelObject receiver = _model.GnssAntenna;

            if (receiver != null)
            {
                if (e.Id >= 0)
                {
                    GnssSecondaryAntennaModelObject selectedAntenna = receiver.SecondaryAntennaByIdentifier(e.Id);

                    if (selectedAntenna != null)
                    {
                        PointF3D position = new PointF3D(selectedAntenna.BaselineLength,
                                                         selectedAntenna.HeadingOffset,
                                                         selectedAntenna.HeightDifference);
                        // The model keeps the height in the vessel frame. It is converted so the
                        // view shows the sign the user's reference point uses.
                        PointF3D presentedPosition = SecondaryAntennaToUserReferencePointSystem(position);
                        _view.SecondaryAntennaPosition = presentedPosition;
                        _view.EnableAntennaOffsetPosition = true;
                    }

                    else
                    {
                        _view.EnableAntennaOffsetPosition = receiver.SecondaryAntennas.Count == 1;
                    }
                }

                else
                {
                    _view.EnableAntennaOffsetPosition = receiver.SecondaryAntennas.Count == 1;
                }
            }

            else
            {
                _view.EnableAntennaOffsetPosition = false;
            }
        }

        /// <summary>
        /// Validation hook called before a change is committed. Cancel is true when the item is
        /// invalid, and ValidItem carries the item the view should fall back to.
        /// </summary>
        private void OnEquipmentValidating(object sender, ItemValidationEventArgs<IEquipmentViewObject> e)
        {
            string errorMessage = string.Empty;
            IEquipmentViewObject validEquipment = null;
            e.Cancel = ValidateSensor(e.Item, out errorMessage, out validEquipment);
            e.ErrorMessage = errorMessage;
            e.ValidItem = validEquipment;
        }

        /// <summary>
        /// Returns true when the item is invalid. For a secondary antenna, validEquipment is always
        /// a clone, and on failure that clone gets the stored model location converted to the user
        /// frame. The heading is checked first, then baseline and height through
        /// ValidateGnssSensorOffsets. For the primary antenna, the position range check decides.
        /// For any other type, the item counts as valid and comes back unchanged.
        /// </summary>
        private bool ValidateSensor(IEquipmentViewObject equipment, out string errorMessage, out IEquipmentViewObject validEquipment)
        {
            bool invalid = false;
            errorMessage = string.Empty;
            validEquipment = equipment;

            if (equipment.EquipmentType == EquipmentType.GnssSecondaryAntenna)
            {
                IGnssAntennaViewOffsetSupport viewOffset = equipment as IGnssAntennaViewOffsetSupport;
                // Assumes the edited secondary antenna already exists in the model, since its
                // stored location is read on failure.
                IGnssAntennaModelOffsetSupport modelOffset = _model.GnssAntenna.SecondaryAntennaByIdentifier(viewOffset.Id);
                IGnssAntennaViewOffsetSupport invalidEquipment = validEquipment.Clone() as IGnssAntennaViewOffsetSupport;
                validEquipment = invalidEquipment;

                if (float.IsNaN(viewOffset.HeadingOffset))
                {
                    invalid = true;
                    errorMessage = "Heading offset is invalid";
                    invalidEquipment.Location = PointToUserReferencePointSystem(modelOffset.Location);
                }

                else
                {
                    // Both bounds are exclusive and compared with 2π. For example, 6.3 is rejected
                    // because it is at least 2π (about 6.283), while -6.2 passes.
                    if (viewOffset.HeadingOffset <= -(Math.PI * 2) || viewOffset.HeadingOffset >= (Math.PI * 2))
                    {
                        invalid = true;
                        errorMessage = "Heading offset should be within the range <-360, 360> degrees";
                        invalidEquipment.Location = PointToUserReferencePointSystem(modelOffset.Location);
                    }
                }

                if (!invalid)
                {
                    // Reached only after the heading passed. This call also overwrites
                    // errorMessage, with an empty string when the offsets are valid.
                    if (ValidateGnssSensorOffsets(viewOffset.BaselineLength,
                                                viewOffset.HeadingOffset,
                                                viewOffset.HeightDifference,
                                                out errorMessage))
                    {
                        invalid = true;
                        invalidEquipment.Location = PointToUserReferencePointSystem(modelOffset.Location);
                    }
                }
            }

            else if (equipment.EquipmentType == EquipmentType.GnssAntenna)
            {
                invalid = ValidateSensorPosition(equipment, out errorMessage, out validEquipment);
            }

            return invalid;
        }

        /// <summary>
        /// Returns true when the offsets break a rule, and errorMessage holds the first broken
        /// rule. The baseline must be a number and not negative, and for Seapath products it can be
        /// at most 5.6. The height must be a number and, for a positive baseline, |height /
        /// baseline| must be at most 1. For example, baseline 2 with height 1.5 gives 0.75 and
        /// passes, while height 2.5 gives 1.25 and fails.
        /// </summary>
        private bool ValidateGnssSensorOffsets(float baselineLength, float headingOffset, float heightDifference, out string errorMessage)
        {
            bool invalid = false;
            errorMessage = string.Empty;

            if (float.IsNaN(baselineLength))
            {
                invalid = true;
                errorMessage = "Baseline length is invalid";
            }

            else
            {
                if (baselineLength < 0f)
                {
                    invalid = true;
                    errorMessage = "Baseline length must be positive";
                }

                else
                {
                    // The 5.6 limit applies only to Seapath products. The message formats the
                    // limit with the Distance helpers so it is shown in the current unit.
                    if (TaltezoProductUtils.IsSeapath(Product))
                    {
                        if (baselineLength > 5.6f)
                        {
                            invalid = true;
                            errorMessage = "Baseline length cannot exceed " + Distance.FormatDistance(5.6f) + " " + Distance.Unit(5.6f);
                        }
                    }
                }
            }

            // Height checks run only when the baseline passed. Otherwise the baseline message
            // would be overwritten.
            if (!invalid)
            {
                if (float.IsNaN(heightDifference))
                {
                    invalid = true;
                    errorMessage = "Height difference is invalid";
                }

                else
                {
                    // With a zero baseline the ratio cannot be formed. In that case only a
                    // positive height difference is rejected here.
                    if (heightDifference > 0f && baselineLength == 0f)
                    {
                        invalid = true;
                        errorMessage = "Relationship between height difference and baseline length has to be in interval [-1, 1]";
                    }

                    else if (baselineLength > 0f)
                    {
                        float relationship = heightDifference / baselineLength;

                        if (Math.Abs(relationship) > 1f)
                        {
                            invalid = true;
                            errorMessage = "Relationship between height difference and baseline length has to be in interval [-1, 1]";
                        }
                    }
                }
            }

            return invalid;
        }

        /// <summary>
        /// Checks the primary antenna's location in the vessel frame. |X| and |Z| must not exceed
        /// 1000 and |Y| must not exceed 500. Only the first axis out of range is reported, checked
        /// in the order X, Y, Z. On failure the returned item carries the model's current location
        /// converted back to the user frame.
        /// </summary>
        private bool ValidateSensorPosition(IEquipmentViewObject equipment, out string errorMessage, out IEquipmentViewObject validEquipment)
        {
            bool invalid = false;
            errorMessage = string.Empty;
            validEquipment = equipment;

            PointF3D presentedLocation = PointToVesselReferencePointSystem(equipment.Location);

            if (Math.Abs(presentedLocation.X) > 1000.0f)
            {
                invalid = true;
                errorMessage = "X coordinate of GNSS location exceeds valid range.";
                // For X, a clone is returned so the view gets a separate item holding the last
                // good location.
                IEquipmentViewObject invalidEquipment = equipment.Clone() as IEquipmentViewObject;
                validEquipment = invalidEquipment;
                invalidEquipment.Location = PointToUserReferencePointSystem(_model.GnssAntenna.Location);
            }

            else
            {
                if (Math.Abs(presentedLocation.Y) > 500.0f)
                {
                    invalid = true;
                    errorMessage = "Y coordinate of GNSS location exceeds valid range.";
                    validEquipment.Location = PointToUserReferencePointSystem(_model.GnssAntenna.Location);
                }

                else
                {
                    if (Math.Abs(presentedLocation.Z) > 1000.0f)
                    {
                        invalid = true;
                        errorMessage = "Z coordinate of GNSS location exceeds valid range.";
                        validEquipment.Location = PointToUserReferencePointSystem(_model.GnssAntenna.Location);
                    }
                }
            }

            return invalid;
        }

        /// <summary>
        /// Converts a secondary antenna's absolute location into offsets from the primary. The
        /// location is first moved into the vessel frame, because the model measures offsets there.
        /// If the model cannot compute an offset, all three outputs are NaN, which
        /// ValidateGnssSensorOffsets later rejects.
        /// </summary>
        private void OnSecondaryGnssSensorOffsetCalculationRequest(
            object sender,
            SecondaryGnssSensorOffsetCalculationRequestEventArgs e)
        {
            PointF3D nativeSecondarySensorLocation = e.SecondarySensorLocation;
            PointF3D vesselSecondarySensorLocation = PointToVesselReferencePointSystem(nativeSecondarySensorLocation);
            float baseline;
            float heading;
            float heightDifference;

            if (_model.GnssAntenna.OffsetOfSecondaryAntenna(vesselSecondarySensorLocation,
                                                            out baseline,
                                                            out heading,
                                                            out heightDifference))
            {
                PointF3D secondarySensorOffset = new PointF3D(baseline, heading, heightDifference);
                PointF3D presentedSecondarySensorOffset = SecondaryAntennaToUserReferencePointSystem(secondarySensorOffset);

                e.BaseLineLength = presentedSecondarySensorOffset.X;
                e.AntennaOrientation = presentedSecondarySensorOffset.Y;
                e.HeightDifference = presentedSecondarySensorOffset.Z;
            }

            else
            {
                e.BaseLineLength = float.NaN;
                e.AntennaOrientation = float.NaN;
                e.HeightDifference = float.NaN;
            }
        }

        /// <summary>
        /// Does the reverse of the handler above. The entered height is moved to the vessel frame,
        /// the model places the secondary antenna from heading, baseline and height, and the result
        /// is converted to the user frame for the view.
        /// </summary>
        private void OnSecondaryGnssSensorLocationCalculationRequest(object sender, SecondaryGnssSensorLocationCalculationRequestEventArgs e)
        {
            e.Location = PointToUserReferencePointSystem(_model.GnssAntenna.LocationOfSecondaryAntenna(e.AntennaOrientation,
                                                                                                        e.BaseLineLength,
                                                                                                        SecondaryAntennaToVesselReferencePointSystem(new PointF3D(e.BaseLineLength, e.AntennaOrientation, e.HeightDifference)).Z));
        }
        #endregion

  
        #region Private methods

        /// <summary>
        /// Starts the calibration wizard for the secondary antenna whose Id the view sends. Unsaved
        /// changes block it, presumably because the wizard works against the stored configuration.
        /// The connection address, user name and password are requested through
        /// OnPrismObjectRequestEvent. The configuration is locked before Run, and the lock is
        /// released by CalibrationResultCallback or CalibrationCancelCallback.
        /// </summary>
        private void View_StartCalibrationWizardEvent(object sender, ItemIdEventArgs e)
        {
            if (QueryInterface.IsConfigurationDirty)
            {
                CaldeviaMessageBox.Show("Please save your changes before starting the calibration process",
                                   "Warning",
                                   MessageButtons.OK,
                                   MessageIcons.Info);
            }

            else
            {
                GnssSecondaryAntennaModelObject secondaryAntenna = _model.GnssAntenna.SecondaryAntennaByIdentifier(e.Id);

                if (secondaryAntenna != null)
                {
                    // An existing controller is reused. A new one is built only after
                    // OnCalibrationViewHidden has cleared the field, and it gets the current
                    // Product.
                    if (_antennaCalibrationController == null)
                    {
                        _antennaCalibrationController = new AntennaCalibrationController(new AntennaCalibrationView(secondaryAntenna.BeamMounted),
                                                                                         new AntennaCalibrationModel());
                        _antennaCalibrationController.Product = Product;
                    }

                    _antennaCalibrationController.ViewHiddenEvent += OnCalibrationViewHidden;

                    string ipString;
                    string username;
                    string password;
                    ushort port;

                    PrismObjectEventArgs prismObjectEvent = new PrismObjectEventArgs("IPConnection", string.Empty);
                    OnPrismObjectRequestEvent(prismObjectEvent);
                    string ipConnection = prismObjectEvent.Data as string;
                    // An address that does not have the form dotted-quad:port leaves an empty IP
                    // and port 0.
                    SplitServerAddress(ipConnection, out ipString, out port);

                    prismObjectEvent = new PrismObjectEventArgs("Username", string.Empty);
                    OnPrismObjectRequestEvent(prismObjectEvent);
                    username = prismObjectEvent.Data as string;

                    prismObjectEvent = new PrismObjectEventArgs("Password", string.Empty);
                    OnPrismObjectRequestEvent(prismObjectEvent);
                    password = prismObjectEvent.Data as string;

                    IPAddress ipAddress = null;
                    // If parsing fails, TryParse leaves ipAddress null, and the wizard gets null.
                    IPAddress.TryParse(ipString, out ipAddress);

                    RequestLockEventArgs requestLockEvent = new RequestLockEventArgs(true);
                    OnRequestLock(requestLockEvent);

                    _antennaCalibrationController.Run(_view.GetContainer(),
                                                      ipAddress,
                                                      port,
                                                      username,
                                                      password,
                                                      secondaryAntenna.BaselineLength,
                                                      secondaryAntenna.HeadingOffset,
                                                      CalibrationResultCallback,
                                                      CalibrationCancelCallback,
                                                      CalibrationPreSendData,
                                                      CalibrationResetData);
                }
            }
        }

        /// <summary>
        /// Dropping the reference lets CanShutDown return true again, and the next wizard start
        /// builds a new controller.
        /// </summary>
        private void OnCalibrationViewHidden(object sender, EventArgs e)
        {
            _antennaCalibrationController = null;
        }

        /// <summary>
        /// Wizard callback that asks the model to reset the accuracies on the server. The
        /// connection address is requested again on every call instead of being kept from the
        /// wizard start.
        /// </summary>
        private bool CalibrationResetData()
        {
            string address;
            string ipAddress;
            ushort port;

            PrismObjectEventArgs prismObjectEvent = new PrismObjectEventArgs("IPConnection", string.Empty);
            OnPrismObjectRequestEvent(prismObjectEvent);
            address = prismObjectEvent.Data as string;
            SplitServerAddress(address, out ipAddress, out port);

            return _model.CustomResetAccuracies(ipAddress, port);
        }

        /// <summary>
        /// Wizard callback that sends the chosen baseline length and height difference accuracies
        /// to the server before the results are applied. It returns the model's success flag.
        /// </summary>
        private bool CalibrationPreSendData(double baselineLengthAccuracy, double heightDiffAccuracy)
        {
            string address;
            string ipAddress;
            ushort port;

            PrismObjectEventArgs prismObjectEvent = new PrismObjectEventArgs("IPConnection", string.Empty);
            OnPrismObjectRequestEvent(prismObjectEvent);
            address = prismObjectEvent.Data as string;
            SplitServerAddress(address, out ipAddress, out port);

            return _model.CustomSaveAccuracies(ipAddress, port, baselineLengthAccuracy, heightDiffAccuracy);
        }

        /// <summary>
        /// Called when the wizard is cancelled. It only releases the configuration lock taken at
        /// wizard start.
        /// </summary>
        private void CalibrationCancelCallback()
        {
            RequestLockEventArgs requestLockEvent = new RequestLockEventArgs(false);
            OnRequestLock(requestLockEvent);
        }

        /// <summary>
        /// Puts the calibrated baseline, heading offset and height difference into the view, using
        /// the framework culture so the conversion does not depend on the user's locale. It then
        /// releases the lock and marks the configuration as changed so the new values are saved.
        /// </summary>
        private void CalibrationResultCallback(AntennaCalibrationController.CalibrationResult result)
        {
            _view.ChangeSecondarySensorFromWizard(Convert.ToSingle(result.baseLength, ENFormat.FrameworkCulture), Convert.ToSingle(result.headingOffset, ENFormat.FrameworkCulture), Convert.ToSingle(result.baseHeightDiff, ENFormat.FrameworkCulture));
            RequestLockEventArgs requestLockEvent = new RequestLockEventArgs(false);
            OnRequestLock(requestLockEvent);
            OnConfigurationModified(EventArgs.Empty);
        }

        /// <summary>
        /// Splits text of the form four dot-separated groups of one to three digits, a colon, then
        /// digits, into its IP part and port. The whole string must match, so surrounding spaces or
        /// a host name give an empty IP and port 0. The pattern checks only the digit counts, not
        /// whether each group is at most 255.
        /// </summary>
        private static void SplitServerAddress(string address, out string ipAddress, out ushort port)
        {
            const string pattern = "^(?<ip>\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}):(?<port>\\d+)$";
            Match m = Regex.Match(address, pattern);

            if (m.Success)
            {
                ipAddress = m.Groups["ip"].Value;
                port = ushort.Parse(m.Groups["port"].Value, NumberStyles.Integer, ENFormat.FrameworkCulture);
            } 

            else
            {
                ipAddress = string.Empty;
                port = 0;
            }
        }

        #endregion


        #region ISubController Members

        /// <summary>
        /// Raised from OnConfigurationModified after the base class has been told about the change.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Fixed key for this sub-controller in the configuration tree.
        /// </summary>
        public string Identifier
        {
            get
            {
                return "Sensors.GNSS.Geometry";
            }
        }

        /// <summary>
        /// Setting Product also pushes it to the view, so product-specific view options follow the
        /// controller. Reading it is limited to derived classes.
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
        /// Rebuilds model and view from storage and returns the view, or returns null with
        /// ErrorStatusMessage set. Needs a VesselGeometry external. MRC products also need
        /// MruGeometry and load MRU, nav reference point, sensors and monitoring points themselves,
        /// while other products use LoadGeometryFromContainers. After that the GNSS sensor is
        /// loaded and the view options are chosen from the product and heading-link state.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            _model.Clear();
            // The view's DataChanged is detached while loading so filling the view does not look
            // like a user edit. It is attached again only on the success path at the end, so a
            // failed prepare returns with it still detached.
            _view.DataChanged -= OnDataChanged;
            // The MRU-to-GNSS lever arm is computed from the externals before any check, so it is
            // set even when preparing fails later.
            _view.MruArmToGnssLocation = _model.CalculateMruArmToGnss(externals);

            if (externals.ContainsKey("VesselGeometry"))
            {
                _view.Clear();

                if (TaltezoProductUtils.IsMrc(Product))
                {
                    DataModel.LoadVesselGeometry(externals["VesselGeometry"], Product, NavEngineIsRemote);

                    if (externals.ContainsKey("MruGeometry"))
                    {
                        IStorageContainer mruStorageContainer = externals["MruGeometry"];
                        DataModel.LoadFirstMru(mruStorageContainer, null);
                        IReferencePointTranslator defaultTranslator = DataModel.CreateDefaultTranslator(TaltezoProduct.MRC);
                        IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.MRC);
                        DataModel.LoadNavReferencePoint(storageContainer, nrpTranslator, Product);

                        if (externals.ContainsKey("SensorGeometry"))
                        {
                            DataModel.LoadSensors(externals["SensorGeometry"], defaultTranslator);
                        }

                        if (externals.ContainsKey("MonitoringPointsGeometry"))
                        {
                            DataModel.LoadMonitoringPoints(externals["MonitoringPointsGeometry"], nrpTranslator, TaltezoProduct.MRC);
                        }
                    }

                    else
                    {
                        ErrorStatusMessage = "Monitoring points: Missing external node containing MRU configuration.";
                        return null;
                    }
                }

                else
                {
                    IStorageContainer geometry = externals["VesselGeometry"];
                    IStorageContainer sensorContainer = LocateSensorContainer(storageContainer);
                    IStorageContainer equipmentGeometry = null;
                    IStorageContainer monitoringPointsGeometry = null;
                    externals.TryGetValue("EquipmentGeometry", out equipmentGeometry);
                    externals.TryGetValue("MonitoringPointsGeometry", out monitoringPointsGeometry);
                    LoadGeometryFromContainers(geometry, sensorContainer, equipmentGeometry, monitoringPointsGeometry);
                }

                bool showHeadingLinkInfo;
                
                if (LoadGnssSensor(storageContainer, externals, out showHeadingLinkInfo))
                {
                    GnssAntennaModelObject gnss = _model.GnssAntenna;

                    if (gnss != null)
                    {
                        _view.AntennaType.InitialValue = _model.AntennaType;
                        _view.ShowAntennaType = TaltezoProductUtils.IsSeapath(Product);

                        // Dual-receiver products always show the secondary antenna setup and the
                        // calibration wizard. Single-receiver products show them only when heading
                        // link is enabled, and otherwise show the one-antenna layout.
                        if (TaltezoProductUtils.SupportsDualReceivers(Product))
                        {
                            _view.ShowHeadingLinkInfo = false;
                            _view.OneAntennaConfiguration = false;
                            _view.EnableCalibrationWizard = true;
                        }

                        else
                        {
                            _view.ShowHeadingLinkInfo = showHeadingLinkInfo;
                            _view.OneAntennaConfiguration = !showHeadingLinkInfo;
                            _view.EnableCalibrationWizard = showHeadingLinkInfo;
                        }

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

            else
            {
                ErrorStatusMessage = "GNSS geometry: Missing vessel geometry.";
                return null;
            }

            _view.DataChanged += OnDataChanged;

            return _view as CaldeviaUserControl;
        }

        /// <summary>
        /// Writes the GNSS geometry back. It returns false when there is no primary antenna or no
        /// nav-reference translator, or when any save step fails. The target container and
        /// translator depend on the product: IMU and MRC products write into
        /// storageContainer.Parent, and other products write into a temporary GNSS container whose
        /// location is then copied into the vessel geometry.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            bool success = false;

            if (_model.GnssAntenna != null)
            {
                IReferencePointTranslator defaultTranslator = DataModel.CreateDefaultTranslator(Product);
                IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(Product);
                IStorageContainer geometry = null;
                externals.TryGetValue("VesselGeometry", out geometry);

                // MRC loads the first MRU from the MruGeometry external, which is expected to
                // exist, and then builds the MRC nav-reference translator. Other products build it
                // again only if the nav reference point loads from the vessel geometry.
                if (TaltezoProductUtils.IsMrc(Product))
                {
                    IStorageContainer mruStorageContainer = externals["MruGeometry"];
                    DataModel.LoadFirstMru(mruStorageContainer, defaultTranslator);
                    nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.MRC);
                }

                else if (DataModel.LoadNavReferencePoint(geometry, defaultTranslator, Product))
                {
                    nrpTranslator = DataModel.CreateNrpTranslator(Product);
                }

                if (nrpTranslator != null)
                {
                    IStorageContainer gnssContainer = null;
                    bool mustTransferAfter = false;

                    if (TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
                    {
                        gnssContainer = storageContainer.Parent;
                        mustTransferAfter = false;
                    }

                    else
                    {
                        // The temporary container starts with the nav reference point location, so
                        // a save that does not change Location still copies that value.
                        gnssContainer = BuildFakeGnssContainer(_model.NavReferencePoint);
                        mustTransferAfter = true;
                    }

                    // Single-receiver products other than MRC save through the heading-link path
                    // when it is enabled and through the plain save otherwise, both with the
                    // default translator. Dual-receiver products and MRC save through the
                    // nav-reference translator.
                    if (!TaltezoProductUtils.SupportsDualReceivers(Product) && !TaltezoProductUtils.IsMrc(Product))
                    {
                        bool gnssSaved = false;

                        if (IsHeadingLinkEnabled(Product, externals))
                        {
                            gnssSaved = _model.SaveHeadingLinkGnssSensor(gnssContainer, storageContainer, defaultTranslator);
                        }

                        else
                        {
                            gnssSaved = _model.GnssAntenna.Save(gnssContainer, defaultTranslator);
                        }

                        if (mustTransferAfter)
                        {
                            if (gnssSaved)
                            {
                                success = TransferFakeGnssContainer(gnssContainer, geometry);
                            }
                        }

                        else
                        {
                            success = gnssSaved;
                        }
                    }

                    else
                    {
                        success = _model.GnssAntenna.Save(gnssContainer, nrpTranslator);
                    }

                    if (_view.AntennaType.IsDirty)
                    {
                        // The &= keeps an earlier failure. A failed antenna type save also turns
                        // an earlier success into false. The dirty flag is cleared whatever the
                        // result.
                        success &= _model.SaveAntennaType(externals, _view.AntennaType.Value);
                        _view.AntennaType.ResetDirtyFlag();
                    }

                    // After a successful save, the lever arm display is computed again as the
                    // primary antenna location seen from the first MRU's location.
                    if (success && _view.EnableMruToGnssLeverArmView)
                    {
                        if (_model.FirstMru != null)
                        {
                            NavEngineReferencePointTranslator translator = new NavEngineReferencePointTranslator(_model.FirstMru.Location);
                            _view.MruArmToGnssLocation = translator.NativeToSystem(_model.GnssAntenna.Location);
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// The beam-mount option is offered only for 5D and Seapath products. Equipment is hidden
        /// for MRC and Seapath, and sensors are shown only for products that support an IMU.
        /// </summary>
        public void ShowView()
        {
            _view.EnableAntennaBeamCheckBox = TaltezoProductUtils.Is5D(Product) || TaltezoProductUtils.IsSeapath(Product);
            _view.ShowView();
            _view.ShowEquipmentVisible = !TaltezoProductUtils.IsMrc(Product) && !TaltezoProductUtils.IsSeapath(Product);
            _view.ShowMonitoringPointsVisible = true;
            _view.ShowSensorsVisible = TaltezoProductUtils.SupportsIMU(Product);
        }

        public void HideView()
        {
           _view.HideView();
        }

        /// <summary>
        /// Nothing is held that needs releasing. Open calibration wizards are handled through
        /// CanShutDown.
        /// </summary>
        public void ShutDown()
        {
        }

        /// <summary>
        /// Rebuilds the view items from the model. The view is hidden while the base items and the
        /// GNSS antennas are added, then shown again. Each secondary antenna is placed at the
        /// location computed from its offsets, and its offsets are shown with the user-frame height
        /// sign.
        /// </summary>
        public override void Load()
        {
            _view.HideView();
            base.Load();

            // Reads GnssAntenna without a null check, so Load expects the model to hold an
            // antenna, as PrepareForView ensures before calling Reload.
            if (_model.GnssAntenna.EquipmentType == EquipmentType.GnssAntenna)
            {
                GnssAntennaModelObject gnss = _model.GnssAntenna;
                PointF3D itemLocation = PointToUserReferencePointSystem(gnss.Location);
                // The primary antenna is added with zero offsets and no beam mount, because
                // offsets only apply to secondary antennas.
                _view.AddGnssSensor(gnss.Id,
                                    gnss.Name,
                                    gnss.EquipmentType,
                                    itemLocation,
                                    gnss.Size,
                                    gnss.Direction,
                                    0f,
                                    0f,
                                    0f,
                                    false,
                                    false);

                PointF3D offsetLocation;

                foreach (GnssSecondaryAntennaModelObject offset in gnss.SecondaryAntennas)
                {
                    offsetLocation = PointToUserReferencePointSystem(gnss.LocationOfSecondaryAntenna(offset.HeadingOffset,
                                                                                                     offset.BaselineLength,
                                                                                                     offset.HeightDifference));
                    PointF3D cache = new PointF3D(offset.BaselineLength,
                                                  offset.HeadingOffset,
                                                  offset.HeightDifference);

                    PointF3D presentedOffset = SecondaryAntennaToUserReferencePointSystem(cache);

                    // Secondary antennas reuse the primary antenna's size and get zero direction.
                    _view.AddGnssSensor(offset.Id,
                                        offset.Name,
                                        EquipmentType.GnssSecondaryAntenna,
                                        offsetLocation,
                                        gnss.Size,
                                        0f,
                                        presentedOffset.X,
                                        presentedOffset.Y,
                                        presentedOffset.Z,
                                        offset.BeamMounted,
                                        false);
                }
            }

            _view.ShowView();
        }

        /// <summary>
        /// The nav reference point is loaded only for products with an IMU. For the others,
        /// PrepareForView and PrepareForSave handle it.
        /// </summary>
        protected override void LoadNavigationReferencePoint()
        {
            if (TaltezoProductUtils.SupportsIMU(Product))
            {
                base.LoadNavigationReferencePoint();
            }
        }

        /// <summary>
        /// Returns the bounding box of all GNSS antennas, shifted by the reference point location,
        /// so the view can include them in its extent. The primary antenna needs a valid location
        /// and size, otherwise the result is empty. Boxes are merged separately in the XY and XZ
        /// planes. For example, a primary box over X 0 to 1 and a secondary box over X 3 to 4 give
        /// a box from X 0 with width 4.
        /// </summary>
        protected override BoxF ComputeOtherBoundary(ReferencePoint referencePoint)
        {
            GnssAntennaModelObject gnssAntennaModelObject = _model.GnssAntenna;
            if (gnssAntennaModelObject != null)
            {
                if (gnssAntennaModelObject.Location.IsValid && gnssAntennaModelObject.Size.IsValid)
                {
                    BoxF boundary = new BoxF(gnssAntennaModelObject.Bounds);

                    boundary.Location += referencePoint.Location;
                    RectangleF xyPlaneBound = boundary.XYPlane;
                    RectangleF xzPlaneBound = boundary.XZPlane;
                    foreach (GnssSecondaryAntennaModelObject offset in gnssAntennaModelObject.SecondaryAntennas)
                    {
                        boundary = new BoxF(offset.Bounds);
                        boundary.Location += referencePoint.Location;

                        xyPlaneBound = RectangleUnion(xyPlaneBound, boundary.XYPlane);
                        xzPlaneBound = RectangleUnion(xzPlaneBound, boundary.XZPlane);
                    }

                    // X and Y come from the XY merge, and Z and its height come from the XZ merge,
                    // whose vertical axis is Z.
                    return new BoxF(xyPlaneBound.Left,
                                    xyPlaneBound.Top,
                                    xzPlaneBound.Top,
                                    xyPlaneBound.Width,
                                    xyPlaneBound.Height,
                                    xzPlaneBound.Height);
                }
            }

            return BoxF.Empty;
        }

        /// <summary>
        /// The base class is notified first, then DataChanged is raised for the host with the same
        /// event arguments.
        /// </summary>
        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);

            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// True only when the product supports heading link, a HeadingLink external exists, and its
        /// Enable value is non-zero. A missing Enable value reads as 0, so it counts as disabled.
        /// </summary>
        private static bool IsHeadingLinkEnabled(TaltezoProduct product, IDictionary<string, IStorageContainer> externals)
        {
            IStorageContainer headingLink = null;

            if (TaltezoProductUtils.SupportsHeadingLink(product) && externals.TryGetValue("HeadingLink", out headingLink))
            {
                bool success = false;
                return headingLink.GetInteger("Enable", 0, out success) != 0;
            }

            return false;
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Builds an in-memory container named GNSS with a Geometry child whose Location holds the
        /// given equipment's location in the 3D text format. Products without an IMU use it so the
        /// GNSS model can load and save through the same container layout that IMU products use.
        /// </summary>
        private IStorageContainer BuildFakeGnssContainer(IEquipmentModelObject navigationReferencePoint)
        {
            ConfigurationStorageContainer storageContainer = new ConfigurationStorageContainer("GNSS");
            ConfigurationStorageContainer geometryContainer = new ConfigurationStorageContainer("Geometry");
            PointF3D nrp = navigationReferencePoint.Location;
            geometryContainer.AddParameter(new ConfigurationParameter("Location", ConfigValue3DParser.BuildValue3D(nrp.X, nrp.Y, nrp.Z)));
            storageContainer.AddChildContainer(geometryContainer);
            return storageContainer;
        }

        /// <summary>
        /// Copies the saved Location text from the temporary container into the NavRef value of the
        /// nav-reference container. It returns false when either container or the Geometry child is
        /// missing, or when Location cannot be read. Otherwise it returns the result of the write.
        /// </summary>
        private bool TransferFakeGnssContainer(IStorageContainer fakeGnssContainer, IStorageContainer navigationReferencePointContainer)
        {
            if (fakeGnssContainer != null && navigationReferencePointContainer != null)
            {
                IStorageContainer geometryContainer = fakeGnssContainer.GetChildContainer("Geometry");

                if (geometryContainer != null)
                {
                    bool success = false;
                    string location = geometryContainer.GetString("Location", "0.0 0.0 0.0", out success);

                    if (success)
                    {
                        return navigationReferencePointContainer.SetString("NavRef", location);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads the GNSS sensor into the model and reports whether heading link is enabled for a
        /// single-receiver product. The container is storageContainer.Parent for IMU and MRC
        /// products and a temporary container elsewhere. Dual receivers load with baseline accuracy
        /// and the NRP translator. With heading link enabled, loading with baseline accuracy is
        /// tried first, with the heading-link loader as a fallback. MRC loads with the NRP
        /// translator, and other products load with no translator.
        /// </summary>
        private bool LoadGnssSensor(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, out bool showHeadingLinkInfo)
        {
            IReferencePointTranslator defaultTranslator = DataModel.CreateDefaultTranslator(Product);
            IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(Product);
            IStorageContainer geometry = null;
            showHeadingLinkInfo = false;

            if (TaltezoProductUtils.SupportsIMU(Product) || TaltezoProductUtils.IsMrc(Product))
            {
                if (storageContainer != null)
                {
                    geometry = storageContainer.Parent;
                }

                else
                {
                    ErrorStatusMessage = "GNSS geometry: undefined storage container. Please contact R&D.";
                    return false;
                }
            }

            else
            {
                geometry = BuildFakeGnssContainer(_model.NavReferencePoint);
            }

            // Must be set before any load call so the model knows whether secondary antennas are
            // expected.
            _model.SupportSecondaryAntenna = TaltezoProductUtils.SupportsDualReceivers(Product);

            if (!TaltezoProductUtils.SupportsDualReceivers(Product))
            {
                showHeadingLinkInfo = IsHeadingLinkEnabled(Product, externals);
            }

            if (TaltezoProductUtils.SupportsDualReceivers(Product))
            {
                if (!_model.LoadGnssSensorWithBaselineAccuracy(geometry, externals, nrpTranslator))
                {
                    ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                    return false;
                }
            }

            else
            {
                if (showHeadingLinkInfo)
                {
                    if (!_model.LoadGnssSensorWithBaselineAccuracy(geometry, externals, null))
                    {
                        if (!_model.LoadGnssHeadingLinkSensor(geometry, storageContainer, null))
                        {
                            ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                            return false;
                        }
                    }
                }

                else
                {
                    if (TaltezoProductUtils.IsMrc(Product))
                    {
                        if (!_model.LoadGnssSensor(geometry, nrpTranslator))
                        {
                            ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                            return false;
                        }
                    }

                    else
                    {
                        // The cast picks the overload that takes externals and a translator.
                        if (!_model.LoadGnssSensor(geometry, externals, (IReferencePointTranslator)null))
                        {
                            ErrorStatusMessage = "GNSS geometry: Loading parameters failed.";
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Converts secondary antenna offsets for display. Baseline and heading do not change. The
        /// height changes sign only when the active reference point differs from the data model's
        /// and its Z axis points the negative way. For example, (2, 0.5, 0.3) becomes (2, 0.5,
        /// -0.3).
        /// </summary>
        private PointF3D SecondaryAntennaToUserReferencePointSystem(PointF3D candidate)
        {
            ReferencePoint current = ReferencePoint;
            if (!current.Equals(DataModel.ReferencePoint))
            {
                return new PointF3D(candidate.X, candidate.Y, current.Orientation.Z == AxisOrientation.Negative ? -candidate.Z : candidate.Z);
            }
            else
            {
                return candidate;
            }
        }

        /// <summary>
        /// Flipping the height sign twice restores it, so the same conversion is used in both
        /// directions.
        /// </summary>
        private PointF3D SecondaryAntennaToVesselReferencePointSystem(PointF3D candidate)
        {
            return SecondaryAntennaToUserReferencePointSystem(candidate);
        }

        #endregion


        #region ISubController Members


        /// <summary>
        /// Shutdown is allowed freely when no wizard is open. Otherwise the open calibration
        /// controller decides.
        /// </summary>
        public override bool CanShutDown()
        {
            if (_antennaCalibrationController == null)
            {
                return true;
            }

            else
            {
                return _antennaCalibrationController.CanShutDown();
            }
        }

        /// <summary>
        /// Both GNSS antenna types are always accepted as equipment for this view. Other types are
        /// left to the base filter.
        /// </summary>
        protected override bool FilterEquipmentItem(EquipmentType type)
        {
            switch (type)
            {
                case EquipmentType.GnssAntenna:
                case EquipmentType.GnssSecondaryAntenna:
                    return true;
                default:
                    return base.FilterEquipmentItem(type);
            }
        }

        /// <summary>
        /// Finds the sensor container used by LoadGeometryFromContainers. For IMU products other
        /// than VMS and HMS it is the grandparent of the given container, and for all other
        /// products it is null.
        /// </summary>
        private IStorageContainer LocateSensorContainer(IStorageContainer candidate)
        {
            if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                return null;
            }
            else if (TaltezoProductUtils.SupportsIMU(Product))
            {
                if (candidate != null && candidate.Parent != null)
                {
                    return candidate.Parent.Parent;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        } 
        #endregion
    }
}

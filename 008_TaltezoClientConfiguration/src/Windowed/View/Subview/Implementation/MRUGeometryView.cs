/*
 * Lets a user edit the position and mounting angles of motion sensors shown on a vessel drawing.
 * Each sensor added through AddMRUSensor or AddSeapathSensor goes into EquipmentDictionary, onto
 * the drawing and into the unit list. Selecting a sensor from the list or the drawing fills the
 * text boxes. Typing, or leaving a box, sends each value out through ValidationRequest, and an
 * accepted change is pushed back to the drawing and published through OnEquipmentChanged. Writes
 * made by the code itself are wrapped in SuspendEvents/ResumeEvents, so the box and list change
 * handlers, which check EventsSuspended, skip them and do not start another validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Properties;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Wizards;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;
using Angle = Taltezo.Services.Conversion.Angle;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public class MRUGeometryView : BaseVesselView, IMRUGeometryView
    {
        #region Consts
        /// <summary>
        /// Three decimals, matching DISTANCE_PRECISION, so a distance written to a box and parsed
        /// back keeps the same precision.
        /// </summary>
        private const string DISTANCE_FORMAT = "0.000";
        private const int DISTANCE_PRECISION = 3;

        #endregion Consts

        #region Events

        /// <summary>
        /// Raised only by the wizard button, carrying the selected sensor.
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<MRUViewObject>> StartAutomountWizardEvent;

        /// <summary>
        /// Raised for every value check; the handler fills in Result, ValidationMessage and
        /// OriginalValue, which the validating methods read back after the call.
        /// </summary>
        public event EventHandler<MruGeometryValidationEventArgs> ValidationRequest;

        #endregion Events

        #region Helper classes

        /// <summary>
        /// List entry that pairs a sensor id with its display name; ToString supplies the text the
        /// list box shows.
        /// </summary>
        private class UnitItem
        {
            public string Name;
            public int Id;

            public UnitItem(string name, int id)
            {
                Name = name;
                Id = id;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion Helper classes

        #region Fields
        /// <summary>
        /// Number of decimals used when reading and writing angle boxes; AnglePrecision keeps
        /// _angleFormat in step with it.
        /// </summary>
        private int _anglePrecision;

        /// <summary>
        /// Read by SelectMountImage to pick the mount picture; changed through SensorType.
        /// </summary>
        private IMUType _sensorType;

        //_angleFormat is a format string to format angle for user input. 
        private string _angleFormat = "0";
        /// <summary>
        /// Starts true because the designer leaves grpMountingAngles visible, so the first
        /// ShowMountingAngle change is a real one.
        /// </summary>
        private bool _showMountingAngles = true;
        /// <summary>
        /// Starts false to match grpMruReferenceArm.Visible = false set in InitializeComponent.
        /// </summary>
        private bool _showArmToCg;

        /// <summary>
        /// Copy of the provider's original icon, kept because SetWarning replaces
        /// errorProvider.Icon and SetError has to put the error icon back.
        /// </summary>
        private Icon _errorIcon;

        private IMUVariant _sensorVariant;

        #endregion Fields

        #region Constructor(

        /// <summary>
        /// InitializeComponent must run first, since every later step touches controls it creates.
        /// </summary>
        public MRUGeometryView()
        {
            InitializeComponent();
            mruPicture.Image = CaldeviaImages.GetImage(Resources.MRU5_Aft_Port);

            // Moving the precision from 0 to 3 makes PrecisionToFormat give "0.000" for
            // _angleFormat.
            AnglePrecision = DISTANCE_PRECISION;
            // Cloned so later icon swaps on errorProvider do not lose it; the clone is released in
            // OnViewDisposed.
            _errorIcon = (Icon)errorProvider.Icon.Clone();

            ShowToolBar = false;

            ChangeUnits();
            InitalizeMruType();
            Disposed += OnViewDisposed;
        }
        #endregion

        #region Overriden from BaseVesselView
        /// <summary>
        /// Empties the unit list after the base clear, so the list does not keep names of sensors
        /// no longer held.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            unitList.Items.Clear();
        }

        /// <summary>
        /// Shows the MRU view
        /// </summary>
        public override void ShowView()
        {
            // With the selector shown, the first list entry is selected, or editing is disabled if
            // the list is empty. With it hidden, each dictionary entry is selected in turn, so the
            // last one enumerated is left in the boxes.
            base.ShowView();

            if (mruDetails.Visible)
            {
                if (unitList.Items.Count > 0)
                {
                    SelectedEquipmentId = ((UnitItem)unitList.Items[0]).Id;
                    MruLocation = SelectedEquipment.Location;
                    MountingAngle = SelectedEquipment.Angle;
                    unitList.SelectedIndex = 0;
                }
                else
                {
                    mruLocationPanel.Enabled = false;
                }
            }
            else
            {
                foreach (KeyValuePair<int, IEquipmentViewObject> keyValuePair in EquipmentDictionary)
                {
                    SelectedEquipmentId = keyValuePair.Key;
                    MruLocation = keyValuePair.Value.Location;
                    MountingAngle = keyValuePair.Value.Angle;
                }
            }
        }

        /// <summary>
        /// Checks a drag on the drawing before accepting it.
        /// </summary>
        protected override void OnEquipmentLocationChanged(object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (e.Item == null)
            {
                return;
            }
            // Suspended so writing MruLocation does not start the box change handlers, which would
            // validate and publish a second time.
            SuspendEvents();
            ItemValidationEventArgs<IEquipmentViewObject> validationArgs =
                new ItemValidationEventArgs<IEquipmentViewObject>(e.Item.ViewObject as IEquipmentViewObject, ItemChangeType.Switch);
            // The ItemChangeType.Switch arguments are checked by OnEquipmentValidating; a handler
            // can cancel and supply ValidItem as the position to fall back to.
            OnEquipmentValidating(validationArgs);
            if (!validationArgs.Cancel)
            {
                base.OnEquipmentLocationChanged(sender, e);
                MruLocation = e.Item.ViewObject.Location;
            }
            else
            {
                // On rejection the screen object goes back to the last valid location and the
                // drawing is redrawn before the message box explains why.
                e.Item.ViewObject.Location = validationArgs.ValidItem.Location;
                VesselShapeView.Refresh();

                CaldeviaMessageBox.Show(validationArgs.ErrorMessage, @"Cannot move to location", MessageButtons.OK, MessageIcons.Information);
            }
            ResumeEvents();
        }

        /// <summary>
        /// Fills the boxes for the chosen sensor and shows it as selected in the list.
        /// </summary>
        protected override void OnEquipmentSelected(object sender, ItemIdEventArgs e)
        {
            // Do the base stuff first so nobody is asking for values that aren't there.
            base.OnEquipmentSelected(sender, e);

            // MruLocation suspends events itself, while the angle write on the next line happens
            // before SuspendEvents, so its box handlers run unless events are already suspended.
            MruLocation = EquipmentDictionary[e.Id].Location;
            MountingAngle = EquipmentDictionary[e.Id].Angle;
            SuspendEvents();
            if (mruDetails.Visible)
            {
                // Linear search for the list row whose Id matches; if none matches, the list
                // selection is left as it was.
                int i = 0;
                foreach (UnitItem item in unitList.Items)
                {
                    if (item.Id == e.Id)
                    {
                        unitList.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
            }
            ResumeEvents();
        }

        /// <summary>
        /// When only one sensor exists, deselecting it selects it again so the boxes stay filled;
        /// otherwise the location boxes are zeroed with PointF3D.Empty and the list selection
        /// cleared.
        /// </summary>
        protected override void OnEquipmentDeselected(object sender, ItemIdEventArgs e)
        {
            base.OnEquipmentDeselected(sender, e);
            SuspendEvents();
            if (EquipmentDictionary.Count == 1)
            {
                SelectedEquipmentId = e.Id;
            }
            else
            {
                MruLocation = PointF3D.Empty;

                unitList.SelectedIndex = -1;
            }
            ResumeEvents();
        }

        /// <summary>
        /// Gets or sets the selected equipment id.
        /// </summary>
        /// <value>The selected equipment id.</value>
        public override int SelectedEquipmentId
        {
            // A negative id means nothing is selected; editing is then disabled, but only while
            // the selector is shown.
            set
            {
                base.SelectedEquipmentId = value;
                if (value < 0)
                {
                    if (mruDetails.Visible)
                    {
                        mruLocationPanel.Enabled = false;
                    }
                }
                else
                {
                    MountingAngle = SelectedEquipment.Angle;
                    MruLocation = SelectedEquipment.Location;
                    mruLocationPanel.Enabled = true;
                    // Mounting angle controls are shown only for sensors whose stored angles
                    // EulerAngles.IsValid accepts.
                    ShowMountingAngle = EulerAngles.IsValid(SelectedEquipment.Angle);
                }
            }
        }
        #endregion

        #region MruConfiguration Interface implementation
        /// <summary>
        /// Setting the type redraws the mount picture and moves the combo box to match, under
        /// suspended events so cboMRUType_SelectedIndexChanged does not publish the change.
        /// </summary>
        public IMUType SensorType
        {
            get { return _sensorType; }
            set
            {
                SuspendEvents();
                _sensorType = value;
                SelectMountImage(MountingAngle, _sensorType, SensorVariant);
                cboMRUType.SelectedValue = value;
                ResumeEvents();
                
            }
        }

        /// <summary>
        /// Only redraws the picture; the variant has no control of its own.
        /// </summary>
        public IMUVariant SensorVariant
        {
            get { return _sensorVariant; }
            set
            {
                _sensorVariant = value;
                SelectMountImage(MountingAngle, SensorType, _sensorVariant);
            }
        }

        /// <summary>
        /// With the type selector shown the picture sits just below the combo box; with it hidden
        /// the picture is centred vertically in its group, e.g. (203 - 142) / 2 = 30 for a client
        /// height of 203.
        /// </summary>
        public bool SensorTypeShown
        {
            get { return cboMRUType.Visible; }
            set
            {
                if (value)
                {
                    lblMruType.Visible = true;
                    cboMRUType.Visible = true;
                    mruPicture.Top = cboMRUType.Bottom + cboMRUType.Margin.Bottom + mruPicture.Margin.Top;
                }
                else
                {
                    lblMruType.Visible = false;
                    cboMRUType.Visible = false;
                    mruPicture.Top = (grpPhysicalMount.ClientSize.Height - mruPicture.Height) / 2;
                }
            }
        }

        public bool SensorTypeEnabled
        {
            get { return cboMRUType.Enabled; }
            set
            {
                cboMRUType.Enabled = value;
            }
        }

        /// <summary>
        /// Rebuilds the format only on a real change; for example 2 gives "0.00" and 0 gives "0".
        /// </summary>
        public int AnglePrecision
        {
            get { return _anglePrecision; }
            set
            {
                if (value != _anglePrecision)
                {
                    _anglePrecision = value;
                    _angleFormat = PrecisionToFormat(value);
                }
            }
        }

        /// <summary>
        /// Values come from the three box texts each time, so whatever is typed, even if not yet
        /// validated, is what a caller reads.
        /// </summary>
        public PointF3D MruLocation
        {
            get
            {
                return new PointF3D(Convert.ToSingle(UnitConversion.ParseDistance(mruPosX.Text, DISTANCE_PRECISION)),
                                    Convert.ToSingle(UnitConversion.ParseDistance(mruPosY.Text, DISTANCE_PRECISION)),
                                    Convert.ToSingle(UnitConversion.ParseDistance(mruPosZ.Text, DISTANCE_PRECISION)));
            }
            // Each axis is written with three decimals under suspended events, so this write does
            // not start validation or publishing.
            set
            {
                SuspendEvents();
                mruPosX.Text = UnitConversion.FormatDistance(value.X, DISTANCE_FORMAT);
                mruPosY.Text = UnitConversion.FormatDistance(value.Y, DISTANCE_FORMAT);
                mruPosZ.Text = UnitConversion.FormatDistance(value.Z, DISTANCE_FORMAT);
                ResumeEvents();
            }
        }

        /// <summary>
        /// Read-only display of the lever arm; the designer makes these boxes disabled and
        /// read-only.
        /// </summary>
        public PointF3D MruArmToReferencePoint
        {
            get
            {
                return new PointF3D(Convert.ToSingle(UnitConversion.ParseDistance(mruCgArmX.Text, DISTANCE_PRECISION)),
                                    Convert.ToSingle(UnitConversion.ParseDistance(mruCgArmY.Text, DISTANCE_PRECISION)),
                                    Convert.ToSingle(UnitConversion.ParseDistance(mruCgArmZ.Text, DISTANCE_PRECISION)));
            }
            set
            {
                SuspendEvents();
                mruCgArmX.Text = UnitConversion.FormatDistance(value.X, DISTANCE_FORMAT);
                mruCgArmY.Text = UnitConversion.FormatDistance(value.Y, DISTANCE_FORMAT);
                mruCgArmZ.Text = UnitConversion.FormatDistance(value.Z, DISTANCE_FORMAT);
                ResumeEvents();
            }
        }

        /// <summary>
        /// Joins the three box texts into one "roll pitch yaw [deg]" string and lets
        /// EulerAngles.Parse read it.
        /// </summary>
        public EulerAngles MountingAngle
        {
            get
            {
                string textstring =
                string.Format("{0} {1} {2} [deg]", mountAngRoll.Text, mountAngPitch.Text, mountAngYaw.Text);
                return EulerAngles.Parse(textstring);
            }
            set
            {
                // A null or empty angle set leaves the boxes and picture unchanged.
                if (value != null && !value.Equals(EulerAngles.Empty))
                {
                    SelectMountImage(value, SensorType, SensorVariant);
                    // Formats all three angles in degrees into one space-separated string and
                    // splits it, taking the first three parts as roll, pitch and yaw; with
                    // precision 3 the pattern is "0.000".
                    var angles = value.ToString("0." + new string('0', AnglePrecision), AngleUnit.Degrees).Split(" ".ToCharArray());
                    mountAngRoll.Text = angles[0];
                    mountAngPitch.Text = angles[1];
                    mountAngYaw.Text = angles[2];
                }
            }
        }

        /// <summary>
        /// Gets or sets flag telling whether mounting angle controls should be shown.
        /// </summary>
        public bool ShowMountingAngle
        {
            get { return _showMountingAngles; }
            set
            {
                // Checked against the stored flag so the splitter shifts only once per real
                // change; hiding adds the group height to SplitterDistance and showing takes it
                // away again.
                if (_showMountingAngles != value)
                {
                    _showMountingAngles = value;
                    grpMountingAngles.Visible = value;

                    if (!value)
                    {
                        splitContainer.SplitterDistance += grpMountingAngles.Height;
                    }
                    else
                    {
                        splitContainer.SplitterDistance -= grpMountingAngles.Height;
                    }
                }
            }
        }
     
        public bool ShowArmToCg
        {
            get { return _showArmToCg; }
            set
            {
                // When the arm group is shown the angles group moves below it; when hidden the
                // angles group takes the arm group's place.
                if (value != _showArmToCg)
                {
                    _showArmToCg = value;
                    if (_showArmToCg)
                    {
                        grpMountingAngles.Location = new Point(grpMruReferenceArm.Left, grpMruReferenceArm.Bottom + grpMruReferenceArm.Margin.Bottom);
                        grpMruReferenceArm.Visible = true;
                    }
                    else
                    {
                        grpMountingAngles.Location = grpMruReferenceArm.Location;
                        grpMruReferenceArm.Visible = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes the content of the mru type drop down list
        /// </summary>
        private void InitalizeMruType()
        {
            // Binding the data source can fire SelectedIndexChanged, so events are suspended while
            // it is set up.
            SuspendEvents();
            // Three types are offered, keyed by IMUType, with the old-style friendly name as
            // display text.
            var imuTypes = new System.Collections.Generic.Dictionary<IMUType, string>(3);
            imuTypes.Add(IMUType.MRU5Aft, ImuTypeHelper.ImuTypeToFriendlyStringOldStyle(IMUType.MRU5Aft));
            imuTypes.Add(IMUType.MRU5Fore, ImuTypeHelper.ImuTypeToFriendlyStringOldStyle(IMUType.MRU5Fore));
            imuTypes.Add(IMUType.Surface, ImuTypeHelper.ImuTypeToFriendlyStringOldStyle(IMUType.Surface));

            // ValueMember "Key" makes SelectedValue return the IMUType, which
            // cboMRUType_SelectedIndexChanged casts directly.
            cboMRUType.ValueMember = "Key";
            cboMRUType.DisplayMember = "Value";
            cboMRUType.DataSource = DataSourceFromObject(imuTypes);
            ResumeEvents();
        }

        /// <summary>
        /// The picture depends on angle, type and variant together, so every setter that changes
        /// one of them calls this with the current values of the others.
        /// </summary>
        private void SelectMountImage(EulerAngles mount_angle, IMUType type, IMUVariant variant)
        {
            var direction = MRUUtils.GetMountImageDirection(mount_angle);
            var correctString = MruWizardHelper.CreateCorrectMountImageString(type, variant, direction);

            // The resource is found by the name built from type, variant and direction, then
            // handed to CaldeviaImages.GetImage.
            mruPicture.Image = CaldeviaImages.GetImage((Image)Resources.ResourceManager.GetObject(correctString));
        }

        /// <summary>
        /// Gets the parent container
        /// </summary>
        /// <returns>parent container</returns>
        public Control GetContainer()
        {
            return Parent;
        }

        #region Add mru sensor and update location data
        public void AddMRUSensor(PointF3D location, SizeF3D size, int id, string name, float direction, EulerAngles angle)
        {
            // Dictionary.Add throws on a duplicate id before anything is drawn or listed. The new
            // sensor then becomes the selected one, and its location, then its angle, fill the boxes
            // (a change of an angle box publishes the item with the location the boxes hold).
            var mruViewObject = new MRUViewObject(location, size, id, name, direction, angle);
            // The sensor is also stored under its id, so the drawing, the dictionary and the list
            // all hold the same id.
            IEquipmentScreenObject screenObject = EquipmentScreenObjectFactory.CreateEquipment(mruViewObject, true);
            //add to list
            EquipmentDictionary.Add(mruViewObject.Id, mruViewObject);
            VesselShapeView.AddEquipmentObject(screenObject);
            //add to selection combobox
            unitList.Items.Add(new UnitItem(name, id));

            SelectedEquipment = mruViewObject;
            MruLocation = SelectedEquipment.Location;
            MountingAngle = SelectedEquipment.Angle;
            mruLocationPanel.Enabled = (SelectedEquipment != null);
        }

        /// <summary>
        /// Same steps as AddMRUSensor for a different sensor kind, except that the angle boxes are
        /// filled before the location boxes.
        /// </summary>
        public void AddSeapathSensor(PointF3D location, SizeF3D size, int id, string name)
        {
            var seapathViewObject = new SeapathViewObject(location, size, id, name);
            IEquipmentScreenObject screenObject = EquipmentScreenObjectFactory.CreateEquipment(seapathViewObject, true);
            //add to list
            EquipmentDictionary.Add(seapathViewObject.Id, seapathViewObject);
            VesselShapeView.AddEquipmentObject(screenObject);
            //add to selection combobox
            unitList.Items.Add(new UnitItem(name, id));

            SelectedEquipment = seapathViewObject;
            MountingAngle = SelectedEquipment.Angle;
            MruLocation = SelectedEquipment.Location;
            mruLocationPanel.Enabled = (SelectedEquipment != null);
        }

        /// <summary>
        /// Several methods branch on mruDetails.Visible, so toggling this changes how selection and
        /// ShowView behave.
        /// </summary>
        public bool MRUSelectorVisible
        {
            get { return mruDetails.Visible; }
            set { mruDetails.Visible = value; }
        }
        #endregion

        #region Eventhandling

        /// <summary>
        /// Nothing is raised when no sensor is selected or no one listens; the selection is cast to
        /// MRUViewObject.
        /// </summary>
        private void automountWizBtn_Click(object sender, EventArgs e)
        {
            if (SelectedEquipment != null && StartAutomountWizardEvent != null)
            {
                StartAutomountWizardEvent(this,
                        new ConfigurationItemEventArgs<MRUViewObject>((MRUViewObject)SelectedEquipment));
            }
        }

        /// <summary>
        /// Ignores changes made by code under suspended events and list clears where SelectedItem
        /// is null, which keeps SelectedEquipmentId from being set again.
        /// </summary>
        private void unitList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (EventsSuspended) return;
            var selectedItem = unitList.SelectedItem as UnitItem;
            if (selectedItem == null) return;
            SelectedEquipmentId = selectedItem.Id;
        }

        private void OnMruLocationXChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnMruLocationChanged(mruPosX, MruGeometryPropertyType.LocationX);
            }
        }

        private void OnMruLocationYChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnMruLocationChanged(mruPosY, MruGeometryPropertyType.LocationY);
            }
        }

        private void OnMruLocationZChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnMruLocationChanged(mruPosZ, MruGeometryPropertyType.LocationZ);
            }
        }

        /// <summary>
        /// Runs on every keystroke: Ok clears the mark and publishes the sensor, Warning shows a
        /// non-blinking warning, and anything else shows the error icon without changing the text.
        /// </summary>
        private void OnMruLocationChanged(TextBox textBox, MruGeometryPropertyType type)
        {
            var newX = UnitConversion.ParseDistance(textBox.Text, DISTANCE_PRECISION);
            string errorMessage;
            double originalValue;
            var result = ValidateMruValue(newX, type, out errorMessage, out originalValue);
            if (result == MruGeometryValidationType.Ok)
            {
                ResetError(textBox);
                ValidateDate();
            }
            else if (result == MruGeometryValidationType.Warning)
            {
                SetWarning(textBox, errorMessage);
            }
            else
            {
                SetError(textBox, errorMessage);
            }
        }

        private void OnMruXValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended) OnMruPositionValidating(mruPosX, MruGeometryPropertyType.LocationX);
        }

        private void OnMruYValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended) OnMruPositionValidating(mruPosY, MruGeometryPropertyType.LocationY);
        }

        private void OnMruZValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended) OnMruPositionValidating(mruPosZ, MruGeometryPropertyType.LocationZ);
        }

        /// <summary>
        /// Runs when focus leaves a location box. An Error result puts back the handler's
        /// OriginalValue; otherwise the typed value is rewritten with three decimals, e.g. "1.5"
        /// shown as "1.500". The mark is cleared in both cases, and e.Cancel is never set, so focus
        /// can always move on.
        /// </summary>
        private void OnMruPositionValidating(TextBox textBox, MruGeometryPropertyType type)
        {
            var newValue = UnitConversion.ParseDistance(textBox.Text, DISTANCE_PRECISION);
            var e = new MruGeometryValidationEventArgs(SelectedEquipmentId, type, newValue);

            OnValidationRequest(e);
            if ((e.Result == MruGeometryValidationType.Error))
            {
                SuspendEvents();
                textBox.Text = UnitConversion.FormatDistance(e.OriginalValue, DISTANCE_FORMAT);
                ResetError(textBox);
                ResumeEvents();
            }
            else
            {
                SuspendEvents();
                textBox.Text = UnitConversion.FormatDistance(newValue, DISTANCE_FORMAT);
                ResetError(textBox);
                ResumeEvents();
            }
        }

        private void OnAngleRollValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended) OnAngleTextValidating(mountAngRoll, MruGeometryPropertyType.AngleRoll);
        }

        private void OnAnglePitchValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended) OnAngleTextValidating(mountAngPitch, MruGeometryPropertyType.AnglePitch);
        }

        private void OnAngleYawValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended) OnAngleTextValidating(mountAngYaw, MruGeometryPropertyType.AngleYaw);
        }

        /// <summary>
        /// Same as OnMruPositionValidating for angles, but it goes through ValidateMruValue and
        /// writes with _angleFormat.
        /// </summary>
        private void OnAngleTextValidating(TextBox textBox, MruGeometryPropertyType type)
        {
            var newValue = Angle.ParseAngle(textBox.Text, _anglePrecision);

            string errorMessage;
            double originalValue;
            var result = ValidateMruValue(newValue, type, out errorMessage, out originalValue);
            if (result == MruGeometryValidationType.Error)
            {
                SuspendEvents();
                textBox.Text = Angle.FormatAngle(originalValue, _angleFormat);
                ResetError(textBox);
                ResumeEvents();
            }
            else
            {
                SuspendEvents();
                textBox.Text = Angle.FormatAngle(newValue, _angleFormat);
                ResetError(textBox);
                ResumeEvents();
            }
        }

        /// <summary>
        /// Returns the handler's Result, message and OriginalValue for Warning and Error; for Ok
        /// the message is empty and the original value is NaN, since nothing needs restoring.
        /// </summary>
        private MruGeometryValidationType ValidateMruValue(double newValue, MruGeometryPropertyType type, out string errorMessage, out double originalValue)
        {
            var e = new MruGeometryValidationEventArgs(SelectedEquipmentId, type, newValue);
            OnValidationRequest(e);
            if (e.Result != MruGeometryValidationType.Ok)
            {
                errorMessage = e.ValidationMessage;
                originalValue = e.OriginalValue;
                return e.Result;
            }
            errorMessage = string.Empty;
            originalValue = double.NaN;
            return MruGeometryValidationType.Ok;
        }
        /// <summary>
        /// Pushes the box values to the drawing, then publishes a new MRUViewObject built from the
        /// same boxes, with size, id, name and direction kept from the selected sensor.
        /// </summary>
        private void ValidateDate()
        {
            if (SelectedEquipment != null)
            {
                // MruLocation and MountingAngle parse the box texts on each read, so both calls
                // see the same values only because nothing changes the boxes in between.
                UpdateEquipmentObject(MruLocation, SelectedEquipment.Size, EquipmentType.Mru, SelectedEquipment.Id, SelectedEquipment.Name, SelectedEquipment.Direction, MountingAngle);
                MRUViewObject mruViewObjecttemp = new MRUViewObject(MruLocation, SelectedEquipment.Size, SelectedEquipment.Id, SelectedEquipment.Name, SelectedEquipment.Direction, MountingAngle);
                OnEquipmentChanged(new VerifiableConfigurationItemEventArgs<IEquipmentViewObject>(mruViewObjecttemp));
            }
        }

        /// <summary>
        /// Updates the location and angle unit labels with the current units after the base class
        /// has updated its own labels.
        /// </summary>
        protected override void ChangeUnits()
        {
            base.ChangeUnits();
            positionXUnit.Text = UnitConversion.UnitDistance;
            positionYUnit.Text = UnitConversion.UnitDistance;
            positionZUnit.Text = UnitConversion.UnitDistance;
            rollUnit.Text = Angle.Unit();
            pitchUnit.Text = Angle.Unit();
            yawUnit.Text = Angle.Unit();
        }

        void OnRollAngleChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnMountingAngleChanged(mountAngRoll, MruGeometryPropertyType.AngleRoll);
            }
        }

        void OnPitchAngleChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnMountingAngleChanged(mountAngPitch, MruGeometryPropertyType.AnglePitch);
            }
        }

        void OnYawAngleChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnMountingAngleChanged(mountAngYaw, MruGeometryPropertyType.AngleYaw);
            }
        }

        /// <summary>
        /// Like OnMruLocationChanged, but an accepted angle also redraws the mount picture, since
        /// the picture direction follows the angles.
        /// </summary>
        private void OnMountingAngleChanged(TextBox textBox, MruGeometryPropertyType type)
        {
            var newX = Angle.ParseAngle(textBox.Text, _anglePrecision);
            string errorMessage;
            double originalValue;
            var result = ValidateMruValue(newX, type, out errorMessage, out originalValue);
            if (result == MruGeometryValidationType.Ok)
            {
                ResetError(textBox);
                SelectMountImage(MountingAngle, SensorType, SensorVariant);
                ValidateDate();
            }
            else if (result == MruGeometryValidationType.Warning)
            {
                SetWarning(textBox, errorMessage);
            }
            else
            {
                SetError(textBox, errorMessage);
            }
        }

        /// <summary>
        /// A null SelectedValue falls back to MRU5Fore; either way the sensor is published again.
        /// </summary>
        private void cboMRUType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (EventsSuspended) return;
            if (cboMRUType.SelectedValue != null)
            {
                SensorType = (IMUType)cboMRUType.SelectedValue;
            }
            else //Default setting:
            {
                SensorType = IMUType.MRU5Fore;
            }
            ValidateDate();
        }
        #endregion

        #region Private Helper methods
        /// <summary>
        /// Builds a .NET number format with the given number of decimals: 3 gives "0.000", 0 or
        /// less gives "0".
        /// </summary>
        private static string PrecisionToFormat(int precision)
        {
            var sb = new StringBuilder();
            sb.Append("0");
            if (precision > 0)
            {
                sb.Append(".");
            }
            for (int i = 0; i < precision; i++)
            {
                sb.Append("0");
            }
            return sb.ToString();
        }
        #endregion

        #region Other Helper methods
        /// <summary>
        /// With no subscriber the arguments are left as constructed, so callers then read whatever
        /// Result the arguments start with.
        /// </summary>
        private void OnValidationRequest(MruGeometryValidationEventArgs e)
        {
            if (ValidationRequest != null)
                ValidationRequest(this, e);
        }

        /// <summary>
        /// Releases the icon cloned in the constructor.
        /// </summary>
        private void OnViewDisposed(object sender, EventArgs e)
        {
            if (_errorIcon != null)
                _errorIcon.Dispose();
        }

        private void SetError(Control control, string message)
        {
            // Puts back the saved error icon, which SetWarning may have replaced, and lets it
            // blink when the message differs.
            errorProvider.Icon = CaldeviaIcons.GetIcon(_errorIcon);
            errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            errorProvider.SetError(control, message);
        }

        private void SetWarning(Control control, string message)
        {
            // Warnings use their own icon and never blink, so they look different from errors.
            errorProvider.Icon = CaldeviaIcons.GetIcon(Resources.warn);
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.SetError(control, message);
        }

        /// <summary>
        /// An empty message removes the provider's mark from the control.
        /// </summary>
        private void ResetError(Control control)
        {
            errorProvider.SetError(control, string.Empty);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes errorProvider, which was created with that
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-created components that need disposing; ErrorProvider is
        /// registered in it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CaldeviaGroupBox mruLocationPanel;
        private CaldeviaLimitedTextBox mruPosX;
        private CaldeviaLabel caldeviaLabel2;
        private CaldeviaLimitedTextBox mruPosZ;
        private CaldeviaLabel positionZUnit;
        private CaldeviaLimitedTextBox mruPosY;
        private CaldeviaLabel positionYUnit;
        private CaldeviaLabel caldeviaLabel6;
        private CaldeviaLabel caldeviaLabel4;
        private CaldeviaLabel positionXUnit;
        private CaldeviaGroupBox grpMountingAngles;
        private CaldeviaLimitedTextBox mountAngRoll;
        private CaldeviaLimitedTextBox mountAngPitch;
        private CaldeviaLabel caldeviaLabel10;
        private CaldeviaLimitedTextBox mountAngYaw;
        private CaldeviaLabel rollUnit;
        private CaldeviaLabel yawUnit;
        private CaldeviaLabel caldeviaLabel12;
        private CaldeviaLabel pitchUnit;
        private CaldeviaLabel caldeviaLabel13;
        private CaldeviaButton automountWizBtn;
        private CaldeviaGroupBox grpPhysicalMount;
        private CaldeviaGroupBox mruDetails;
        private CaldeviaListBox unitList;
        private CaldeviaLabel caldeviaLabel17;
        private PictureBox mruPicture;
        private ErrorProvider errorProvider;
        private CaldeviaLabel lblMruType;
        private CaldeviaComboBox cboMRUType;
        private CaldeviaGroupBox grpMruReferenceArm;
        private CaldeviaLimitedTextBox mruCgArmX;
        private CaldeviaLimitedTextBox mruCgArmY;
        private CaldeviaLimitedTextBox mruCgArmZ;
        private CaldeviaLabel armZUnit;
        private CaldeviaLabel armYUnit;
        private CaldeviaLabel caldeviaLabel7;
        private CaldeviaLabel caldeviaLabel11;
        private CaldeviaLabel armXUnit;
        private CaldeviaLabel caldeviaLabel15;
        private CaldeviaScrollPanel pnlScrollGeometryData;
        /// <summary>
        /// Two columns at 60/40 percent and three rows: location and details on top, the lever arm
        /// and physical mount next, and mounting angles at the bottom.
        /// </summary>
        private TableLayoutPanel tblGeometryData;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mruLocationPanel = new CaldeviaGroupBox();
            this.mruPosX = new CaldeviaLimitedTextBox();
            this.mruPosY = new CaldeviaLimitedTextBox();
            this.mruPosZ = new CaldeviaLimitedTextBox();
            this.positionZUnit = new CaldeviaLabel();
            this.positionYUnit = new CaldeviaLabel();
            this.caldeviaLabel6 = new CaldeviaLabel();
            this.caldeviaLabel4 = new CaldeviaLabel();
            this.positionXUnit = new CaldeviaLabel();
            this.caldeviaLabel2 = new CaldeviaLabel();
            this.grpMountingAngles = new CaldeviaGroupBox();
            this.automountWizBtn = new CaldeviaButton();
            this.mountAngRoll = new CaldeviaLimitedTextBox();
            this.mountAngPitch = new CaldeviaLimitedTextBox();
            this.caldeviaLabel13 = new CaldeviaLabel();
            this.caldeviaLabel10 = new CaldeviaLabel();
            this.pitchUnit = new CaldeviaLabel();
            this.mountAngYaw = new CaldeviaLimitedTextBox();
            this.caldeviaLabel12 = new CaldeviaLabel();
            this.rollUnit = new CaldeviaLabel();
            this.yawUnit = new CaldeviaLabel();
            this.grpPhysicalMount = new CaldeviaGroupBox();
            this.lblMruType = new CaldeviaLabel();
            this.mruPicture = new PictureBox();
            this.cboMRUType = new CaldeviaComboBox();
            this.mruDetails = new CaldeviaGroupBox();
            this.unitList = new CaldeviaListBox();
            this.caldeviaLabel17 = new CaldeviaLabel();
            this.errorProvider = new ErrorProvider(this.components);
            this.grpMruReferenceArm = new CaldeviaGroupBox();
            this.mruCgArmX = new CaldeviaLimitedTextBox();
            this.mruCgArmY = new CaldeviaLimitedTextBox();
            this.mruCgArmZ = new CaldeviaLimitedTextBox();
            this.armZUnit = new CaldeviaLabel();
            this.armYUnit = new CaldeviaLabel();
            this.caldeviaLabel7 = new CaldeviaLabel();
            this.caldeviaLabel11 = new CaldeviaLabel();
            this.armXUnit = new CaldeviaLabel();
            this.caldeviaLabel15 = new CaldeviaLabel();
            this.tblGeometryData = new TableLayoutPanel();
            this.pnlScrollGeometryData = new CaldeviaScrollPanel();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.mruLocationPanel.SuspendLayout();
            this.grpMountingAngles.SuspendLayout();
            this.grpPhysicalMount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mruPicture)).BeginInit();
            this.mruDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.grpMruReferenceArm.SuspendLayout();
            this.tblGeometryData.SuspendLayout();
            this.pnlScrollGeometryData.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.FixedPanel = FixedPanel.Panel2;
            this.splitContainer.Panel2.AutoScroll = true;
            this.splitContainer.Panel2.Controls.Add(this.pnlScrollGeometryData);
            this.splitContainer.Size = new Size(798, 565);
            this.splitContainer.SplitterDistance = 225;
            // 
            // mruLocationPanel
            // 
            this.mruLocationPanel.Controls.Add(this.mruPosX);
            this.mruLocationPanel.Controls.Add(this.mruPosY);
            this.mruLocationPanel.Controls.Add(this.mruPosZ);
            this.mruLocationPanel.Controls.Add(this.positionZUnit);
            this.mruLocationPanel.Controls.Add(this.positionYUnit);
            this.mruLocationPanel.Controls.Add(this.caldeviaLabel6);
            this.mruLocationPanel.Controls.Add(this.caldeviaLabel4);
            this.mruLocationPanel.Controls.Add(this.positionXUnit);
            this.mruLocationPanel.Controls.Add(this.caldeviaLabel2);
            this.mruLocationPanel.Dock = DockStyle.Fill;
            this.mruLocationPanel.FontType = CaldeviaFontTypes.Normal;
            this.mruLocationPanel.Location = new Point(3, 3);
            this.mruLocationPanel.Name = "mruLocationPanel";
            this.mruLocationPanel.Size = new Size(462, 96);
            this.mruLocationPanel.TabIndex = 0;
            this.mruLocationPanel.TabStop = false;
            this.mruLocationPanel.Text = "Sensor location (from Origin)";
            // 
            // mruPosX
            // 
            this.mruPosX.BackColor = Color.White;
            this.mruPosX.EnterAsTab = true;
            this.mruPosX.Font = new Font("Arial", 9F);
            this.mruPosX.FontType = CaldeviaFontTypes.Normal;
            this.mruPosX.ForeColor = Color.Black;
            this.mruPosX.Location = new Point(37, 36);
            this.mruPosX.MaxLength = 10;
            this.mruPosX.Name = "mruPosX";
            this.mruPosX.RegexPattern = "^[-\\.\\d]$";
            this.mruPosX.Size = new Size(54, 21);
            this.mruPosX.TabIndex = 2;
            this.mruPosX.TextAlign = HorizontalAlignment.Right;
            this.mruPosX.TextChanged += new EventHandler(this.OnMruLocationXChanged);
            this.mruPosX.Validating += new CancelEventHandler(this.OnMruXValidating);
            // 
            // mruPosY
            // 
            this.mruPosY.BackColor = Color.White;
            this.mruPosY.EnterAsTab = true;
            this.mruPosY.Font = new Font("Arial", 9F);
            this.mruPosY.FontType = CaldeviaFontTypes.Normal;
            this.mruPosY.ForeColor = Color.Black;
            this.mruPosY.Location = new Point(147, 36);
            this.mruPosY.MaxLength = 10;
            this.mruPosY.Name = "mruPosY";
            this.mruPosY.RegexPattern = "^[-\\.\\d]$";
            this.mruPosY.Size = new Size(54, 21);
            this.mruPosY.TabIndex = 3;
            this.mruPosY.TextAlign = HorizontalAlignment.Right;
            this.mruPosY.TextChanged += new EventHandler(this.OnMruLocationYChanged);
            this.mruPosY.Validating += new CancelEventHandler(this.OnMruYValidating);
            // 
            // mruPosZ
            // 
            this.mruPosZ.BackColor = Color.White;
            this.mruPosZ.EnterAsTab = true;
            this.mruPosZ.Font = new Font("Arial", 9F);
            this.mruPosZ.FontType = CaldeviaFontTypes.Normal;
            this.mruPosZ.ForeColor = Color.Black;
            this.mruPosZ.Location = new Point(259, 36);
            this.mruPosZ.MaxLength = 10;
            this.mruPosZ.Name = "mruPosZ";
            this.mruPosZ.RegexPattern = "^[-\\.\\d]$";
            this.mruPosZ.Size = new Size(54, 21);
            this.mruPosZ.TabIndex = 4;
            this.mruPosZ.TextAlign = HorizontalAlignment.Right;
            this.mruPosZ.TextChanged += new EventHandler(this.OnMruLocationZChanged);
            this.mruPosZ.Validating += new CancelEventHandler(this.OnMruZValidating);
            // 
            // positionZUnit
            // 
            this.positionZUnit.AutoSize = true;
            this.positionZUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.positionZUnit.FontColour = CaldeviaColourTypes.Text;
            this.positionZUnit.FontType = CaldeviaFontTypes.Normal;
            this.positionZUnit.ForeColor = Color.Black;
            this.positionZUnit.Location = new Point(317, 39);
            this.positionZUnit.Name = "positionZUnit";
            this.positionZUnit.Size = new Size(18, 15);
            this.positionZUnit.TabIndex = 1;
            this.positionZUnit.Text = "m";
            this.positionZUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // positionYUnit
            // 
            this.positionYUnit.AutoSize = true;
            this.positionYUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.positionYUnit.FontColour = CaldeviaColourTypes.Text;
            this.positionYUnit.FontType = CaldeviaFontTypes.Normal;
            this.positionYUnit.ForeColor = Color.Black;
            this.positionYUnit.Location = new Point(204, 39);
            this.positionYUnit.Name = "positionYUnit";
            this.positionYUnit.Size = new Size(18, 15);
            this.positionYUnit.TabIndex = 1;
            this.positionYUnit.Text = "m";
            this.positionYUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // caldeviaLabel6
            // 
            this.caldeviaLabel6.AutoSize = true;
            this.caldeviaLabel6.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel6.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel6.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel6.ForeColor = Color.Black;
            this.caldeviaLabel6.Location = new Point(241, 39);
            this.caldeviaLabel6.Name = "caldeviaLabel6";
            this.caldeviaLabel6.Size = new Size(14, 15);
            this.caldeviaLabel6.TabIndex = 1;
            this.caldeviaLabel6.Text = "Z";
            this.caldeviaLabel6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // caldeviaLabel4
            // 
            this.caldeviaLabel4.AutoSize = true;
            this.caldeviaLabel4.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel4.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel4.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel4.ForeColor = Color.Black;
            this.caldeviaLabel4.Location = new Point(128, 39);
            this.caldeviaLabel4.Name = "caldeviaLabel4";
            this.caldeviaLabel4.Size = new Size(14, 15);
            this.caldeviaLabel4.TabIndex = 1;
            this.caldeviaLabel4.Tag = "";
            this.caldeviaLabel4.Text = "Y";
            this.caldeviaLabel4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // positionXUnit
            // 
            this.positionXUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.positionXUnit.FontColour = CaldeviaColourTypes.Text;
            this.positionXUnit.FontType = CaldeviaFontTypes.Normal;
            this.positionXUnit.ForeColor = Color.Black;
            this.positionXUnit.Location = new Point(95, 37);
            this.positionXUnit.Name = "positionXUnit";
            this.positionXUnit.Size = new Size(18, 18);
            this.positionXUnit.TabIndex = 1;
            this.positionXUnit.Text = "m";
            this.positionXUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // caldeviaLabel2
            // 
            this.caldeviaLabel2.AutoSize = true;
            this.caldeviaLabel2.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel2.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel2.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel2.ForeColor = Color.Black;
            this.caldeviaLabel2.Location = new Point(19, 39);
            this.caldeviaLabel2.Name = "caldeviaLabel2";
            this.caldeviaLabel2.Size = new Size(14, 15);
            this.caldeviaLabel2.TabIndex = 1;
            this.caldeviaLabel2.Text = "X";
            this.caldeviaLabel2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // grpMountingAngles
            // 
            this.grpMountingAngles.Controls.Add(this.automountWizBtn);
            this.grpMountingAngles.Controls.Add(this.mountAngRoll);
            this.grpMountingAngles.Controls.Add(this.mountAngPitch);
            this.grpMountingAngles.Controls.Add(this.caldeviaLabel13);
            this.grpMountingAngles.Controls.Add(this.caldeviaLabel10);
            this.grpMountingAngles.Controls.Add(this.pitchUnit);
            this.grpMountingAngles.Controls.Add(this.mountAngYaw);
            this.grpMountingAngles.Controls.Add(this.caldeviaLabel12);
            this.grpMountingAngles.Controls.Add(this.rollUnit);
            this.grpMountingAngles.Controls.Add(this.yawUnit);
            this.grpMountingAngles.Dock = DockStyle.Fill;
            this.grpMountingAngles.FontType = CaldeviaFontTypes.Normal;
            this.grpMountingAngles.Location = new Point(3, 207);
            this.grpMountingAngles.Name = "grpMountingAngles";
            this.grpMountingAngles.Size = new Size(462, 101);
            this.grpMountingAngles.TabIndex = 1;
            this.grpMountingAngles.TabStop = false;
            this.grpMountingAngles.Text = "Mounting angles";
            // 
            // automountWizBtn
            // 
            this.automountWizBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.automountWizBtn.BackColor = Color.FromArgb(239, 239, 239);
            this.automountWizBtn.FontColour = CaldeviaColourTypes.Text;
            this.automountWizBtn.FontType = CaldeviaFontTypes.Normal;
            this.automountWizBtn.ForeColor = Color.Black;
            this.automountWizBtn.Location = new Point(314, 64);
            this.automountWizBtn.Name = "automountWizBtn";
            this.automountWizBtn.Pushed = false;
            this.automountWizBtn.Size = new Size(142, 31);
            this.automountWizBtn.TabIndex = 9;
            this.automountWizBtn.Text = "Mounting wizard";
            this.automountWizBtn.ToggleButton = false;
            this.automountWizBtn.UseVisualStyleBackColor = true;
            this.automountWizBtn.Click += new EventHandler(this.automountWizBtn_Click);
            // 
            // mountAngRoll
            // 
            this.mountAngRoll.BackColor = Color.White;
            this.mountAngRoll.EnterAsTab = true;
            this.mountAngRoll.Font = new Font("Arial", 9F);
            this.mountAngRoll.FontType = CaldeviaFontTypes.Normal;
            this.mountAngRoll.ForeColor = Color.Black;
            this.mountAngRoll.Location = new Point(37, 30);
            this.mountAngRoll.MaxLength = 10;
            this.mountAngRoll.Name = "mountAngRoll";
            this.mountAngRoll.RegexPattern = "^[-\\.\\d]$";
            this.mountAngRoll.Size = new Size(54, 21);
            this.mountAngRoll.TabIndex = 5;
            this.mountAngRoll.TextAlign = HorizontalAlignment.Right;
            this.mountAngRoll.TextChanged += new EventHandler(this.OnRollAngleChanged);
            this.mountAngRoll.Validating += new CancelEventHandler(this.OnAngleRollValidating);
            // 
            // mountAngPitch
            // 
            this.mountAngPitch.BackColor = Color.White;
            this.mountAngPitch.EnterAsTab = true;
            this.mountAngPitch.Font = new Font("Arial", 9F);
            this.mountAngPitch.FontType = CaldeviaFontTypes.Normal;
            this.mountAngPitch.ForeColor = Color.Black;
            this.mountAngPitch.Location = new Point(145, 30);
            this.mountAngPitch.MaxLength = 10;
            this.mountAngPitch.Name = "mountAngPitch";
            this.mountAngPitch.RegexPattern = "^[-\\.\\d]$";
            this.mountAngPitch.Size = new Size(54, 21);
            this.mountAngPitch.TabIndex = 6;
            this.mountAngPitch.TextAlign = HorizontalAlignment.Right;
            this.mountAngPitch.TextChanged += new EventHandler(this.OnPitchAngleChanged);
            this.mountAngPitch.Validating += new CancelEventHandler(this.OnAnglePitchValidating);
            // 
            // caldeviaLabel13
            // 
            this.caldeviaLabel13.AutoSize = true;
            this.caldeviaLabel13.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel13.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel13.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel13.ForeColor = Color.Black;
            this.caldeviaLabel13.Location = new Point(225, 33);
            this.caldeviaLabel13.Name = "caldeviaLabel13";
            this.caldeviaLabel13.Size = new Size(29, 15);
            this.caldeviaLabel13.TabIndex = 1;
            this.caldeviaLabel13.Text = "Yaw";
            this.caldeviaLabel13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // caldeviaLabel10
            // 
            this.caldeviaLabel10.AutoSize = true;
            this.caldeviaLabel10.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel10.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel10.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel10.ForeColor = Color.Black;
            this.caldeviaLabel10.Location = new Point(6, 33);
            this.caldeviaLabel10.Name = "caldeviaLabel10";
            this.caldeviaLabel10.Size = new Size(29, 15);
            this.caldeviaLabel10.TabIndex = 1;
            this.caldeviaLabel10.Text = "Roll";
            this.caldeviaLabel10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pitchUnit
            // 
            this.pitchUnit.AutoSize = true;
            this.pitchUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.pitchUnit.FontColour = CaldeviaColourTypes.Text;
            this.pitchUnit.FontType = CaldeviaFontTypes.Normal;
            this.pitchUnit.ForeColor = Color.Black;
            this.pitchUnit.Location = new Point(202, 33);
            this.pitchUnit.Name = "pitchUnit";
            this.pitchUnit.Size = new Size(12, 15);
            this.pitchUnit.TabIndex = 1;
            this.pitchUnit.Text = "°";
            this.pitchUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // mountAngYaw
            // 
            this.mountAngYaw.BackColor = Color.White;
            this.mountAngYaw.EnterAsTab = true;
            this.mountAngYaw.Font = new Font("Arial", 9F);
            this.mountAngYaw.FontType = CaldeviaFontTypes.Normal;
            this.mountAngYaw.ForeColor = Color.Black;
            this.mountAngYaw.Location = new Point(259, 30);
            this.mountAngYaw.MaxLength = 10;
            this.mountAngYaw.Name = "mountAngYaw";
            this.mountAngYaw.RegexPattern = "^[-\\.\\d]$";
            this.mountAngYaw.Size = new Size(54, 21);
            this.mountAngYaw.TabIndex = 7;
            this.mountAngYaw.TextAlign = HorizontalAlignment.Right;
            this.mountAngYaw.TextChanged += new EventHandler(this.OnYawAngleChanged);
            this.mountAngYaw.Validating += new CancelEventHandler(this.OnAngleYawValidating);
            // 
            // caldeviaLabel12
            // 
            this.caldeviaLabel12.AutoSize = true;
            this.caldeviaLabel12.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel12.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel12.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel12.ForeColor = Color.Black;
            this.caldeviaLabel12.Location = new Point(110, 33);
            this.caldeviaLabel12.Name = "caldeviaLabel12";
            this.caldeviaLabel12.Size = new Size(34, 15);
            this.caldeviaLabel12.TabIndex = 1;
            this.caldeviaLabel12.Tag = "";
            this.caldeviaLabel12.Text = "Pitch";
            this.caldeviaLabel12.TextAlign = ContentAlignment.MiddleRight;
            // 
            // rollUnit
            // 
            this.rollUnit.AutoSize = true;
            this.rollUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.rollUnit.FontColour = CaldeviaColourTypes.Text;
            this.rollUnit.FontType = CaldeviaFontTypes.Normal;
            this.rollUnit.ForeColor = Color.Black;
            this.rollUnit.Location = new Point(95, 33);
            this.rollUnit.Name = "rollUnit";
            this.rollUnit.Size = new Size(12, 15);
            this.rollUnit.TabIndex = 1;
            this.rollUnit.Text = "°";
            this.rollUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // yawUnit
            // 
            this.yawUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.yawUnit.FontColour = CaldeviaColourTypes.Text;
            this.yawUnit.FontType = CaldeviaFontTypes.Normal;
            this.yawUnit.ForeColor = Color.Black;
            this.yawUnit.Location = new Point(315, 33);
            this.yawUnit.Name = "yawUnit";
            this.yawUnit.Size = new Size(12, 15);
            this.yawUnit.TabIndex = 1;
            this.yawUnit.Text = "°";
            this.yawUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // grpPhysicalMount
            // 
            this.grpPhysicalMount.Controls.Add(this.lblMruType);
            this.grpPhysicalMount.Controls.Add(this.mruPicture);
            this.grpPhysicalMount.Controls.Add(this.cboMRUType);
            this.grpPhysicalMount.Dock = DockStyle.Fill;
            this.grpPhysicalMount.FontType = CaldeviaFontTypes.Normal;
            this.grpPhysicalMount.Location = new Point(471, 105);
            this.grpPhysicalMount.Name = "grpPhysicalMount";
            this.tblGeometryData.SetRowSpan(this.grpPhysicalMount, 2);
            this.grpPhysicalMount.Size = new Size(306, 203);
            this.grpPhysicalMount.TabIndex = 4;
            this.grpPhysicalMount.TabStop = false;
            this.grpPhysicalMount.Text = "Physical mount";
            // 
            // lblMruType
            // 
            this.lblMruType.AutoSize = true;
            this.lblMruType.BackColor = Color.FromArgb(239, 239, 239);
            this.lblMruType.FontColour = CaldeviaColourTypes.Text;
            this.lblMruType.FontType = CaldeviaFontTypes.Normal;
            this.lblMruType.ForeColor = Color.Black;
            this.lblMruType.Location = new Point(5, 22);
            this.lblMruType.Name = "lblMruType";
            this.lblMruType.Size = new Size(62, 15);
            this.lblMruType.TabIndex = 6;
            this.lblMruType.Text = "MRU Type";
            this.lblMruType.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // mruPicture
            // 
            this.mruPicture.BackColor = Color.Transparent;
            this.mruPicture.Image = Resources.MRU5_Aft_Port;
            this.mruPicture.Location = new Point(6, 52);
            this.mruPicture.Name = "mruPicture";
            this.mruPicture.Size = new Size(206, 142);
            this.mruPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            this.mruPicture.TabIndex = 0;
            this.mruPicture.TabStop = false;
            // 
            // cboMRUType
            // 
            this.cboMRUType.BackColor = Color.White;
            this.cboMRUType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMRUType.Font = new Font("Arial", 9F);
            this.cboMRUType.ForeColor = Color.Black;
            this.cboMRUType.FormattingEnabled = true;
            this.cboMRUType.Location = new Point(125, 19);
            this.cboMRUType.Name = "cboMRUType";
            this.cboMRUType.Size = new Size(89, 23);
            this.cboMRUType.TabIndex = 8;
            this.cboMRUType.SelectedIndexChanged += new EventHandler(this.cboMRUType_SelectedIndexChanged);
            // 
            // mruDetails
            // 
            this.mruDetails.Controls.Add(this.unitList);
            this.mruDetails.Controls.Add(this.caldeviaLabel17);
            this.mruDetails.Dock = DockStyle.Fill;
            this.mruDetails.FontType = CaldeviaFontTypes.Normal;
            this.mruDetails.Location = new Point(471, 3);
            this.mruDetails.Name = "mruDetails";
            this.mruDetails.Size = new Size(306, 96);
            this.mruDetails.TabIndex = 2;
            this.mruDetails.TabStop = false;
            this.mruDetails.Text = "Details";
            // 
            // unitList
            // 
            this.unitList.Font = new Font("Arial", 9F);
            this.unitList.FormattingEnabled = true;
            this.unitList.ItemHeight = 15;
            this.unitList.Location = new Point(74, 22);
            this.unitList.Name = "unitList";
            this.unitList.ScrollAlwaysVisible = true;
            this.unitList.SelectionMode = SelectionMode.One;
            this.unitList.Size = new Size(120, 49);
            this.unitList.TabIndex = 1;
            this.unitList.SelectedIndexChanged += new EventHandler(this.unitList_SelectedIndexChanged);
            // 
            // caldeviaLabel17
            // 
            this.caldeviaLabel17.AutoSize = true;
            this.caldeviaLabel17.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel17.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel17.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel17.ForeColor = Color.Black;
            this.caldeviaLabel17.Location = new Point(6, 22);
            this.caldeviaLabel17.Name = "caldeviaLabel17";
            this.caldeviaLabel17.Size = new Size(64, 15);
            this.caldeviaLabel17.TabIndex = 1;
            this.caldeviaLabel17.Text = "Select unit";
            this.caldeviaLabel17.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // grpMruReferenceArm
            // 
            this.grpMruReferenceArm.Controls.Add(this.mruCgArmX);
            this.grpMruReferenceArm.Controls.Add(this.mruCgArmY);
            this.grpMruReferenceArm.Controls.Add(this.mruCgArmZ);
            this.grpMruReferenceArm.Controls.Add(this.armZUnit);
            this.grpMruReferenceArm.Controls.Add(this.armYUnit);
            this.grpMruReferenceArm.Controls.Add(this.caldeviaLabel7);
            this.grpMruReferenceArm.Controls.Add(this.caldeviaLabel11);
            this.grpMruReferenceArm.Controls.Add(this.armXUnit);
            this.grpMruReferenceArm.Controls.Add(this.caldeviaLabel15);
            this.grpMruReferenceArm.Dock = DockStyle.Fill;
            this.grpMruReferenceArm.FontType = CaldeviaFontTypes.Normal;
            this.grpMruReferenceArm.Location = new Point(3, 105);
            this.grpMruReferenceArm.Name = "grpMruReferenceArm";
            this.grpMruReferenceArm.Size = new Size(462, 96);
            this.grpMruReferenceArm.TabIndex = 3;
            this.grpMruReferenceArm.TabStop = false;
            this.grpMruReferenceArm.Text = "Lever arm from sensor to CG";
            this.grpMruReferenceArm.Visible = false;
            // 
            // mruCgArmX
            // 
            this.mruCgArmX.BackColor = Color.FromArgb(239, 239, 239);
            this.mruCgArmX.Enabled = false;
            this.mruCgArmX.EnterAsTab = true;
            this.mruCgArmX.Font = new Font("Arial", 9F);
            this.mruCgArmX.FontType = CaldeviaFontTypes.Normal;
            this.mruCgArmX.ForeColor = Color.Black;
            this.mruCgArmX.Location = new Point(37, 36);
            this.mruCgArmX.MaxLength = 10;
            this.mruCgArmX.Name = "mruCgArmX";
            this.mruCgArmX.ReadOnly = true;
            this.mruCgArmX.RegexPattern = "^[-\\.\\d]$";
            this.mruCgArmX.Size = new Size(54, 21);
            this.mruCgArmX.TabIndex = 0;
            this.mruCgArmX.TextAlign = HorizontalAlignment.Right;
            // 
            // mruCgArmY
            // 
            this.mruCgArmY.BackColor = Color.FromArgb(239, 239, 239);
            this.mruCgArmY.Enabled = false;
            this.mruCgArmY.EnterAsTab = true;
            this.mruCgArmY.Font = new Font("Arial", 9F);
            this.mruCgArmY.FontType = CaldeviaFontTypes.Normal;
            this.mruCgArmY.ForeColor = Color.Black;
            this.mruCgArmY.Location = new Point(147, 36);
            this.mruCgArmY.MaxLength = 10;
            this.mruCgArmY.Name = "mruCgArmY";
            this.mruCgArmY.ReadOnly = true;
            this.mruCgArmY.RegexPattern = "^[-\\.\\d]$";
            this.mruCgArmY.Size = new Size(54, 21);
            this.mruCgArmY.TabIndex = 1;
            this.mruCgArmY.TextAlign = HorizontalAlignment.Right;
            // 
            // mruCgArmZ
            // 
            this.mruCgArmZ.BackColor = Color.FromArgb(239, 239, 239);
            this.mruCgArmZ.Enabled = false;
            this.mruCgArmZ.EnterAsTab = true;
            this.mruCgArmZ.Font = new Font("Arial", 9F);
            this.mruCgArmZ.FontType = CaldeviaFontTypes.Normal;
            this.mruCgArmZ.ForeColor = Color.Black;
            this.mruCgArmZ.Location = new Point(259, 39);
            this.mruCgArmZ.MaxLength = 10;
            this.mruCgArmZ.Name = "mruCgArmZ";
            this.mruCgArmZ.ReadOnly = true;
            this.mruCgArmZ.RegexPattern = "^[-\\.\\d]$";
            this.mruCgArmZ.Size = new Size(54, 21);
            this.mruCgArmZ.TabIndex = 2;
            this.mruCgArmZ.TextAlign = HorizontalAlignment.Right;
            // 
            // armZUnit
            // 
            this.armZUnit.AutoSize = true;
            this.armZUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.armZUnit.FontColour = CaldeviaColourTypes.Text;
            this.armZUnit.FontType = CaldeviaFontTypes.Normal;
            this.armZUnit.ForeColor = Color.Black;
            this.armZUnit.Location = new Point(317, 42);
            this.armZUnit.Name = "armZUnit";
            this.armZUnit.Size = new Size(18, 15);
            this.armZUnit.TabIndex = 1;
            this.armZUnit.Text = "m";
            this.armZUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // armYUnit
            // 
            this.armYUnit.AutoSize = true;
            this.armYUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.armYUnit.FontColour = CaldeviaColourTypes.Text;
            this.armYUnit.FontType = CaldeviaFontTypes.Normal;
            this.armYUnit.ForeColor = Color.Black;
            this.armYUnit.Location = new Point(204, 39);
            this.armYUnit.Name = "armYUnit";
            this.armYUnit.Size = new Size(18, 15);
            this.armYUnit.TabIndex = 1;
            this.armYUnit.Text = "m";
            this.armYUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // caldeviaLabel7
            // 
            this.caldeviaLabel7.AutoSize = true;
            this.caldeviaLabel7.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel7.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel7.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel7.ForeColor = Color.Black;
            this.caldeviaLabel7.Location = new Point(241, 42);
            this.caldeviaLabel7.Name = "caldeviaLabel7";
            this.caldeviaLabel7.Size = new Size(14, 15);
            this.caldeviaLabel7.TabIndex = 1;
            this.caldeviaLabel7.Text = "Z";
            this.caldeviaLabel7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // caldeviaLabel11
            // 
            this.caldeviaLabel11.AutoSize = true;
            this.caldeviaLabel11.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel11.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel11.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel11.ForeColor = Color.Black;
            this.caldeviaLabel11.Location = new Point(128, 39);
            this.caldeviaLabel11.Name = "caldeviaLabel11";
            this.caldeviaLabel11.Size = new Size(14, 15);
            this.caldeviaLabel11.TabIndex = 1;
            this.caldeviaLabel11.Tag = "";
            this.caldeviaLabel11.Text = "Y";
            this.caldeviaLabel11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // armXUnit
            // 
            this.armXUnit.AutoSize = true;
            this.armXUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.armXUnit.FontColour = CaldeviaColourTypes.Text;
            this.armXUnit.FontType = CaldeviaFontTypes.Normal;
            this.armXUnit.ForeColor = Color.Black;
            this.armXUnit.Location = new Point(95, 39);
            this.armXUnit.Name = "armXUnit";
            this.armXUnit.Size = new Size(18, 15);
            this.armXUnit.TabIndex = 1;
            this.armXUnit.Text = "m";
            this.armXUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // caldeviaLabel15
            // 
            this.caldeviaLabel15.AutoSize = true;
            this.caldeviaLabel15.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel15.FontColour = CaldeviaColourTypes.Text;
            this.caldeviaLabel15.FontType = CaldeviaFontTypes.Normal;
            this.caldeviaLabel15.ForeColor = Color.Black;
            this.caldeviaLabel15.Location = new Point(19, 39);
            this.caldeviaLabel15.Name = "caldeviaLabel15";
            this.caldeviaLabel15.Size = new Size(14, 15);
            this.caldeviaLabel15.TabIndex = 1;
            this.caldeviaLabel15.Text = "X";
            this.caldeviaLabel15.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tblGeometryData
            // 
            this.tblGeometryData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tblGeometryData.AutoScroll = true;
            this.tblGeometryData.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tblGeometryData.ColumnCount = 2;
            this.tblGeometryData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tblGeometryData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tblGeometryData.Controls.Add(this.mruLocationPanel, 0, 0);
            this.tblGeometryData.Controls.Add(this.mruDetails, 1, 0);
            this.tblGeometryData.Controls.Add(this.grpMruReferenceArm, 0, 1);
            this.tblGeometryData.Controls.Add(this.grpMountingAngles, 0, 2);
            this.tblGeometryData.Controls.Add(this.grpPhysicalMount, 1, 1);
            this.tblGeometryData.Location = new Point(4, 0);
            this.tblGeometryData.MinimumSize = new Size(500, 300);
            this.tblGeometryData.Name = "tblGeometryData";
            this.tblGeometryData.RowCount = 3;
            this.tblGeometryData.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            this.tblGeometryData.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            this.tblGeometryData.RowStyles.Add(new RowStyle(SizeType.Percent, 34F));
            this.tblGeometryData.Size = new Size(780, 311);
            this.tblGeometryData.TabIndex = 5;
            // 
            // pnlScrollGeometryData
            // 
            this.pnlScrollGeometryData.AutoPositionControls = true;
            this.pnlScrollGeometryData.AutoScroll = true;
            this.pnlScrollGeometryData.Controls.Add(this.tblGeometryData);
            this.pnlScrollGeometryData.Dock = DockStyle.Fill;
            this.pnlScrollGeometryData.Location = new Point(0, 0);
            this.pnlScrollGeometryData.MinimumSize = new Size(500, 300);
            this.pnlScrollGeometryData.Name = "pnlScrollGeometryData";
            this.pnlScrollGeometryData.Size = new Size(798, 336);
            this.pnlScrollGeometryData.TabIndex = 6;
            // 
            // MRUGeometryView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "MRUGeometryView";
            this.ShowEquipmentVisible = true;
            this.ShowMonitoringPointsVisible = true;
            this.ShowSensorsVisible = true;
            this.Size = new Size(798, 565);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.mruLocationPanel.ResumeLayout(false);
            this.mruLocationPanel.PerformLayout();
            this.grpMountingAngles.ResumeLayout(false);
            this.grpMountingAngles.PerformLayout();
            this.grpPhysicalMount.ResumeLayout(false);
            this.grpPhysicalMount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mruPicture)).EndInit();
            this.mruDetails.ResumeLayout(false);
            this.mruDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.grpMruReferenceArm.ResumeLayout(false);
            this.grpMruReferenceArm.PerformLayout();
            this.tblGeometryData.ResumeLayout(false);
            this.pnlScrollGeometryData.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
} 

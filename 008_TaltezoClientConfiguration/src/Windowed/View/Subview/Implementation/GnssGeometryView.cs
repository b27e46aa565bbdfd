/*
 * Shows the vessel drawing with its GNSS antennas next to a list box of the same antennas, and
 * keeps the selection of the two in step. Antennas must be loaded primary first, because each
 * secondary is built relative to the latest primary. When the user edits a secondary's offsets,
 * the view raises a location request and moves the antenna to the location that the handler writes
 * back. When the user edits the position, it raises the reverse request and takes the offsets from
 * the handler. Either path ends in an equipment-change report. A shared _updating flag marks
 * writes made by code, so that the change handlers do not treat them as user edits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The GNSS antenna geometry screen: the vessel with its GNSS antennas, a list of the antennas, the
    /// antenna type, and for a secondary antenna its offset to the primary one (baseline length,
    /// heading offset, height difference) or its position, the MRU to GNSS lever arm and the antenna
    /// calibration wizard. Offsets and positions are turned into each other by the controller.
    /// </summary>
    public class GnssGeometryView : BaseVesselView, IGnssGeometryView
    {
        private readonly DirtyValue<string> _antennaType = new DirtyValue<string>(string.Empty);
        private readonly CaldeviaListBox _antennaList = new CaldeviaListBox { SelectionMode = SelectionMode.One };
        private readonly CaldeviaTextBox _antennaTypeBox = new CaldeviaTextBox();
        private readonly CaldeviaLabel _antennaTypeLabel = new CaldeviaLabel { Text = "Antenna type", AutoSize = true };
        private readonly CaldeviaGroupBox _secondaryGroup = new CaldeviaGroupBox { Text = "Secondary antenna" };
        private readonly CaldeviaTextBox _baseline = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _headingOffset = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _heightDifference = new CaldeviaTextBox();
        private readonly CaldeviaCheckBox _beamMounted = new CaldeviaCheckBox { Text = "Beam mounted", AutoSize = true };
        private readonly CaldeviaTextBox[] _position = { new CaldeviaTextBox(), new CaldeviaTextBox(), new CaldeviaTextBox() };
        private readonly CaldeviaGroupBox _leverArmGroup = new CaldeviaGroupBox { Text = "MRU to GNSS lever arm [m]" };
        private readonly CaldeviaTextBox[] _leverArm = { new CaldeviaTextBox(), new CaldeviaTextBox(), new CaldeviaTextBox() };
        private readonly CaldeviaButton _calibrate = new CaldeviaButton { Text = "Calibrate...", Width = 100 };
        private readonly CaldeviaLabel _headingLinkInfo = new CaldeviaLabel { Text = "The secondary antenna belongs to the heading link", AutoSize = true, Visible = false };
        /// <summary>
        /// The antenna most recently added as anything other than a placed secondary. Each
        /// secondary added after it is created relative to it. It is reset by Clear so that a
        /// reload starts without one.
        /// </summary>
        private GnssAntennaViewObject _primary;
        /// <summary>
        /// Set only while code writes into a control (SetText and ShowOffsets). The text, check and
        /// validation handlers return early while it is set, so a value shown by the controller is
        /// not reported back as an edit.
        /// </summary>
        private bool _updating;

        public event EventHandler<ItemIdEventArgs> StartCalibrationWizardEvent;
        /// <summary>
        /// The handler is expected to write the computed location into the args. RequestLocation
        /// treats a NaN X as no result.
        /// </summary>
        public event EventHandler<SecondaryGnssSensorLocationCalculationRequestEventArgs> SecondaryGnssSensorCalculationRequest;
        /// <summary>
        /// The handler is expected to fill in baseline length, orientation and height difference.
        /// OnPositionEdited treats a NaN baseline length as a rejected position.
        /// </summary>
        public event EventHandler<SecondaryGnssSensorOffsetCalculationRequestEventArgs> SecondaryGnssSensorReverseCalculationRequest;
        public event EventHandler<ItemIdEventArgs> AntennaSelectionChanged;

        public GnssGeometryView()
        {
            ShowToolBar = false;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            _antennaList.Width = 220;
            _antennaList.Height = 80;
            _antennaList.DisplayMember = "Name";
            _antennaList.SelectedIndexChanged += OnAntennaListSelectionChanged;
            _antennaTypeBox.TextChanged += (s, e) => { if (!_updating) { _antennaType.Value = _antennaTypeBox.Text; RaiseDataChangedEvent(); } };
            _antennaType.InitialValueChanged += (s, e) => SetText(_antennaTypeBox, _antennaType.Value);

            var offsets = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            AddRow(offsets, "Baseline length [m]", _baseline);
            AddRow(offsets, "Heading offset [deg]", _headingOffset);
            AddRow(offsets, "Height difference [m]", _heightDifference);
            AddRow(offsets, "Position X [m]", _position[0]);
            AddRow(offsets, "Position Y [m]", _position[1]);
            AddRow(offsets, "Position Z [m]", _position[2]);
            offsets.Controls.Add(_beamMounted);
            offsets.Controls.Add(_calibrate);
            _secondaryGroup.Controls.Add(offsets);
            _secondaryGroup.Size = new Size(240, 230);
            // Offsets and positions are applied on Validated, when focus leaves the box, rather
            // than on every keystroke, so a half-typed number is never parsed and sent on.
            foreach (var box in new[] { _baseline, _headingOffset, _heightDifference })
                box.Validated += OnOffsetEdited;
            foreach (var box in _position)
                box.Validated += OnPositionEdited;
            _beamMounted.CheckedChanged += OnBeamMountedChanged;
            _calibrate.Click += OnCalibrateClick;

            var leverArm = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            AddRow(leverArm, "X", _leverArm[0]);
            AddRow(leverArm, "Y", _leverArm[1]);
            AddRow(leverArm, "Z", _leverArm[2]);
            _leverArmGroup.Controls.Add(leverArm);
            _leverArmGroup.Size = new Size(240, 110);
            foreach (var box in _leverArm)
                box.Validated += (s, e) => { if (!_updating && Edited(s)) RaiseDataChangedEvent(); };

            panel.Controls.AddRange(new Control[] { _antennaList, _antennaTypeLabel, _antennaTypeBox, _secondaryGroup, _headingLinkInfo, _leverArmGroup });
            splitContainer.Panel2.Controls.Add(panel);
            // Brings the panel to the front of anything else already placed in the split
            // container's second pane.
            panel.BringToFront();
        }

        private static void AddRow(TableLayoutPanel table, string label, Control box)
        {
            table.Controls.Add(new CaldeviaLabel { Text = label, AutoSize = true });
            table.Controls.Add(box);
        }

        /// <summary>
        /// Wraps a programmatic text write in the _updating flag, so the box's change and
        /// validation handlers ignore it.
        /// </summary>
        private void SetText(TextBox box, string text)
        {
            _updating = true;
            box.Text = text;
            _updating = false;
        }

        /// <summary>
        /// Writes three decimals, for example 1.5 becomes "1.500". Every number box in this view is
        /// filled through this format.
        /// </summary>
        private static string Format(float value)
        {
            return ENFormat.DoubleToString(value, "0.000");
        }

        /// <summary>Whether the user changed the box's text since it was shown (focus leaving an unedited box changes nothing).</summary>
        private static bool Edited(object box)
        {
            // Reads and clears TextBox.Modified, so a second validation with no new typing returns
            // false. The cast holds because only text boxes subscribe the handlers that call this.
            var text = (TextBox)box;
            bool edited = text.Modified;
            text.Modified = false;
            return edited;
        }

        private static float Parse(TextBox box)
        {
            // The parsed double is narrowed to float to match the view objects and PointF3D.
            return (float)ENFormat.StringToDouble(box.Text);
        }

        #region IGnssGeometryView
        public DirtyValue<string> AntennaType { get { return _antennaType; } }

        public bool ShowAntennaType
        {
            get { return _antennaTypeBox.Visible; }
            // The label and the box are hidden or shown together. The getter reads only the box.
            set { _antennaTypeBox.Visible = _antennaTypeLabel.Visible = value; }
        }

        public bool ShowHeadingLinkInfo
        {
            set { _headingLinkInfo.Visible = value; }
        }

        /// <summary>The selected secondary antenna's offsets as the controller gives them: baseline length, heading offset (radians), height difference.</summary>
        public PointF3D SecondaryAntennaPosition
        {
            // The heading box holds degrees and the property carries radians, so a box showing
            // "90.000" gives Y of about 1.5708. The setter converts the other way.
            get { return new PointF3D(Parse(_baseline), (float)Units.DegToRad(Parse(_headingOffset)), Parse(_heightDifference)); }
            set
            {
                SetText(_baseline, Format(value.X));
                SetText(_headingOffset, Format((float)Units.RadToDeg(value.Y)));
                SetText(_heightDifference, Format(value.Z));
            }
        }

        private PointF3D Position
        {
            // These are the X, Y and Z position boxes of the selected secondary, read and written
            // as one point.
            get { return new PointF3D(Parse(_position[0]), Parse(_position[1]), Parse(_position[2])); }
            set
            {
                SetText(_position[0], Format(value.X));
                SetText(_position[1], Format(value.Y));
                SetText(_position[2], Format(value.Z));
            }
        }

        public bool EnableAntennaOffsetPosition
        {
            get { return _position[0].Enabled; }
            // All three position boxes are switched together. The getter reports the X box as
            // representative.
            set { foreach (var box in _position) box.Enabled = value; }
        }

        public bool EnableAntennaBeamCheckBox
        {
            get { return _beamMounted.Enabled; }
            set { _beamMounted.Enabled = value; }
        }

        public bool OneAntennaConfiguration
        {
            // The meaning is inverted: true hides the whole secondary antenna group.
            get { return !_secondaryGroup.Visible; }
            set { _secondaryGroup.Visible = !value; }
        }

        public bool EnableMruToGnssLeverArmView
        {
            get { return _leverArmGroup.Visible; }
            set { _leverArmGroup.Visible = value; }
        }

        public PointF3D MruArmToGnssLocation
        {
            get { return new PointF3D(Parse(_leverArm[0]), Parse(_leverArm[1]), Parse(_leverArm[2])); }
            set
            {
                SetText(_leverArm[0], Format(value.X));
                SetText(_leverArm[1], Format(value.Y));
                SetText(_leverArm[2], Format(value.Z));
            }
        }

        public bool EnableCalibrationWizard
        {
            get { return _calibrate.Enabled; }
            set { _calibrate.Enabled = value; }
        }

        /// <summary>The antenna list is emptied with the drawing, before the antennas are loaded again.</summary>
        public override void Clear()
        {
            // The base class is cleared first, and then the list and the primary reference are
            // reset. A following AddGnssSensor for a secondary therefore cannot attach to an
            // antenna from the previous load.
            base.Clear();
            _antennaList.Items.Clear();
            _primary = null;
        }

        public Control GetContainer()
        {
            // Returns the control that hosts this view, or null while it has no parent.
            return Parent;
        }

        public void AddGnssSensor(int id, string name, EquipmentType type, PointF3D location, SizeF3D size, float direction,
                                  float baselineLength, float headingOffset, float heightDifference, bool beamMounted, bool selected)
        {
            // An id that is already loaded is ignored, even when the new call carries different
            // values.
            if (EquipmentDictionary.ContainsKey(id))
                return;
            IEquipmentViewObject viewObject;
            // A secondary that arrives before any primary is treated as a primary. Any antenna
            // that is not placed as a secondary replaces _primary, so later secondaries attach to
            // it.
            if (type == EquipmentType.GnssSecondaryAntenna && _primary != null)
            {
                // The heading offset is stored as given and later shown through RadToDeg in
                // ShowOffsets, so callers pass radians.
                var secondary = new GnssSecondaryAntennaViewObject(location, id, name, _primary, baselineLength, headingOffset, heightDifference);
                secondary.BeamMounted = beamMounted;
                viewObject = secondary;
            }
            else
            {
                _primary = new GnssAntennaViewObject(location, size, id, name);
                viewObject = _primary;
            }
            EquipmentDictionary.Add(id, viewObject);
            VesselShapeView.AddEquipmentObject(EquipmentScreenObjectFactory.CreateEquipment(viewObject, true));
            _antennaList.Items.Add(viewObject);
            // The first antenna loaded is selected by default. A later antenna loaded with
            // selected set takes the selection over.
            if (selected || _antennaList.Items.Count == 1)
                _antennaList.SelectedItem = viewObject;
        }

        /// <summary>The calibration result replaces the selected secondary antenna's offsets.</summary>
        public void ChangeSecondarySensorFromWizard(float baselineLenght, float headingOffset, float heightDifference)
        {
            // The result applies only when a secondary antenna is selected. Otherwise the call is
            // ignored.
            var secondary = SelectedEquipment as GnssSecondaryAntennaViewObject;
            if (secondary == null)
                return;
            secondary.BaselineLength = baselineLenght;
            secondary.HeadingOffset = headingOffset;
            secondary.HeightDifference = heightDifference;
            // The new offsets are shown first. RequestLocation then moves the antenna and reports
            // the change.
            ShowOffsets(secondary);
            RequestLocation(secondary);
        }
        #endregion

        #region Editing
        private void OnAntennaListSelectionChanged(object sender, EventArgs e)
        {
            var selected = _antennaList.SelectedItem as IEquipmentViewObject;
            // There is nothing to do when the list has no selection, for example right after
            // Clear.
            if (selected == null)
                return;
            // Passing the id to the base class keeps the drawing's selection in step with the
            // list.
            SelectedEquipmentId = selected.Id;
            var secondary = selected as GnssSecondaryAntennaViewObject;
            // For a primary, the group is disabled and its boxes keep the last secondary's values,
            // since ShowOffsets is not called.
            _secondaryGroup.Enabled = secondary != null;
            if (secondary != null)
                ShowOffsets(secondary);
            // The handler is copied to a local before the null check, so an unsubscribe in between
            // cannot leave a null to invoke.
            var handler = AntennaSelectionChanged;
            if (handler != null)
                handler(this, new ItemIdEventArgs(selected.Id));
        }

        protected override void OnEquipmentSelected(object sender, ItemIdEventArgs e)
        {
            base.OnEquipmentSelected(sender, e);
            IEquipmentViewObject selected;
            // Mirrors a selection made on the drawing into the list. The inequality check skips
            // reassigning the same item. Assigning a different one fires
            // OnAntennaListSelectionChanged, which sets SelectedEquipmentId and raises
            // AntennaSelectionChanged.
            if (EquipmentDictionary.TryGetValue(e.Id, out selected) && _antennaList.SelectedItem != selected)
                _antennaList.SelectedItem = selected;
        }

        private void ShowOffsets(GnssSecondaryAntennaViewObject secondary)
        {
            SetText(_baseline, Format(secondary.BaselineLength));
            // The stored heading offset is in radians, so 0.5236 is shown as "30.000".
            SetText(_headingOffset, Format((float)Units.RadToDeg(secondary.HeadingOffset)));
            SetText(_heightDifference, Format(secondary.HeightDifference));
            // The Checked write is guarded by hand, as SetText only handles text boxes. Without
            // the guard, OnBeamMountedChanged would report an unchanged antenna as edited.
            _updating = true;
            _beamMounted.Checked = secondary.BeamMounted;
            _updating = false;
            // Set last, so the position boxes show the object's current location.
            Position = secondary.Location;
        }

        /// <summary>New offsets move the secondary antenna to the location the controller computes; like a new position or beam mounting they reach the controller (and its model) as an equipment change.</summary>
        private void OnOffsetEdited(object sender, EventArgs e)
        {
            var secondary = SelectedEquipment as GnssSecondaryAntennaViewObject;
            // Through short-circuiting, Modified is read and cleared only once the other checks
            // pass.
            if (_updating || secondary == null || !Edited(sender))
                return;
            // All three boxes are read, not only the edited one, so the object always holds the
            // whole displayed set.
            secondary.BaselineLength = Parse(_baseline);
            secondary.HeadingOffset = (float)Units.DegToRad(Parse(_headingOffset));
            secondary.HeightDifference = Parse(_heightDifference);
            RequestLocation(secondary);
        }

        private void RequestLocation(GnssSecondaryAntennaViewObject secondary)
        {
            // The args carry the id and the offsets, with the heading in radians. The subscriber
            // writes the location into them during the synchronous call below.
            var args = new SecondaryGnssSensorLocationCalculationRequestEventArgs(secondary.Id, secondary.BaselineLength, secondary.HeadingOffset, secondary.HeightDifference);
            var handler = SecondaryGnssSensorCalculationRequest;
            if (handler != null)
                handler(this, args);
            if (!float.IsNaN(args.Location.X))
                MoveSecondary(secondary, args.Location);
            ProcessEquipmentChangedEvent(secondary);
        }

        /// <summary>A new position gives the secondary antenna the offsets the controller computes.</summary>
        private void OnPositionEdited(object sender, EventArgs e)
        {
            var secondary = SelectedEquipment as GnssSecondaryAntennaViewObject;
            if (_updating || secondary == null || !Edited(sender))
                return;
            // The position is taken from all three boxes at once.
            var args = new SecondaryGnssSensorOffsetCalculationRequestEventArgs(secondary.Id, Position);
            var handler = SecondaryGnssSensorReverseCalculationRequest;
            if (handler != null)
                handler(this, args);
            // A NaN baseline means the position was not accepted. ShowOffsets refills every box
            // from the unchanged object, including the position boxes, so the user's typing is
            // reverted.
            if (float.IsNaN(args.BaseLineLength))
            {
                ShowOffsets(secondary);
                return;
            }
            secondary.BaselineLength = args.BaseLineLength;
            // AntennaOrientation is stored without conversion, so it comes back in the same
            // radians as HeadingOffset.
            secondary.HeadingOffset = args.AntennaOrientation;
            secondary.HeightDifference = args.HeightDifference;
            // The antenna moves to the typed position itself, not to a recomputed one. ShowOffsets
            // then shows the offsets that came back.
            MoveSecondary(secondary, Position);
            ShowOffsets(secondary);
            ProcessEquipmentChangedEvent(secondary);
        }

        private void MoveSecondary(GnssSecondaryAntennaViewObject secondary, PointF3D location)
        {
            // The drawing object is redrawn at the new location and keeps its size, type, name,
            // direction and angle. The position boxes are then updated to match.
            UpdateEquipmentObject(location, secondary.Size, secondary.EquipmentType, secondary.Id, secondary.Name, secondary.Direction, secondary.Angle);
            Position = location;
        }

        private void OnBeamMountedChanged(object sender, EventArgs e)
        {
            var secondary = SelectedEquipment as GnssSecondaryAntennaViewObject;
            // Writes made by ShowOffsets are skipped, so only a user click reports a change.
            if (_updating || secondary == null)
                return;
            secondary.BeamMounted = _beamMounted.Checked;
            ProcessEquipmentChangedEvent(secondary);
        }

        private void OnCalibrateClick(object sender, EventArgs e)
        {
            var secondary = SelectedEquipment as GnssSecondaryAntennaViewObject;
            var handler = StartCalibrationWizardEvent;
            // The wizard starts only for a selected secondary antenna and only when someone is
            // subscribed.
            if (secondary != null && handler != null)
                handler(this, new ItemIdEventArgs(secondary.Id));
        }
        #endregion
    }
}

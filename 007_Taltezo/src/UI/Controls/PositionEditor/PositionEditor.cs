/*
 * Edits one geographic position in one of three field formats: degrees-minutes-seconds, degrees
 * with decimal minutes, or UTM northing, easting and zone. The position is stored internally in
 * WGS84. When the user types, text_TextChanged calls GetPosition, which parses the visible fields,
 * converts feet to metres when imperial units are on, and shifts the result from the editing datum
 * into WGS84; SetValue then stores it and raises ValueChanged. In the other direction,
 * ShowValue(true) shifts the stored WGS84 value into the editing datum and writes it back into the
 * fields. The shared updating flag is raised while fields are being written so that those writes
 * do not loop back through the text handlers. PositionContents must run after any change to
 * layout, format, altitude or units, so that the right fields are visible and sized and carry
 * matching number formats and limits.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Taltezo.UI.Forms;
using Taltezo.Services.GeoLib;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.PositionEditor
{
    /// <summary>
    /// WGS84 position control (Note: At the moment, does not hold precision and accuracy).
    /// </summary>
    public class PositionEditor : Panel
    {
        #region Style definitions

        /// <summary>
        /// Vertical puts the fields inside a captioned group box, one row per coordinate;
        /// Horizontal puts them all on one row directly on the panel, with no group.
        /// </summary>
        public enum PositionEditorLayout
        {
            Vertical,
            Horizontal
        }

        #endregion

        #region Layout constants
        /// <summary>
        /// Pixel sizes used by PositionContents, where each field starts Spacing pixels right of
        /// the previous one. With these values, a horizontal degrees-minutes-seconds row with
        /// altitude runs from the north combo at x=4 to the height box ending at x=490, giving a
        /// content width of 494.
        /// </summary>
        const int LabelWidth = 35;
        const int DegreeWidth = 35;
        const int MinuteWidth = 25;
        const int SecondWidth = 70;
        const int DecimalMinuteWidth = 90;
        const int HeightWidth = 60;
        const int HeightLWidth = 60;
        const int ZoneWidth = 30;
        const int ZoneLWidth = 45;
        const int Spacing = 4;
        #endregion

        #region Variables

        /// <summary>
        /// Size computed by each PositionContents pass and returned by GetPreferredSize; it stays
        /// empty until the first layout.
        /// </summary>
        Size currentsize = Size.Empty;
        /// <summary>
        /// Backing delegate for the ValueChanged event; raised by SetValue and by the Datum setter.
        /// </summary>
        private EventHandler valueChanged;
        private PositionFormat position_format;
        private bool read_only = false;
        private bool imperial_units = false;
        private bool show_altitude = true;
        private string caption;
        /// <summary>
        /// Starts at the enum's first member, Vertical, so the first PositionContents call moves
        /// the fields into the group box.
        /// </summary>
        PositionEditorLayout layout;
        /// <summary>
        /// Decimal counts passed to Sexagesimal when the decimal-minute (5) and decimal-second (2)
        /// formats are shown; a new count takes effect only on the next forced ShowValue.
        /// </summary>
        private int ndec_decmin = 5;
        private int ndec_decsec = 2;
        /// <summary>
        /// Stored value in WGS84 terms: GetPosition shifts into WGS84 before the value is stored,
        /// and ShowValue shifts it out again with fromWGS84 for display. Null means the fields form
        /// no usable position.
        /// </summary>
        private Geog position;

        /// <summary>
        /// Editing datum
        /// </summary>
        DatumType edit_datum;
        /// <summary>
        /// Shift from WGS-84
        /// </summary>
        private DatumShift toWGS84;
        /// <summary>
        /// Shift to WGS-84
        /// </summary>
        private DatumShift fromWGS84;
        /// <summary>
        /// Flag for updating position from datum change
        /// </summary>
        private bool updating = false;

        // Alternative way of presenting the UTM position:
        // With locked central merdians the 'false northing' is adjusted so that southern hemisphere positions aren't negative.
        private UTMOptions utm_options;

        #endregion

        #region Controls
        /// <summary>
        /// In UTM format, txtNorthDeg and txtEastDeg hold the northing and easting;
        /// PositionContents switches their number format, decimal flag and limits for each format.
        /// </summary>
        private CaldeviaNumberTextBox txtNorthDeg;
        private CaldeviaNumberTextBox txtNorthMin;
        private CaldeviaNumberTextBox txtNorthSec;
        private CaldeviaNumberTextBox txtEastDeg;
        private CaldeviaNumberTextBox txtEastMin;
        private CaldeviaNumberTextBox txtEastSec;
        private CaldeviaNumberTextBox txtHeight;
        private CaldeviaTextBox txtZone;
        private CaldeviaLabel lblZone;
        private CaldeviaComboBox cboNorth;
        private CaldeviaComboBox cboEast;
        private CaldeviaLabel lblHeight;
        private CaldeviaGroupBox grpEditor;
        private CaldeviaLabel lblCaption;
        private CaldeviaLabel lblEasting;
        private CaldeviaLabel lblNorthing;
        #endregion

        #region Constructor

        public PositionEditor()
        {
            // The UtmOptions setter later calls Copy on this held object rather than reassigning
            // the field.
            utm_options = Position.UTMOptions;
            caption = "Position";

            // The editing datum starts as the current datum. Both shift directions are built here
            // because GetPosition and ShowValue need them from the very first display onward.
            edit_datum = Taltezo.Services.GeoLib.Datum.CurrentDatum;
            fromWGS84 = DatumShiftFactory.GetDatumShift(DatumType.WGS84, edit_datum);
            toWGS84 = DatumShiftFactory.GetDatumShift(edit_datum, DatumType.WGS84);

            // Builds and places all child controls and performs the first read and display, so the
            // control is usable as soon as construction ends.
            InitializeControl();
        }

        #endregion

        /// <summary>
        /// Build controls
        /// </summary>
        private void InitializeControl()
        {
            // All number fields and the zone box share text_TextChanged, so editing any one of
            // them re-reads the whole position.
            txtNorthDeg = new CaldeviaNumberTextBox();
            txtNorthDeg.TextChanged += new EventHandler(text_TextChanged);
            // These formats and decimal flags are provisional: PositionContents overwrites them
            // for the active format, for example seconds become "00.00###".
            txtNorthDeg.NumberFormat = "00";

            txtNorthMin = new CaldeviaNumberTextBox();
            txtNorthMin.TextChanged += new EventHandler(text_TextChanged);
            txtNorthMin.NumberFormat = "00";

            txtNorthSec = new CaldeviaNumberTextBox();
            txtNorthSec.TextChanged += new EventHandler(text_TextChanged);
            txtNorthSec.DecimalNumber = true;
            txtNorthSec.NumberFormat = "0.00###";

            txtEastDeg = new CaldeviaNumberTextBox();
            txtEastDeg.TextChanged += new EventHandler(text_TextChanged);
            txtEastDeg.NumberFormat = "000";

            txtEastMin = new CaldeviaNumberTextBox();
            txtEastMin.TextChanged += new EventHandler(text_TextChanged);
            txtEastMin.NumberFormat = "00";

            txtEastSec = new CaldeviaNumberTextBox();
            txtEastSec.TextChanged += new EventHandler(text_TextChanged);
            txtEastSec.NumberFormat = "0.00###";
            txtEastSec.DecimalNumber = true;

            txtHeight = new CaldeviaNumberTextBox();
            txtHeight.TextChanged += new EventHandler(text_TextChanged);
            txtHeight.NumberFormat = "0.00#";
            txtHeight.Width = HeightWidth;
            txtHeight.DecimalNumber = true;

            // The zone box starts read-only. In UTM format, ShowValue makes it editable only when
            // the control is writable and no central meridian is locked.
            txtZone = new CaldeviaTextBox();
            txtZone.ReadOnly = true;
            txtZone.TextAlign = HorizontalAlignment.Right;
            txtZone.TextChanged += new EventHandler(text_TextChanged);
            txtZone.KeyPress += new KeyPressEventHandler(txtZone_KeyPress);
            txtZone.Size = new Size(ZoneWidth, txtNorthDeg.Height);

            cboNorth = new CaldeviaComboBox();
            cboNorth.DropDownStyle = ComboBoxStyle.DropDownList;
            // Splitting on a space gives two items: index 0 is N and index 1 is S. GetPosition
            // negates the latitude when index 1 is selected, and the same pairing of E and W
            // applies to cboEast below.
            cboNorth.Items.AddRange("N S".Split(" ".ToCharArray()));
            cboNorth.SelectedIndex = 0;
            cboNorth.Size = new Size(LabelWidth, txtNorthDeg.Height);
            cboNorth.SelectedIndexChanged += new EventHandler(ns_changed);
            // Both direction combos start disabled. The ReadOnly setter enables cboEast, while
            // PositionContents and ShowValue set cboNorth's state.
            cboNorth.Enabled = false;

            cboEast = new CaldeviaComboBox();
            cboEast.DropDownStyle = ComboBoxStyle.DropDownList;
            cboEast.Items.AddRange("E W".Split(" ".ToCharArray()));
            cboEast.SelectedIndex = 0;
            cboEast.Size = new Size(LabelWidth, txtEastDeg.Height);
            cboEast.SelectedIndexChanged += new EventHandler(ew_changed);
            cboEast.Enabled = false;

            lblCaption = new CaldeviaLabel();
            lblCaption.AutoSize = false;
            lblCaption.TextAlign = ContentAlignment.MiddleLeft;
            lblCaption.Size = new Size(HeightWidth, txtHeight.Height);
            lblCaption.Text = caption;

            // Vertical layout
            lblHeight = new CaldeviaLabel();
            // The unit shown in the label follows imperial_units, so it matches how txtHeight
            // values are converted in GetPosition and ShowValue.
            lblHeight.Text = String.Format("Height[{0}]:",
                imperial_units ? Taltezo.Services.Conversion.Distance.Unit(Taltezo.Services.i18n.DistanceUnit.Feet) :
                Taltezo.Services.Conversion.Distance.Unit(Taltezo.Services.i18n.DistanceUnit.Meters));
            lblHeight.AutoSize = false;
            lblHeight.TextAlign = ContentAlignment.MiddleLeft;
            lblHeight.Size = new Size(HeightWidth, txtHeight.Height);

            lblZone = new CaldeviaLabel();
            lblZone.Text = "Zone:";
            lblZone.AutoSize = false;
            lblZone.TextAlign = ContentAlignment.MiddleLeft;
            lblZone.Size = new Size(ZoneLWidth, txtZone.Height);

            lblEasting = new CaldeviaLabel();
            lblEasting.Text = "E ";
            lblEasting.AutoSize = false;
            lblEasting.TextAlign = ContentAlignment.MiddleLeft;
            lblEasting.Size = cboEast.Size;

            lblNorthing = new CaldeviaLabel();
            lblNorthing.Text = "N ";
            lblNorthing.AutoSize = false;
            lblNorthing.TextAlign = ContentAlignment.MiddleLeft;
            lblNorthing.Size = cboNorth.Size;


            // Degree, minute and second fields stay non-negative because the hemisphere is carried
            // by the combos; for example, 33 degrees south is entered as 33 with S selected.
            txtNorthDeg.MinValue = 0;
            txtNorthMin.MinValue = 0;
            txtNorthSec.MinValue = 0;
            txtEastDeg.MinValue = 0;
            txtEastMin.MinValue = 0;
            txtEastSec.MinValue = 0;
            // Height may be negative and is limited to plus or minus 99999999 in whichever unit is
            // displayed.
            txtHeight.MinValue = -99999999.0;
            txtHeight.MaxValue = 99999999.0;

            grpEditor = new CaldeviaGroupBox();

            // The fields are first added to the panel itself and the group box after them;
            // PositionContents then moves the fields between the panel and the group according to
            // the layout.
            AddControls(Controls);
            Controls.Add(grpEditor);

            // Layout runs before the first read so the fields already carry the active format,
            // decimal flags and limits; it also leaves updating cleared through ShowValue's
            // finally block.
            PositionContents();

            // Outside the designer, the starting value is read from the fields as they stand.
            // ShowValue(true) then writes it back, which clears every field if that read gives no
            // valid position.
            if (!DesignMode)
            {
                position = GetPosition();
            }

            ShowValue(true);
        }

        /// <summary>
        /// Width of the UTM northing and easting boxes. Feet figures have more digits than metre
        /// figures for the same position, so imperial uses 95 pixels instead of 85.
        /// </summary>
        private int UtmWidth
        {
            get
            {
                return imperial_units ? 95 : 85;
            }
        }

        /// <summary>
        /// Options for UTM coordinate presentation.
        /// </summary>
        public UTMOptions UtmOptions
        {
            get
            {
                return utm_options;
            }
            set
            {
                // Ignored in the designer, so design-time serialization cannot overwrite the held
                // options.
                if (DesignMode)
                    return;

                // The held options object is updated through Copy instead of having its reference
                // replaced.
                utm_options.Copy(value);

                // Only the UTM format depends on these options. An editable control keeps the
                // typed northing and easting and re-reads them under the new options, storing the
                // WGS84 result; a read-only control instead redisplays its stored value with the
                // new options.
                if (PositionFormat == PositionFormat.UTM)
                {
                    if (!read_only)
                    {
                        // Layout comes first because PositionContents ends with updating cleared;
                        // GetPosition then reads the fields instead of returning the stored
                        // position.
                        PositionContents();
                        SetValue(GetPosition());
                    }
                    else
                    {
                        ShowValue();
                        PositionContents();
                    }
                }
            }

        }

        #region Metric/imperial UI handling

        /// <summary>
        /// Show or hide imperal units. Notice that the property
        /// always holds internal units
        /// </summary>
        public bool ImperialUnits
        {
            get
            {
                return imperial_units;
            }
            set
            {
                // Only a real change relabels and redisplays. The stored position stays in metres,
                // and ShowValue(true) converts it with M2ft for the fields.
                if (imperial_units != value)
                {
                    imperial_units = value;
                    lblHeight.Text = String.Format("Height [{0}]:",
                        imperial_units ? Distance.Unit(Taltezo.Services.i18n.DistanceUnit.Feet) :
                        Distance.Unit(Taltezo.Services.i18n.DistanceUnit.Meters));

                    // Relayout is needed because the UTM box width depends on the unit (95 pixels
                    // for feet, 85 for metres).
                    PositionContents();
                    ShowValue(true);
                }
            }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Runs for every field edit and, through ns_changed and ew_changed, for direction changes.
        /// It does nothing in the designer or while updating, so field writes made by ShowValue or
        /// PositionContents never feed back into the stored value.
        /// </summary>
        private void text_TextChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            if (updating)
                return;

            Geog newpos = null;

            try
            {
                // Any exception from parsing, UTM conversion or the datum shift becomes a null
                // position, which SetValue treats as no position and reports as a change if a
                // valid one was stored before.
                newpos = GetPosition();
            }
            catch (Exception)
            {
                newpos = null;
            }

            SetValue(newpos);
        }

        /// <summary>
        /// Ensures that numeric input is OK..(never happy with the UI handling
        /// of that)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtZone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The "--" placeholder for no zone is cleared before the key is handled, so typing 3
            // gives "3" rather than "--3"; clearing it also raises TextChanged.
            if (txtZone.Text == "--")
                txtZone.Text = "";

            //Numeric or backspace? fine:
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == (char)8)
            {
                e.Handled = false;
                return;
            }
            // Any other key, including letters and minus, is marked handled and never reaches the
            // box. Typed zones are therefore digits only; zone text with a suffix only appears
            // when it is set from code.
            e.Handled = true;

        }

        private void ns_changed(object sender, EventArgs e)
        {
            // A hemisphere change re-reads the position like a text edit, except while ShowValue
            // or PositionContents is setting the combo index.
            if (updating) return;

            text_TextChanged(sender, e);
        }

        private void ew_changed(object sender, EventArgs e)
        {
            // Same rule for east and west: GetPosition negates the longitude when W (index 1) is
            // selected.
            if (updating) return;

            text_TextChanged(sender, e);
        }
        #endregion

        #region Sizing/layout

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Ignores the proposed size and returns the area PositionContents last computed, so
            // containers asking for a preferred size get the laid-out field area.
            return currentsize;
        }

        /// <summary>
        /// Rebuilds the layout for the current EditorStyle, PositionFormat and ShowAltitude,
        /// assigns number formats and limits, computes currentsize, and ends with ShowValue(),
        /// which refreshes read-only controls and clears updating in its finally block.
        /// </summary>
        public void PositionContents()
        {
            // Raised so that any TextChanged fired while fields are hidden, moved or reformatted
            // is ignored instead of storing a read from half-configured fields.
            updating = true;

            SuspendLayout();

            if (EditorStyle == PositionEditorLayout.Horizontal)
            {
                lblCaption.Visible = true;
                grpEditor.Visible = false;

                // Horizontal layout moves the fields out of the group box onto the panel and shows
                // the caption label instead of the group.
                RemoveControls(grpEditor.Controls);
                AddControls(Controls);
            }
            else
            {
                // Control caption for vertical layout
                RemoveControls(Controls);
                AddControls(grpEditor.Controls);
                lblCaption.Visible = false;
                grpEditor.Visible = true;
                grpEditor.Text = caption;
                // Fill docking lets the group cover the panel; its client area is set from
                // currentsize near the end of this method.
                grpEditor.Dock = DockStyle.Fill;
            }

            if (ShowAltitude)
            {
                lblHeight.Visible = true;
                txtHeight.Visible = true;
            }
            else
            {
                lblHeight.Visible = false;
                txtHeight.Visible = false;
            }

            // Degrees-minutes-seconds uses all six coordinate fields and both direction combos.
            // The zone box and the UTM N and E labels are hidden.
            if (PositionFormat == PositionFormat.DecimalSeconds)
            {
                lblEasting.Visible = false;
                lblNorthing.Visible = false;

                cboNorth.Visible = true;
                cboNorth.Enabled = !ReadOnly;
                cboEast.Visible = true;

                txtNorthMin.Visible = true;
                txtNorthSec.Visible = true;
                txtEastMin.Visible = true;
                txtEastSec.Visible = true;

                txtZone.Visible = false;
                lblZone.Visible = false;

                txtNorthDeg.DecimalNumber = false;
                txtEastDeg.DecimalNumber = false;
                txtNorthMin.DecimalNumber = false;
                txtEastMin.DecimalNumber = false;


                if (EditorStyle == PositionEditorLayout.Horizontal)
                {
                    // Each field is chained to the right edge of the previous one on the row
                    // starting at (4,4); east follows north on the same row.
                    cboNorth.Location = new Point(Spacing, Spacing);

                    txtNorthDeg.Location = new Point(cboNorth.Right + Spacing, cboNorth.Top);
                    txtNorthDeg.Size = new Size(DegreeWidth, txtNorthDeg.Height);

                    txtNorthMin.Location = new Point(txtNorthDeg.Right + Spacing, cboNorth.Top);
                    txtNorthMin.Size = new Size(MinuteWidth, txtNorthMin.Height);

                    txtNorthSec.Location = new Point(txtNorthMin.Right + Spacing, cboNorth.Top);
                    txtNorthSec.Size = new Size(SecondWidth, txtNorthSec.Height);

                    cboEast.Location = new Point(txtNorthSec.Right + Spacing, cboNorth.Top);

                    txtEastDeg.Location = new Point(cboEast.Right + Spacing, cboNorth.Top);
                    txtEastDeg.Size = new Size(DegreeWidth, txtEastDeg.Height);

                    txtEastMin.Location = new Point(txtEastDeg.Right + Spacing, cboNorth.Top);
                    txtEastMin.Size = new Size(MinuteWidth, txtEastMin.Height);

                    txtEastSec.Location = new Point(txtEastMin.Right + Spacing, cboNorth.Top);
                    txtEastSec.Size = new Size(SecondWidth, txtEastSec.Height);

                    if (ShowAltitude)
                    {
                        lblHeight.Location = new Point(txtEastSec.Right + Spacing, cboNorth.Top);

                        txtHeight.Location = new Point(lblHeight.Right + Spacing, cboNorth.Top);
                        txtHeight.Size = new Size(HeightWidth, txtHeight.Height);

                        // Width and height are taken from the last placed field plus Spacing; the
                        // group-box adjustment below may enlarge them.
                        currentsize.Width = txtHeight.Right + Spacing;
                        currentsize.Height = txtHeight.Bottom + Spacing;
                    }
                    else
                    {
                        currentsize.Width = txtEastSec.Right + Spacing;
                        currentsize.Height = txtEastSec.Bottom + Spacing;
                    }
                }
                else
                {
                    // In vertical layout, rows start at x=8 and y=16 inside the group box, and the
                    // east row sits one field height plus Spacing below the north row.
                    cboNorth.Location = new Point(Spacing + 4, Spacing + 12);

                    txtNorthDeg.Location = new Point(cboNorth.Right + Spacing, cboNorth.Top);
                    txtNorthDeg.Size = new Size(DegreeWidth, txtNorthDeg.Height);

                    txtNorthMin.Location = new Point(txtNorthDeg.Right + Spacing, cboNorth.Top);
                    txtNorthMin.Size = new Size(MinuteWidth, txtNorthMin.Height);

                    txtNorthSec.Location = new Point(txtNorthMin.Right + Spacing, cboNorth.Top);
                    txtNorthSec.Size = new Size(SecondWidth, txtNorthSec.Height);

                    cboEast.Location = new Point(Spacing + 4, cboNorth.Bottom + Spacing);

                    txtEastDeg.Location = new Point(cboEast.Right + Spacing, cboEast.Top);
                    txtEastDeg.Size = new Size(DegreeWidth, txtEastDeg.Height);

                    txtEastMin.Location = new Point(txtEastDeg.Right + Spacing, cboEast.Top);
                    txtEastMin.Size = new Size(MinuteWidth, txtEastMin.Height);

                    txtEastSec.Location = new Point(txtEastMin.Right + Spacing, cboEast.Top);
                    txtEastSec.Size = new Size(SecondWidth, txtEastSec.Height);

                    if (ShowAltitude)
                    {
                        lblHeight.Location = new Point(Spacing + 4, cboEast.Bottom + Spacing);

                        // The height box is right-aligned with the seconds field, so its right
                        // edge lines up with the north row's right edge.
                        txtHeight.Location = new Point(txtNorthSec.Right - txtHeight.Width, lblHeight.Top);
                        currentsize.Width = txtNorthSec.Right + Spacing;
                        currentsize.Height = txtHeight.Bottom + Spacing;
                    }
                    else
                    {
                        currentsize.Width = txtEastSec.Right + Spacing;
                        currentsize.Height = txtEastSec.Bottom + Spacing;
                    }
                }

                // "00.00###" shows at least two integer digits and two to five decimals; for
                // example, 5.5 seconds appears as 05.50. The 59.99999 cap below matches the
                // five-decimal limit.
                txtNorthDeg.DecimalNumber = false;
                txtEastDeg.DecimalNumber = false;
                txtNorthMin.DecimalNumber = false;
                txtEastMin.DecimalNumber = false;
                txtNorthSec.DecimalNumber = true;
                txtEastSec.DecimalNumber = true;
                txtNorthDeg.NumberFormat = "00";
                txtNorthMin.NumberFormat = "00";
                txtNorthSec.NumberFormat = "00.00###";
                txtEastDeg.NumberFormat = "000";
                txtEastMin.NumberFormat = "00";
                txtEastSec.NumberFormat = "00.00###";


                // Latitude degrees are capped at 89 and longitude degrees at 179; whole minutes
                // stop at 59 because the fraction is carried in seconds.
                txtNorthDeg.MinValue = 0;
                txtNorthDeg.MaxValue = 89;
                txtNorthMin.MaxValue = 59;
                txtNorthSec.MaxValue = 59.99999;
                txtEastDeg.MinValue = 0;
                txtEastDeg.MaxValue = 179;
                txtEastMin.MaxValue = 59;
                txtEastSec.MaxValue = 59.99999;
            }
            else if (PositionFormat == PositionFormat.DecimalMinutes)
            {
                // Decimal minutes hides the seconds fields and lets the minute fields carry the
                // fraction. For example, 59 and 30.6 read as 59.51 degrees.
                lblEasting.Visible = false;
                lblNorthing.Visible = false;

                cboNorth.Visible = true;
                cboNorth.Enabled = !ReadOnly;
                cboEast.Visible = true;

                txtNorthMin.Visible = true;
                txtNorthSec.Visible = false;
                txtEastMin.Visible = true;
                txtEastSec.Visible = false;

                txtZone.Visible = false;
                lblZone.Visible = false;

                txtNorthDeg.DecimalNumber = false;
                txtEastDeg.DecimalNumber = false;
                txtNorthMin.DecimalNumber = true;
                txtEastMin.DecimalNumber = true;


                if (EditorStyle == PositionEditorLayout.Horizontal)
                {
                    cboNorth.Location = new Point(Spacing, Spacing);

                    // Placement follows the same chaining as the seconds layout, but the minute
                    // fields use DecimalMinuteWidth (90 pixels) to fit the longer fraction.
                    txtNorthDeg.Location = new Point(Spacing + cboNorth.Right + Spacing, cboNorth.Top);
                    txtNorthDeg.Size = new Size(DegreeWidth, txtNorthDeg.Height);

                    txtNorthMin.Location = new Point(txtNorthDeg.Right + Spacing, cboNorth.Top);
                    txtNorthMin.Size = new Size(DecimalMinuteWidth, txtNorthMin.Height);

                    cboEast.Location = new Point(txtNorthMin.Right + Spacing, cboNorth.Top);

                    txtEastDeg.Location = new Point(cboEast.Right + Spacing, cboNorth.Top);
                    txtEastDeg.Size = new Size(DegreeWidth, txtEastDeg.Height);

                    txtEastMin.Location = new Point(txtEastDeg.Right + Spacing, cboNorth.Top);
                    txtEastMin.Size = new Size(DecimalMinuteWidth, txtEastMin.Height);


                    if (ShowAltitude)
                    {
                        lblHeight.Location = new Point(txtEastMin.Right + Spacing, cboNorth.Top);
                        txtHeight.Location = new Point(lblHeight.Right + Spacing, cboNorth.Top);
                        currentsize.Width = txtHeight.Right + Spacing;
                        currentsize.Height = txtHeight.Bottom + Spacing;
                    }
                    else
                    {
                        currentsize.Width = txtEastMin.Right + Spacing;
                        currentsize.Height = txtEastMin.Bottom + Spacing;
                    }
                }
                else
                {
                    cboNorth.Location = new Point(Spacing + 4, Spacing + 12);
                    txtNorthDeg.Location = new Point(cboNorth.Right + Spacing, cboNorth.Top);
                    txtNorthDeg.Size = new Size(DegreeWidth, txtNorthDeg.Height);

                    txtNorthMin.Location = new Point(txtNorthDeg.Right + Spacing, cboNorth.Top);
                    txtNorthMin.Size = new Size(DecimalMinuteWidth, txtNorthMin.Height);

                    cboEast.Location = new Point(Spacing + 4, cboNorth.Bottom + Spacing);

                    txtEastDeg.Location = new Point(cboEast.Right + Spacing, cboEast.Top);
                    txtEastDeg.Size = new Size(DegreeWidth, txtEastDeg.Height);

                    txtEastMin.Location = new Point(txtEastDeg.Right + Spacing, cboEast.Top);
                    txtEastMin.Size = new Size(DecimalMinuteWidth, txtEastMin.Height);

                    if (ShowAltitude)
                    {
                        lblHeight.Location = new Point(Spacing, cboEast.Bottom + Spacing);
                        txtHeight.Location = new Point(txtNorthMin.Right - txtHeight.Width, lblHeight.Top);

                        currentsize.Width = txtNorthMin.Right + Spacing;
                        currentsize.Height = txtHeight.Bottom + Spacing;
                    }
                    else
                    {
                        currentsize.Width = txtNorthMin.Right + Spacing;
                        currentsize.Height = txtEastMin.Bottom + Spacing;
                    }
                }

                txtNorthDeg.DecimalNumber = false;
                txtEastDeg.DecimalNumber = false;
                txtNorthMin.DecimalNumber = true;
                txtEastMin.DecimalNumber = true;
                txtNorthDeg.NumberFormat = "00";
                // "00.0000###" shows two integer digits and four to seven decimals, so a value of
                // 7.25 minutes appears as 07.2500.
                txtNorthMin.NumberFormat = "00.0000###";
                txtEastDeg.NumberFormat = "000";
                txtEastMin.NumberFormat = "00.0000###";


                txtNorthDeg.MinValue = 0;
                txtNorthDeg.MaxValue = 89;
                txtNorthMin.MaxValue = 59.99999;
                txtEastDeg.MinValue = 0;
                txtEastDeg.MaxValue = 179;
                txtEastMin.MaxValue = 59.99999;

            }
            else if (PositionFormat == PositionFormat.UTM)
            {
                // UTM shows only northing, easting, zone and optional height; the east-west combo
                // and all minute and second fields are hidden.
                cboEast.Visible = false;
                txtNorthMin.Visible = false;
                txtNorthSec.Visible = false;
                txtEastMin.Visible = false;
                txtEastSec.Visible = false;

                txtZone.Visible = true;
                lblZone.Visible = true;

                lblEasting.Visible = true;
                lblNorthing.Visible = true;

                lblHeight.Visible = ShowAltitude;
                txtHeight.Visible = ShowAltitude;

                // cboNorth acts as the hemisphere selector here and is visible only when the
                // control is writable and no central meridian is locked.
                cboNorth.Visible = !ReadOnly && !IsUTMZoneLocked;

                if (EditorStyle == PositionEditorLayout.Horizontal)
                {
                    lblNorthing.Location = new Point(Spacing, Spacing);
                    txtNorthDeg.Location = new Point(lblNorthing.Right + Spacing, lblNorthing.Top);
                    // Both UTM boxes use UtmWidth, so their size follows the imperial setting.
                    txtNorthDeg.Size = new Size(UtmWidth, txtNorthDeg.Height);

                    lblEasting.Location = new Point(txtNorthDeg.Right + Spacing, lblNorthing.Top);

                    txtEastDeg.Location = new Point(lblEasting.Right + Spacing, lblNorthing.Top);
                    txtEastDeg.Size = new Size(UtmWidth, txtNorthDeg.Height);

                    lblZone.Location = new Point(txtEastDeg.Right + Spacing, lblNorthing.Top);
                    lblZone.Size = new Size(ZoneLWidth, txtNorthDeg.Height);

                    txtZone.Location = new Point(lblZone.Right + Spacing, lblNorthing.Top);
                    txtZone.Size = new Size(ZoneWidth, txtNorthDeg.Height);

                    if (ShowAltitude)
                    {
                        lblHeight.Location = new Point(txtZone.Right + Spacing, lblNorthing.Top);

                        txtHeight.Location = new Point(lblHeight.Right + Spacing, lblNorthing.Top);
                        currentsize.Width = txtHeight.Right + Spacing;
                        currentsize.Height = txtHeight.Bottom + Spacing;
                    }
                    else
                    {
                        currentsize.Width = txtZone.Right + Spacing;
                        currentsize.Height = txtEastDeg.Bottom + Spacing;
                    }
                }
                else
                {
                    lblNorthing.Location = new Point(Spacing + 4, Spacing + 12);
                    txtNorthDeg.Location = new Point(lblNorthing.Right + Spacing, lblNorthing.Top);
                    txtNorthDeg.Size = new Size(UtmWidth, txtNorthDeg.Height);

                    lblEasting.Location = new Point(lblNorthing.Left, lblNorthing.Bottom + Spacing);
                    txtEastDeg.Location = new Point(lblEasting.Right + Spacing, lblEasting.Top);
                    txtEastDeg.Size = new Size(UtmWidth, txtEastDeg.Height);

                    lblZone.Location = new Point(lblNorthing.Left, lblEasting.Bottom + Spacing);
                    lblZone.Size = lblNorthing.Size;

                    // The zone box shares the left edge of the northing box, one row below the
                    // easting.
                    txtZone.Location = new Point(txtNorthDeg.Left, lblEasting.Bottom + Spacing);

                    if (ShowAltitude)
                    {
                        lblHeight.Location = new Point(lblNorthing.Left, txtZone.Bottom + Spacing);
                        // The height box is right-aligned with the northing box on the row below
                        // the zone.
                        txtHeight.Location = new Point(txtNorthDeg.Right - txtHeight.Width, txtZone.Bottom + Spacing);

                        currentsize.Width = txtNorthDeg.Right + Spacing;
                        currentsize.Height = txtHeight.Bottom + Spacing;
                    }
                    else
                    {
                        currentsize.Width = txtNorthDeg.Right + Spacing;
                        currentsize.Height = txtZone.Bottom + Spacing;
                    }

                    // In vertical UTM layout, the hemisphere combo sits at the right end of the
                    // zone row, which is why it is placed after that row's position is known.
                    cboNorth.Location = new Point(txtNorthDeg.Right - cboNorth.Width, lblZone.Top);
                }

                txtNorthDeg.DecimalNumber = true;
                txtEastDeg.DecimalNumber = true;


                // "##,###,##0.00" groups digits and keeps two decimals; for example, 6543210.5 is
                // shown as 6,543,210.50 where the comma is the group separator. Negative limits
                // allow the signed northings that GetPosition accepts as southern.
                txtNorthDeg.NumberFormat = "##,###,##0.00";
                txtNorthDeg.MaxValue = 99999999999.999;
                txtNorthDeg.MinValue = -txtNorthDeg.MaxValue;
                txtEastDeg.NumberFormat = "##,###,##0.00";
                txtEastDeg.MaxValue = 99999999999.999;
                txtEastDeg.MinValue = -txtEastDeg.MaxValue;
            }

            // The group's client area is set to the computed content size, and currentsize then
            // becomes the group's outer Size, which includes its frame and caption.
            if (Controls.Contains(grpEditor))
            {
                grpEditor.ClientSize = currentsize;
                currentsize = grpEditor.Size;
            }


            // Only an AutoSize panel resizes itself; otherwise the computed size is reported only
            // through GetPreferredSize.
            if (AutoSize)
            {
                ClientSize = currentsize;
            }
            // ShowValue() forces a redisplay only for read-only controls, so an editable control
            // keeps its typed text through a layout change; it also clears updating.
            ShowValue();

            ResumeLayout();
        }

        /// <summary>
        /// Adding a WinForms control to a collection removes it from its previous parent, so this
        /// call alone moves the fields between the panel and the group box.
        /// </summary>
        private void AddControls(Control.ControlCollection cc)
        {
            cc.Add(cboNorth);
            cc.Add(txtNorthDeg);
            cc.Add(txtNorthMin);
            cc.Add(txtNorthSec);
            cc.Add(cboEast);
            cc.Add(txtEastDeg);
            cc.Add(txtEastMin);
            cc.Add(txtEastSec);
            cc.Add(lblZone);
            cc.Add(txtZone);
            cc.Add(lblHeight);
            cc.Add(txtHeight);
            cc.Add(lblNorthing);
            cc.Add(lblEasting);
        }

        private void RemoveControls(Control.ControlCollection cc)
        {
            cc.Remove(cboNorth);
            cc.Remove(txtNorthDeg);
            cc.Remove(txtNorthMin);
            cc.Remove(txtNorthSec);
            cc.Remove(cboEast);
            cc.Remove(txtEastDeg);
            cc.Remove(txtEastMin);
            cc.Remove(txtEastSec);
            cc.Remove(lblZone);
            cc.Remove(txtZone);
            cc.Remove(lblHeight);
            cc.Remove(txtHeight);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set to read only
        /// </summary>
        [Description("Set the control read-only or writable")]
        public bool ReadOnly
        {
            get
            {
                // A disabled control counts as read-only even when read_only is false.
                return (read_only || !Enabled);
            }
            set
            {
                // While the control is disabled, any assignment stores true, so read_only stays
                // set after re-enabling until it is assigned again.
                read_only = Enabled ? value : true;

                // cboNorth and the zone box are not set here; PositionContents and ShowValue
                // derive their state from ReadOnly and the UTM lock.
                txtNorthDeg.Enabled = !read_only;
                txtEastDeg.Enabled = !read_only;
                txtNorthMin.Enabled = !read_only;
                txtEastMin.Enabled = !read_only;
                txtNorthSec.Enabled = !read_only;
                txtEastSec.Enabled = !read_only;
                txtHeight.Enabled = !read_only;
                cboEast.Enabled = !read_only;

                // The layout pass runs before a forced redisplay, so the combo and zone states and
                // the read-only zone text with its suffix are written for the new mode.
                PositionContents();

                // temporary fix when viewer switch to read only 
                ShowValue(true);
            }
        }

        [DefaultValue(PositionEditorLayout.Horizontal)]
        [Description("Set the field layout of the control")]
        public PositionEditorLayout EditorStyle
        {
            get
            {
                return layout;
            }
            set
            {
                // Stored first and then laid out, because PositionContents reads EditorStyle to
                // choose the panel or the group box.
                layout = value;
                PositionContents();
            }
        }

        [Description("Show or hide the altitude element")]
        [DefaultValue(true)]
        public bool ShowAltitude
        {
            get
            {
                return show_altitude;
            }
            set
            {
                // The height row changes the computed size, so a new layout pass is required.
                show_altitude = value;
                PositionContents();
            }
        }

        /// <summary>
        /// Show or hide the caption of the groupbox
        /// </summary>
        [DefaultValue(true)]
        [Description("Show or hide the GroupBox caption")]
        public bool ShowCaption
        {
            get
            {
                // Derived from the caption text: true whenever the caption is non-empty.
                return (caption.Length > 0);
            }
            set
            {
                // Setting true restores the text "Position" even if another Caption was assigned.
                // The group text is updated directly, without a layout pass.
                if (value)
                    caption = "Position";
                else
                    caption = "";

                grpEditor.Text = caption;
            }
        }
        #endregion

        #region Datum handling

        /// <summary>
        /// Get the current position shown, transformed
        /// to current datum
        /// </summary>
        /// <returns></returns>
        private Geog GetPosition()
        {
            // While updating, the stored position is returned, so calls made during a redisplay
            // see the value being shown rather than half-written fields.
            if (updating)
                return position;

            // Starting from NaN means any branch whose fields fail their checks leaves pos
            // invalid, and the method then returns null.
            Geog pos = new Geog(Double.NaN, Double.NaN, Double.NaN);

            switch (PositionFormat)
            {
                case PositionFormat.DecimalSeconds:
                    if (txtNorthDeg.IsValid && txtNorthMin.IsValid && txtNorthSec.IsValid
                        && txtEastDeg.IsValid && txtEastMin.IsValid && txtEastSec.IsValid)
                    {
                        // Latitude is degrees plus minutes/60 plus seconds/3600, converted to
                        // radians. For example, 59, 30 and 36 give 59.51 degrees, negated when S
                        // is selected.
                        pos.Latitude = Units.DegToRad(txtNorthDeg.Value
                            + txtNorthMin.Value / 60.0
                            + txtNorthSec.Value / (60.0 * 60.0));

                        if (cboNorth.SelectedIndex == 1)
                            pos.Latitude *= -1;

                        // Longitude is built the same way; for example, 10, 45 and 0 with W
                        // selected give -10.75 degrees.
                        pos.Longitude = Units.DegToRad(txtEastDeg.Value
                            + txtEastMin.Value / 60.0
                            + txtEastSec.Value / (60.0 * 60.0));

                        if (cboEast.SelectedIndex == 1)
                            pos.Longitude *= -1;
                    }
                    break;
                case PositionFormat.DecimalMinutes:
                    if (txtNorthDeg.IsValid && txtNorthMin.IsValid
                        && txtEastDeg.IsValid && txtEastMin.IsValid)
                    {
                        pos.Latitude = Units.DegToRad(txtNorthDeg.Value
                            + txtNorthMin.Value / 60.0);

                        if (cboNorth.SelectedIndex == 1)
                            pos.Latitude *= -1;

                        pos.Longitude = Units.DegToRad(txtEastDeg.Value
                            + txtEastMin.Value / 60.0);

                        if (cboEast.SelectedIndex == 1)
                            pos.Longitude *= -1;

                    }
                    break;
                case PositionFormat.UTM:
                    // UTMZone parses the zone text. Zero (unreadable text), negative zones and
                    // values above 60 are rejected here.
                    if (txtNorthDeg.IsValid && txtEastDeg.IsValid && UTMZone > 0 && UTMZone <= 60)
                    {
                        double north = txtNorthDeg.Value;
                        double east = txtEastDeg.Value;

                        // UTM values typed in feet are converted back to metres before the UTM
                        // object is built.
                        if (imperial_units)
                        {
                            north = Units.Ft2m(north);
                            east = Units.Ft2m(east);
                        }

                        // Without false northing, a combo that disagrees with the sign of the
                        // northing (S with a zero or positive value, N with a negative one) skips
                        // the conversion, so the result is null. With false northing, the sign of
                        // the typed value does not block it.
                        if (utm_options.FalseNorthing ||
                            !(cboNorth.SelectedIndex == 1 && north >= 0 || cboNorth.SelectedIndex == 0 && north < 0))
                        {
                            // Find southern hemisphere
                            if (UTMZone < 0 || UTMZone > 60)
                            {
                                return null;
                            }

                            bool southern = false;
                            // A zone text with a belt letter (StringToBelt gives non-zero) lets
                            // the text itself decide the hemisphere; otherwise the combo or the
                            // sign of the northing decides.
                            char beltchar = UTM.StringToBelt(txtZone.Text);
                            if (beltchar != 0x00)
                            {
                                // Single utm zone vs locked central meridians
                                southern = UTM.SouthernHemisphere(txtZone.Text);
                            }
                            else if (utm_options.FalseNorthing)
                            {
                                // With locked options, the northing value no longer need to be negative
                                // to indicate 'south'. Use the south indicator instead:
                                southern = (cboNorth.SelectedIndex == 1);
                            }
                            else
                            {
                                // Single false northing. Older Taltezo utilities
                                // are dependendt on negative northings to indicate 'south':

                                if (north < 0.0)
                                {
                                    // A negative northing is flipped to positive and marked
                                    // southern; for example, -1234567.0 becomes 1234567.0 south. A
                                    // zero northing stays northern.
                                    southern = true;
                                    north *= -1;
                                }
                                else if (north > 0.0)
                                {
                                    southern = false;
                                }

                                // The sign check above has already ruled out a mismatch, so this
                                // assignment leaves the combo at the index it already had.
                                cboNorth.SelectedIndex = southern ? 1 : 0;
                            }

                            // The conversion uses the origin ellipsoid of the edit-datum-to-WGS84
                            // shift, so the geographic result stays in the editing datum until the
                            // transform below.
                            UTM utm = new UTM(north, east, UTMZone, southern, utm_options);

                            // Current geoid
                            pos = utm.ToGeog(utm_options, toWGS84.OriginEllipsoid);
                        }
                    }
                    break;
                default:
                    throw new ArgumentException("Invalid position format");
            }

            // Altitude is added only to a valid horizontal position, always in metres, and the
            // position is checked again before it is shifted into WGS84.
            if (Geog.IsValid(pos))
            {
                if (imperial_units)
                {
                    pos.Altitude = Units.Ft2m(txtHeight.Value);
                }
                else
                {
                    pos.Altitude = txtHeight.Value;
                }

                if (Geog.IsValid(pos))
                {
                    return toWGS84.Transform(pos);
                }
            }

            // Reached when any check fails; callers treat null as no position.
            return null;
        }

        /// <summary>
        /// The WGS84 position
        /// </summary>
        [Description("The position in WGS84")]
        public Geog Value
        {
            get
            {
                return position;
            }
            set
            {
                // Assigning a value equal to the stored one does nothing: no event is raised and
                // the fields are not rewritten, so text being typed stays in place.
                if (value == position || (position != null && position.Equals(value)))
                {
                    return;
                }

                // SetValue stores the value and raises ValueChanged; ShowValue(true) then writes
                // it into the fields, with updating suppressing the resulting TextChanged
                // handling.
                SetValue(value);
                ShowValue(true);
            }
        }

        /// <summary>
        /// As value property, without reset to controls
        /// </summary>
        /// <param name="newval"></param>
        private void SetValue(Geog newval)
        {
            // Stores and raises the event only on a real change. Null to valid, valid to null, or
            // two unequal valid values all count; two invalid values, such as null followed by
            // null, do not.
            if (Geog.IsValid(position) != Geog.IsValid(newval)
                || Geog.IsValid(position) && !position.Equals(newval))
            {
                position = newval;
                if (valueChanged != null) valueChanged(this, EventArgs.Empty);
            }
        }


        #endregion

        #region UTM handling

        /// <summary>
        /// Lock the UTM conversion to central meridians.
        /// </summary>
        /// <param name="zone_and_belt"></param>
        public void LockUTMZone(string zone_and_belt)
        {
            // A non-empty zone string must parse to a non-zero zone, otherwise an
            // ArgumentOutOfRangeException is thrown before any state changes. It then fixes the
            // locked central meridian and shows the string in the zone box.
            if (!String.IsNullOrEmpty(zone_and_belt))
            {
                if (UTM.StringToZone(zone_and_belt) == 0)
                    throw new ArgumentOutOfRangeException(String.Format("'{0}' is an illegal UTM zone", zone_and_belt));

                utm_options.LockedCM = UTM.ZoneToCM(zone_and_belt);

                txtZone.Text = zone_and_belt;
            }
            else
            {
                // A null or empty argument unlocks the options and rewrites the zone box as the
                // two-digit zone parsed from its current text.
                utm_options.UnlockCM();
                txtZone.Text = UTMZone.ToString("00");
            }
            // The value is redisplayed under the new options before the layout pass, which then
            // shows or hides the hemisphere combo for the lock state.
            ShowValue(true);
            PositionContents();
        }

        /// <summary>
        /// True if UTM conversion is locked to predefined central meridian(s) instead of the standard
        /// 60 regular zones.
        /// </summary>
        public bool IsUTMZoneLocked
        {
            get
            {
                return utm_options.IsLockedCM;
            }
        }

        /// <summary>
        /// Get the UTM zone
        /// </summary>
        public int UTMZone
        {
            get
            {
                // Parsed from the zone box on every read, so it follows whatever text is currently
                // shown, including text carrying a suffix.
                return UTM.StringToZone(txtZone.Text);
            }
            set
            {
                // Zones 1 to 60 are written with two digits, so 7 becomes "07"; 0, negative values
                // and anything above 60 show the "--" placeholder.
                if (value > 0 && value <= 60)
                {
                    txtZone.Text = value.ToString("00");
                }
                else
                {
                    txtZone.Text = "--";
                }
            }
        }


        #endregion

        #region What else... datum handling
        public DatumType Datum
        {
            get
            {
                return edit_datum;
            }
            set
            {
                // Ignored in the designer and while updating, so datum changes cannot interrupt a
                // redisplay.
                if (DesignMode)
                    return;

                if (updating)
                    return;

                // The two datum shifts are rebuilt only when the datum actually changes.
                if (edit_datum != value)
                {
                    edit_datum = value;

                    fromWGS84 = DatumShiftFactory.GetDatumShift(DatumType.WGS84, edit_datum);
                    toWGS84 = DatumShiftFactory.GetDatumShift(edit_datum, DatumType.WGS84);
                }


                // An editable control keeps its typed numbers and reinterprets them in the new
                // datum, storing the new WGS84 result and raising ValueChanged whether or not it
                // differs. A read-only control keeps its WGS84 value, and ShowValue() redisplays
                // it converted into the new datum.
                if (!ReadOnly)
                {
                    position = GetPosition();
                    if (valueChanged != null) valueChanged(this, EventArgs.Empty);
                }
                ShowValue();
            }
        }

        #endregion


        /// <summary>
        /// Show the value
        /// </summary>
        private void ShowValue()
        {
            // Non-forced calls redraw only read-only controls; editable controls keep what the
            // user typed.
            ShowValue(ReadOnly);
        }

        /// <summary>
        /// With force true, shifts the stored WGS84 value into the editing datum and fills the
        /// fields for the active format; with force false, it only clears updating.
        /// </summary>
        private void ShowValue(bool force)
        {
            try
            {
                if (force)
                {
                    // defend against eternal loop
                    updating = true;
                    bool valid = true;

                    // Check validity
                    if (!Geog.IsValid(Value))
                    {
                        valid = false;
                    }
                    // Datum definition restriction or not.. shift back to WGS-84
                    else if (!fromWGS84.Validate(Value))
                    {

                        CaldeviaMessageBox.Show(String.Format("The entered position is outside {0} area", fromWGS84.TargetDatum.ToString()),
                            "Target position", MessageButtons.OK, MessageIcons.Warning);
                        valid = false;
                    }


                    // ok we need no more
                    if (!valid)
                    {
                        txtNorthDeg.Text = String.Empty;
                        txtNorthMin.Text = String.Empty;
                        txtNorthSec.Text = String.Empty;
                        txtEastDeg.Text = String.Empty;
                        txtEastMin.Text = String.Empty;
                        txtEastSec.Text = String.Empty;
                        txtHeight.Text = String.Empty;

                        cboEast.SelectedIndex = 0;
                        cboNorth.SelectedIndex = 0;

                        // A locked zone keeps its text, so the locked zone stays visible even when
                        // there is no position.
                        if (!IsUTMZoneLocked)
                            txtZone.Text = "--";

                        return;
                    }


                    // All display values come from the position expressed in the editing datum.
                    Geog pos = fromWGS84.Transform(Value);

                    Sexagesimal ddms;
                    switch (PositionFormat)
                    {
                        case PositionFormat.DecimalSeconds:

                            cboNorth.Enabled = !ReadOnly;
                            // Signs go to the combos. Sexagesimal gets the signed radian value and
                            // the decimal count, and the fields receive its Degrees, Minutes and
                            // Seconds parts.
                            cboNorth.SelectedIndex = pos.Latitude < 0.0 ? 1 : 0;
                            cboEast.SelectedIndex = pos.Longitude < 0.0 ? 1 : 0;

                            ddms = new Sexagesimal(pos.Latitude, ndec_decsec);
                            txtNorthDeg.Value = ddms.Degrees;
                            txtNorthMin.Value = ddms.Minutes;
                            txtNorthSec.Value = ddms.Seconds;

                            ddms = new Sexagesimal(pos.Longitude, ndec_decsec);
                            txtEastDeg.Value = ddms.Degrees;
                            txtEastMin.Value = ddms.Minutes;
                            txtEastSec.Value = ddms.Seconds;
                            break;

                        case PositionFormat.DecimalMinutes:

                            cboNorth.Enabled = !ReadOnly;
                            cboNorth.SelectedIndex = pos.Latitude < 0.0 ? 1 : 0;
                            cboEast.SelectedIndex = pos.Longitude < 0.0 ? 1 : 0;

                            // Decimal-minute display uses ndec_decmin (default 5) and fills only
                            // the degree and decimal-minute fields.
                            ddms = new Sexagesimal(pos.Latitude, ndec_decmin);
                            txtNorthDeg.Value = ddms.Degrees;
                            txtNorthMin.Value = ddms.DecimalMinutes;

                            ddms = new Sexagesimal(pos.Longitude, ndec_decmin);
                            txtEastDeg.Value = ddms.Degrees;
                            txtEastMin.Value = ddms.DecimalMinutes;
                            break;

                        case PositionFormat.UTM:
                            // Zone and hemisphere are editable only when read_only is false and no
                            // central meridian is locked.
                            bool isEditable = !read_only && !IsUTMZoneLocked;

                            txtZone.Enabled = isEditable;

                            txtZone.ReadOnly = !isEditable;
                            cboNorth.Enabled = isEditable;


                            // Calculate UTM
                            UTM utm = pos.ToUTM(utm_options, fromWGS84.TargetEllipsoid);

                            double northing;
                            double easting;

                            // Northing and easting come from a UTM computed on the target
                            // ellipsoid of the WGS84-to-edit-datum shift, and are converted to
                            // feet for imperial display.
                            if (imperial_units)
                            {
                                northing = Units.M2ft(utm.Northing);
                                easting = Units.M2ft(utm.Easting);
                            }
                            else
                            {
                                northing = utm.Northing;
                                easting = utm.Easting;
                            }

                            txtNorthDeg.Value = northing;
                            txtEastDeg.Value = easting;

                            if (IsUTMZoneLocked)
                            {
                                // Locked CM -> static output
                                txtZone.Text = UTM.ZoneAndSuffix(pos, utm_options);
                            }
                            else
                            {
                                // Editable, unlocked controls show only the two-digit zone, such
                                // as "07", which txtZone_KeyPress lets the user retype with
                                // digits; read-only controls show the zone with its suffix.
                                txtZone.Text = ReadOnly ?
                                    UTM.ZoneAndSuffix(pos, utm_options) :
                                    UTM.Zone(pos, utm_options).ToString("00");
                            }

                            // The combo mirrors the hemisphere of the computed UTM value, so
                            // GetPosition's sign check agrees with the displayed northing.
                            cboNorth.SelectedIndex = utm.IsSouth ? 1 : 0;

                            break;
                    }

                    // Height is stored in metres and shown in feet when imperial units are on.
                    if (imperial_units)
                        txtHeight.Value = Units.M2ft(pos.Altitude);
                    else
                        txtHeight.Value = pos.Altitude;
                }
            }
            finally
            {
                // Always cleared, including after the early return for an invalid value and after
                // non-forced calls that changed nothing.
                updating = false;
            }
        }


        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Fills only the invalidated area with the shared window background brush instead of
            // the default panel background.
            e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, e.ClipRectangle);
        }

        [DefaultValue("Position"),
        Description("Control caption")]
        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                // PositionContents applies the new caption to the group box in vertical layout.
                caption = value;
                PositionContents();
            }
        }

        [DefaultValue(PositionFormat.DecimalSeconds),
        Description("Position format")]
        public PositionFormat PositionFormat
        {
            get
            {
                return position_format;
            }
            set
            {
                // Relayout and then a forced redisplay, so the stored WGS84 value reappears in the
                // new field set; for example, switching from degrees to UTM fills northing,
                // easting and zone.
                position_format = value;
                PositionContents();
                ShowValue(true);
            }
        }

        public event EventHandler ValueChanged
        {
            // Synchronized accessors lock on this instance while handlers are added or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                valueChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                valueChanged -= value;
            }
        }

        #region Decimal minute/second handling
        /// <summary>
        /// Number of decimals to use for decimal minute representation.
        /// </summary>
        public int DecMinDecimals
        {
            // Not range-checked, and not applied until the next forced ShowValue.
            get { return ndec_decmin; }
            set { ndec_decmin = value; }
        }

        /// <summary>
        /// Number of decimals to use for decimal second representation.
        /// </summary>
        public int DecSecDecimals
        {
            // Same rule as DecMinDecimals; used only when decimal seconds are shown.
            get { return ndec_decsec; }
            set { ndec_decsec = value; }
        }
        #endregion
    }
}

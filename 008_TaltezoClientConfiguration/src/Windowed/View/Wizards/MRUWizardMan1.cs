/*
 * Lets the user choose how an MRU sensor is mounted on the vessel by picking a connector direction
 * and an arrow direction, and turns that choice into roll, pitch and yaw. A fixed table of sixteen
 * FlagConfig entries pairs each connector/arrow combination with its angles, the directions that
 * may be offered next, and an image resource name. On load, UpdateOrientation classifies the
 * angles already in the text boxes into a table index. The Prev/Next buttons step through the
 * table, and the radio buttons look up the matching entry. Each path writes the angles back to the
 * text boxes, refreshes which radio buttons are enabled and checked, and swaps the picture, while
 * a suspend counter stops the radio-button handlers from reacting to these programmatic changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Wizards
{
    using Taltezo.ClientConfiguration.Properties;
    using Taltezo.HmiLib.VesselShape.Common;

    public partial class MRUWizardMan1 : CaldeviaUserControl
    {
        /// <summary>
        /// Nesting counter that suppresses the CheckedChanged handlers; events are handled only
        /// while it is zero. It is static, so every instance of this control shares it, and OnLoad
        /// resets it to zero.
        /// </summary>
        private static int _suspendEventCount;
        /// <summary>
        /// Index into _configFlags of the entry currently shown, kept in 0..15 by CheckIndex and
        /// shown to the user one-based.
        /// </summary>
        private int _configNo;
        /// <summary>
        /// Each member is a single bit, so a set of allowed directions fits in one value and can be
        /// tested with a mask, as the Enable and Check methods do.
        /// </summary>
        [Flags]
        private enum Direction : byte
        {
            Down = 0x01,
            Up = 0x02,
            Aft = 0x04,
            Port = 0x08,
            Bow = 0x10,
            Starboard = 0x20
        };
        
        /// <summary>
        /// One mounting orientation: the connector and arrow directions it stands for, the masks of
        /// directions the UI may enable while it is shown, an image resource name with a '?'
        /// placeholder, and its roll, pitch and yaw in radians.
        /// </summary>
        private sealed class FlagConfig
        {
            private Direction   _connDir;
            private Direction   _arrowDir;
            private Direction   _connFlags;
            private Direction   _arrowFlags;
            private string      _imageString;
            private double      _roll;
            private double      _pitch;
            private double      _yaw;

            public Direction ConnectionDirection
            {
                get { return _connDir; }
                set { _connDir = value; }
            }

            public Direction ArrowDirection
            {
                get { return _arrowDir; }
                set { _arrowDir = value; }
            }

            /// <summary>
            /// Mask of connector radio buttons to enable while this entry is current;
            /// EnableConnectorDirections also removes the horizontal ones for sensors without
            /// horizontal connector support.
            /// </summary>
            public Direction ConnectionFlags
            {
                get { return _connFlags; }
                set { _connFlags = value; }
            }

            /// <summary>
            /// Mask of arrow radio buttons to enable while this entry is current. Down and Up
            /// connector entries allow all four horizontal directions, and horizontal connector
            /// entries allow only the two perpendicular to the connector axis.
            /// </summary>
            public Direction ArrowFlags
            {
                get { return _arrowFlags; }
                set { _arrowFlags = value; }
            }

            /// <summary>
            /// Resource name template; UpdateConfigNO replaces the '?' with a sensor-type letter
            /// before loading the image.
            /// </summary>
            public string ImageString
            {
                get { return _imageString; }
                set { _imageString = value; }
            }

            public double Roll
            {
                get { return _roll; }
                set { _roll = value; }
            }

            public double Pitch
            {
                get { return _pitch; }
                set { _pitch = value; }
            }

            public double Yaw
            {
                get { return _yaw; }
                set { _yaw = value; }
            }

            /// <summary>
            /// Stores every field as given; angles must already be in radians, which is why the
            /// table passes its degrees through Units.DegToRad.
            /// </summary>
            public FlagConfig(Direction connDir, Direction connFlags,Direction arrowDir, Direction arrowFlags, string imageString, double roll, double pitch, double yaw)
            {
                _connDir = connDir;
                _arrowDir = arrowDir;
                _connFlags = connFlags;
                _arrowFlags = arrowFlags;
                _imageString = imageString;
                _roll = roll;
                _pitch = pitch;
                _yaw = yaw;
            }
        };

        /// <summary>
        /// Keyed 0..15 in the order of the constructor's Add calls. Each connector/arrow pair
        /// appears in only one entry, so the radio-button handlers find at most one match, whatever
        /// order they enumerate in.
        /// </summary>
        private Dictionary<int, FlagConfig> _configFlags = new Dictionary<int, FlagConfig>(16);
        /// <summary>
        /// Connector direction of the current entry; arrDir_CheckedChanged holds it fixed while
        /// looking up the new arrow direction.
        /// </summary>
        private Direction _selConnDir;
        /// <summary>
        /// Arrow direction of the current entry; connDir_CheckedChanged holds it fixed while
        /// looking up the new connector direction.
        /// </summary>
        private Direction _selArrDir;

        /// <summary>
        /// Resource name of the image last shown, with the '?' already replaced; it stays empty
        /// until UpdateConfigNO first runs.
        /// </summary>
        private string _imageString = "";

        public MRUWizardMan1()
        {
            InitializeComponent();
            // Initial picture, shown until OnLoad calls UpdateConfigNO with the image of the
            // chosen entry.
            mruPicture.Image = CaldeviaImages.GetImage(Resources.MRUV_Down_Starboard);

            // Entries 0-3 have a Down connector and differ only in yaw, in 90 degree steps
            // starting from Bow. For example, entry 1 (connector Down, arrow Starboard) has roll
            // 0, pitch 0 and yaw DegToRad(90), about 1.5708 radians.
            _configFlags.Add(
                0, new FlagConfig(Direction.Down, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Bow,
                          (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard), "MRU?_Down_Bow", 0.0, 0.0,
                          0.0));
            _configFlags.Add(
                1, new FlagConfig(Direction.Down, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Starboard,
                          (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard), "MRU?_Down_Starboard",
                          0.0, 0.0, Units.DegToRad(90.0)));
            _configFlags.Add(
                2, new FlagConfig(Direction.Down, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Aft,
                          (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard), "MRU?_Down_Aft", 0.0,
                          0.0, Units.DegToRad(180.0)));
            _configFlags.Add(
                3, new FlagConfig(Direction.Down, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Port, (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard),
                          "MRU?_Down_Port", 0.0, 0.0, Units.DegToRad(-90.0)));

            // Entries 4-7 repeat the four arrow directions with an Up connector, which adds a 180
            // degree roll to each.
            _configFlags.Add(
                4, new FlagConfig(Direction.Up, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Bow,
                          (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard), "MRU?_Up_Bow",
                          Units.DegToRad(180.0), 0.0, 0.0));
            _configFlags.Add(
                5, new FlagConfig(Direction.Up, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Starboard,
                          (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard), "MRU?_Up_Starboard",
                          Units.DegToRad(180.0), 0.0, Units.DegToRad(90.0)));
            _configFlags.Add(
                6, new FlagConfig(Direction.Up, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Aft,
                          (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard), "MRU?_Up_Aft",
                          Units.DegToRad(180.0), 0.0, Units.DegToRad(180.0)));
            _configFlags.Add(
                7, new FlagConfig(Direction.Up, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Port, (Direction.Aft | Direction.Port | Direction.Bow | Direction.Starboard),
                          "MRU?_Up_Port", Units.DegToRad(180.0), 0.0, Units.DegToRad(-90.0)));
            // Entries 8-15 have a horizontal connector, combine a roll of plus or minus 90 degrees
            // with a yaw, and allow only the two arrow directions perpendicular to the connector.
            // IsConnectorDirectionAllowed skips them for sensors without horizontal connector
            // support.
            _configFlags.Add(
                8 , new FlagConfig(Direction.Bow, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Starboard, (Direction.Port | Direction.Starboard), "MRU?_Bow_Starboard",
                          Units.DegToRad(90.0), 0.0, Units.DegToRad(90.0)));
            _configFlags.Add(
                9 , new FlagConfig(Direction.Bow, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Port, (Direction.Port | Direction.Starboard), "MRU?_Bow_Port",
                          Units.DegToRad(-90.0), 0.0, Units.DegToRad(-90.0)));
            _configFlags.Add(
                10 , new FlagConfig(Direction.Starboard, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Aft, (Direction.Aft | Direction.Bow), "MRU?_Starboard_Aft",
                          Units.DegToRad(90.0), 0.0, Units.DegToRad(180.0)));
            _configFlags.Add(
                11 , new FlagConfig(Direction.Starboard, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Bow, (Direction.Aft | Direction.Bow), "MRU?_Starboard_Bow",
                          Units.DegToRad(-90.0), 0.0, 0.0));
            _configFlags.Add(
                12 , new FlagConfig(Direction.Aft, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Port, (Direction.Port | Direction.Starboard), "MRU?_Aft_Port",
                          Units.DegToRad(90.0), 0.0, Units.DegToRad(-90.0)));
            _configFlags.Add(
                13 , new FlagConfig(Direction.Aft, (Direction.Down | Direction.Up | Direction.Aft | Direction.Bow),
                          Direction.Starboard, (Direction.Port | Direction.Starboard), "MRU?_Aft_Starboard",
                          Units.DegToRad(-90.0), 0.0, Units.DegToRad(90.0)));
            _configFlags.Add(
                14 , new FlagConfig(Direction.Port, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Aft, (Direction.Aft | Direction.Bow), "MRU?_Port_Aft",
                          Units.DegToRad(-90.0), 0.0, Units.DegToRad(180.0)));
            _configFlags.Add(
                15 , new FlagConfig(Direction.Port, (Direction.Down | Direction.Up | Direction.Port | Direction.Starboard),
                          Direction.Bow, (Direction.Aft | Direction.Bow), "MRU?_Port_Bow",
                          Units.DegToRad(90.0), 0.0, 0.0));
        }

        /// <summary>
        /// Parses the roll text box as degrees with ENFormat and returns radians. The text is
        /// parsed on every call, so UpdateOrientation sees whatever is in the box at that moment.
        /// </summary>
        public double MainRotationRoll
        {
            get
            {
                double roll = ENFormat.StringToDouble(mainRotRoll.Text);
                return Units.DegToRad(roll);
            }
            set
            {
                // Converts radians to degrees and keeps three decimals, so pi/2 is shown as
                // "90.000".
                mainRotRoll.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000");
            }
        }

        public double MainRotationPitch
        {
            get
            {
                double pitch = ENFormat.StringToDouble(mainRotPitch.Text);
                return Units.DegToRad(pitch);
            }
            set
            {
                mainRotPitch.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000");
            }
        }

        public double MainRotationYaw
        {
            get
            {
                double yaw = ENFormat.StringToDouble(mainRotYaw.Text);
                return Units.DegToRad(yaw);
            }
            set
            {
                mainRotYaw.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000");
            }
        }

        /// <summary>
        /// Resource name of the image currently shown, after the '?' substitution in
        /// UpdateConfigNO.
        /// </summary>
        public string ImageString
        {
            get { return _imageString; }
            set { _imageString = value; }
        }

        /// <summary>
        /// Needed for deciding whether to enable the horizontal connector directions
        /// </summary>
        public IMUType SensorType { private get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Picks the starting entry from the angles already in the text boxes, moves forward past
        /// any entry whose connector direction the sensor type does not allow, then syncs the radio
        /// buttons and picture to that entry.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Clears the shared counter so the handlers start unsuspended, whatever an earlier
            // instance left behind.
            _suspendEventCount = 0;
            base.OnLoad(e);
            // Events stay suspended for the whole setup, so checking radio buttons below does not
            // trigger the CheckedChanged lookups.
            SuspendEvent();
            _configNo = UpdateOrientation();
            FlagConfig tmpConfig = _configFlags[_configNo];
            // This loop always ends, because entries 0-7 have Down or Up connectors, which
            // IsConnectorDirectionAllowed always accepts. Angles are rewritten only when the
            // starting entry is skipped; otherwise the text boxes keep their own values, which may
            // differ from the table.
            while (!IsConnectorDirectionAllowed(tmpConfig.ConnectionDirection, SensorType))
            {
                ++_configNo;
                CheckIndex();
                tmpConfig = _configFlags[_configNo];
                MainRotationRoll = tmpConfig.Roll;
                MainRotationPitch = tmpConfig.Pitch;
                MainRotationYaw = tmpConfig.Yaw;
            }
            // These must be set before the user can trigger a handler, since each handler uses the
            // other stored direction for its lookup.
            _selArrDir = tmpConfig.ArrowDirection;
            _selConnDir = tmpConfig.ConnectionDirection;
            // Enabling comes before checking. Each of these calls nests its own suspend, so the
            // counter goes up to 2 and back to 1 around each one.
            EnableArrowDirections(tmpConfig.ArrowFlags);
            CheckArrowDirections(tmpConfig.ArrowDirection);
            EnableConnectorDirections(tmpConfig.ConnectionFlags, SensorType);
            CheckConnectorDirections(tmpConfig.ConnectionDirection);
            // Shows the one-based number, resolves the image name and loads the picture.
            UpdateConfigNO(tmpConfig.ImageString);
            ResumeEvent();
        }

        #region EventHandling

        /// <summary>
        /// True while some SuspendEvent call has not yet been matched by ResumeEvent.
        /// </summary>
        private bool IsEventSuspended
        {
            get { return _suspendEventCount > 0;  }
        }

        /// <summary>
        /// Must pair with an earlier SuspendEvent; the early returns in the handlers also call it,
        /// so the count comes back to zero.
        /// </summary>
        private void ResumeEvent()
        {
            _suspendEventCount--;
        }
        private void SuspendEvent()
        {
            _suspendEventCount++;
        }
        #endregion

        /// <summary>
        /// Steps backwards, wrapping from 0 to 15, to the previous entry whose connector direction
        /// the sensor allows, then writes its angles and refreshes every radio button and the
        /// picture.
        /// </summary>
        private void prevBtn_Click(object sender, EventArgs e)
        {
            SuspendEvent();
            FlagConfig tmpConfig;
            // The decrement comes before the first test, so the current entry is never picked
            // again. Example on a sensor without horizontal connector support: from entry 8 one
            // step reaches 7, and from entry 0 the index wraps to 15 and walks down past 8 to 7.
            do
            {
                _configNo--;
                CheckIndex();
                tmpConfig = _configFlags[_configNo];
            }
            while (!IsConnectorDirectionAllowed(tmpConfig.ConnectionDirection, SensorType));
            MainRotationRoll = (float)tmpConfig.Roll;
            MainRotationPitch = (float)tmpConfig.Pitch;
            MainRotationYaw = (float)tmpConfig.Yaw;
            _selArrDir = tmpConfig.ArrowDirection;
            _selConnDir = tmpConfig.ConnectionDirection;
            EnableArrowDirections(tmpConfig.ArrowFlags);
            CheckArrowDirections(tmpConfig.ArrowDirection);
            EnableConnectorDirections(tmpConfig.ConnectionFlags, SensorType);
            CheckConnectorDirections(tmpConfig.ConnectionDirection);
            UpdateConfigNO(tmpConfig.ImageString);
            ResumeEvent();
        }
        /// <summary>
        /// Same as prevBtn_Click but steps forward, wrapping from 15 to 0. From entry 7 on a sensor
        /// without horizontal connector support it skips 8-15 and lands on 0.
        /// </summary>
        private void nextBtn_Click(object sender, EventArgs e)
        {
            SuspendEvent();
            FlagConfig tmpConfig;
            do
            {
                _configNo++;
                CheckIndex();
                tmpConfig = _configFlags[_configNo];
            } while (!IsConnectorDirectionAllowed(tmpConfig.ConnectionDirection, SensorType));

            MainRotationRoll = (float)tmpConfig.Roll;
            MainRotationPitch = (float)tmpConfig.Pitch;
            MainRotationYaw = (float)tmpConfig.Yaw;            
            _selArrDir = tmpConfig.ArrowDirection;
            _selConnDir = tmpConfig.ConnectionDirection;
            EnableArrowDirections(tmpConfig.ArrowFlags);
            CheckArrowDirections(tmpConfig.ArrowDirection);
            EnableConnectorDirections(tmpConfig.ConnectionFlags, SensorType);
            CheckConnectorDirections(tmpConfig.ConnectionDirection);
            UpdateConfigNO(tmpConfig.ImageString);
            ResumeEvent();
        }

        /// <summary>
        /// Wraps _configNo into 0..15 after one step up or down: any value below zero becomes 15
        /// and any value above 15 becomes 0.
        /// </summary>
        private void CheckIndex()
        {
            if (_configNo < 0)
                _configNo = 15;
            else if (_configNo > 15)
                _configNo = 0;
        }

        /// <summary>
        /// Shows the one-based entry number (index 0 shows "1") and loads the entry's image for the
        /// current sensor type.
        /// </summary>
        private void UpdateConfigNO(string imageString)
        {
            configNo.Text = string.Format("{0}", (_configNo + 1));
            // The '?' becomes "V" for IMUType.MRUV and "5" for every other type, so
            // "MRU?_Down_Bow" becomes "MRUV_Down_Bow" on an MRUV sensor.
            _imageString = imageString.Replace("?",(SensorType == IMUType.MRUV ? "V" : "5"));
            // The image is looked up by name in the resource set at run time, so every substituted
            // name must exist there as an image.
            mruPicture.Image = CaldeviaImages.GetImage((Image)Resources.ResourceManager.GetObject(_imageString));
            // The arrow group title also follows the sensor type.
            stxGroupBox3.Text = SensorType == IMUType.MRUV ? "+x arrow direction" : "+R arrow direction";
        }

        /// <summary>
        /// Maps the text-box angles to a table index: roll is sorted into four 90 degree sectors
        /// centred on 0, 90, 180 and -90 degrees, then yaw into the same four sectors. Pitch is not
        /// read.
        /// </summary>
        private int UpdateOrientation()
        {
            int cfgNo = 0;
            // The bounds are strict, so a roll or yaw exactly on a 45 or 135 degree border matches
            // no branch and the result stays 0. Example: roll 2 degrees and yaw 88 degrees fall in
            // the roll-0 and yaw-90 sectors, giving 1.
            if (MainRotationRoll > Units.DegToRad(-45) && MainRotationRoll < Units.DegToRad(45))
            {
                if (MainRotationYaw > Units.DegToRad(-45) && (MainRotationYaw < Units.DegToRad(45)))
                    cfgNo = 0; // Down Bow
                else if (MainRotationYaw > Units.DegToRad(45) && (MainRotationYaw < Units.DegToRad(135)))
                    cfgNo = 1; // Down Starboard
                else if (MainRotationYaw > Units.DegToRad(135) || (MainRotationYaw < Units.DegToRad(-135)))
                    cfgNo = 2; // Down Aft
                else if (MainRotationYaw < Units.DegToRad(-45) & (MainRotationYaw > Units.DegToRad(-135)))
                    cfgNo = 3; // Down Port
            }
            else if (MainRotationRoll > Units.DegToRad(45) && (MainRotationRoll < Units.DegToRad(135)))
            {
                // Roll near 90 degrees: yaw 180 gives 10, yaw 90 gives 8, yaw -90 gives 12 and yaw
                // 0 gives 15, matching the angles of those table entries.
                if (MainRotationYaw > Units.DegToRad(135) || (MainRotationYaw < Units.DegToRad(-135)))
                    cfgNo = 10; // Starboard Aft
                else if (MainRotationYaw > Units.DegToRad(45) && (MainRotationYaw < Units.DegToRad(135)))
                    cfgNo = 8; // Bow Starboard
                else if (MainRotationYaw < Units.DegToRad(-45) && (MainRotationYaw > Units.DegToRad(-135)))
                    cfgNo = 12; // Aft Port
                else if (MainRotationYaw > Units.DegToRad(-45) && (MainRotationYaw < Units.DegToRad(45)))
                    cfgNo = 15; // Port Bow
            }
            else if (MainRotationRoll > Units.DegToRad(135) || (MainRotationRoll < Units.DegToRad(-135)))
            {
                // Any roll beyond plus or minus 135 degrees, including values past 180 such as
                // 200, counts as upside down and selects 4-7.
                if (MainRotationYaw > Units.DegToRad(-45) && (MainRotationYaw < Units.DegToRad(45)))
                    cfgNo = 4; // Up Bow
                else if (MainRotationYaw > Units.DegToRad(45) && (MainRotationYaw < Units.DegToRad(135)))
                    cfgNo = 5; // Up Starboard
                else if (MainRotationYaw > Units.DegToRad(135) || (MainRotationYaw < Units.DegToRad(-135)))
                    cfgNo = 6; // Up Aft
                else if (MainRotationYaw < Units.DegToRad(-45) && (MainRotationYaw > Units.DegToRad(-135)))
                    cfgNo = 7; // Up Port
            }
            else if (MainRotationRoll < Units.DegToRad(-45) && (MainRotationRoll > Units.DegToRad(-135)))
            {
                // Roll near -90 degrees: yaw -90 gives 9, yaw 0 gives 11, yaw 90 gives 13 and yaw
                // 180 gives 14.
                if (MainRotationYaw < Units.DegToRad(-45) && (MainRotationYaw > Units.DegToRad(-135)))
                    cfgNo = 9; // Bow Port
                else if (MainRotationYaw > Units.DegToRad(-45) && (MainRotationYaw < Units.DegToRad(45)))
                    cfgNo = 11; // Starboard Bow
                else if (MainRotationYaw > Units.DegToRad(45) && (MainRotationYaw < Units.DegToRad(135)))
                    cfgNo = 13; // Aft Starboard
                else if (MainRotationYaw > Units.DegToRad(135) || (MainRotationYaw < Units.DegToRad(-135)))
                    cfgNo = 14; // Port Aft
            }
            return cfgNo;
        }

        /// <summary>
        /// Enables each connector radio button whose bit is set in the mask, but Port, Starboard,
        /// Aft and Bow only for sensors that SupportsHorizontalConnector accepts. Events stay
        /// suspended, so enabling a button cannot start a lookup.
        /// </summary>
        private void EnableConnectorDirections(Direction dir, IMUType mruType)
        {
            SuspendEvent();
            connDirDown.Enabled = ((dir & Direction.Down) == Direction.Down); 
            connDirUp.Enabled = ((dir & Direction.Up) == Direction.Up); 
            connDirPort.Enabled = ((dir & Direction.Port) == Direction.Port) && SupportsHorizontalConnector(mruType);
            connDirStarboard.Enabled = ((dir & Direction.Starboard) == Direction.Starboard) && SupportsHorizontalConnector(mruType);
            connDirAft.Enabled = ((dir & Direction.Aft) == Direction.Aft) && SupportsHorizontalConnector(mruType);
            connDirBow.Enabled = ((dir & Direction.Bow) == Direction.Bow) && SupportsHorizontalConnector(mruType);
            ResumeEvent();
        }

        /// <summary>
        /// Checks the button for each set bit; the table stores single-bit values, so exactly one
        /// button ends up checked.
        /// </summary>
        private void CheckConnectorDirections(Direction dir)
        {
            SuspendEvent();
            connDirDown.Checked = ((dir & Direction.Down) == Direction.Down);
            connDirUp.Checked = ((dir & Direction.Up) == Direction.Up);
            connDirPort.Checked = ((dir & Direction.Port) == Direction.Port);
            connDirStarboard.Checked = ((dir & Direction.Starboard) == Direction.Starboard);
            connDirAft.Checked = ((dir & Direction.Aft) == Direction.Aft);
            connDirBow.Checked = ((dir & Direction.Bow) == Direction.Bow);
            ResumeEvent();
        }

        /// <summary>
        /// Enables the arrow buttons named by the mask; unlike the connector version, this one
        /// applies no sensor-type filter.
        /// </summary>
        private void EnableArrowDirections(Direction dir)
        {
            SuspendEvent();
            arrDirAft.Enabled = ((dir & Direction.Aft) == Direction.Aft);
            arrDirBow.Enabled = ((dir & Direction.Bow) == Direction.Bow);
            arrDirPort.Enabled = ((dir & Direction.Port) == Direction.Port);
            arrDirStarboard.Enabled = ((dir & Direction.Starboard) == Direction.Starboard);
            arrDirUp.Enabled = ((dir & Direction.Up) == Direction.Up);
            arrDirDown.Enabled = ((dir & Direction.Down) == Direction.Down);
            ResumeEvent();
        }

        /// <summary>
        /// Same pattern as CheckConnectorDirections, applied to the arrow buttons.
        /// </summary>
        private void CheckArrowDirections(Direction dir)
        {
            SuspendEvent();
            arrDirAft.Checked = ((dir & Direction.Aft) == Direction.Aft);
            arrDirBow.Checked = ((dir & Direction.Bow) == Direction.Bow);
            arrDirPort.Checked = ((dir & Direction.Port) == Direction.Port);
            arrDirStarboard.Checked = ((dir & Direction.Starboard) == Direction.Starboard);
            arrDirUp.Checked = ((dir & Direction.Up) == Direction.Up);
            arrDirDown.Checked = ((dir & Direction.Down) == Direction.Down);
            ResumeEvent();
        }

        /// <summary>
        /// Runs when the user picks a connector direction. It finds the entry with that connector
        /// and the current arrow, applies its angles, re-derives _configNo, and limits the arrow
        /// buttons to that entry's allowed set.
        /// </summary>
        private void connDir_CheckedChanged(object sender, EventArgs e)
        {
            if (IsEventSuspended)
                return;
            // Radio buttons raise CheckedChanged both for the button being cleared and for the one
            // being set; only the newly checked button is handled.
            if (!((CaldeviaRadioButton)sender).Checked)
                return;
            SuspendEvent();
            FlagConfig foundConfig = null;            
            foreach (KeyValuePair<int, FlagConfig> enumConfig in _configFlags)
            {
                // Matches the enum member name against the button text, so the button texts set in
                // the designer must stay equal to the Direction names.
                if ((enumConfig.Value.ConnectionDirection).ToString() == ((CaldeviaRadioButton)sender).Text)
                    if (enumConfig.Value.ArrowDirection == _selArrDir)
                    {
                        foundConfig = enumConfig.Value;
                        break;
                    }
            }
            // Handles a connector with no entry for the current arrow, such as Bow with arrow Aft;
            // the angles, index and picture then stay as they were.
            if (foundConfig == null)
            {
                ResumeEvent();
                return;
            }
            _selConnDir = foundConfig.ConnectionDirection;
            MainRotationRoll = foundConfig.Roll;
            MainRotationPitch = foundConfig.Pitch;
            MainRotationYaw = foundConfig.Yaw;            
            // The index is recomputed from the applied angles rather than taken from the
            // dictionary key. For the table's own angles UpdateOrientation returns that entry's
            // key: Up with arrow Bow gives roll 180 and yaw 0, hence 4.
            _configNo = UpdateOrientation();

            // Only the arrow buttons' enabled state changes here; their checked state is left
            // alone because the arrow direction did not change.
            EnableArrowDirections(foundConfig.ArrowFlags);
            UpdateConfigNO(foundConfig.ImageString);
            ResumeEvent();
        }

        /// <summary>
        /// Mirror of connDir_CheckedChanged for the arrow buttons: it keeps the current connector,
        /// finds the entry with the new arrow, applies its angles and re-limits the connector
        /// buttons.
        /// </summary>
        private void arrDir_CheckedChanged(object sender, EventArgs e)
        {
            if (IsEventSuspended)
                return;
            if (!((CaldeviaRadioButton)sender).Checked)
                return;
            SuspendEvent();
            FlagConfig foundConfig = null;            
            foreach (KeyValuePair<int, FlagConfig> enumConfig in _configFlags)
            {                
                // Uses the same name-to-text match as the connector handler, but against
                // ArrowDirection.
                if ((enumConfig.Value.ArrowDirection).ToString() == ((CaldeviaRadioButton)sender).Text)
                {
                    if (enumConfig.Value.ConnectionDirection == _selConnDir)
                    {
                        foundConfig = enumConfig.Value;
                        break;
                    }
                }
            }
            if (foundConfig == null)
            {
                ResumeEvent();
                return;
            }
            _selArrDir = foundConfig.ArrowDirection;
            MainRotationRoll = foundConfig.Roll;
            MainRotationPitch = foundConfig.Pitch;
            MainRotationYaw = foundConfig.Yaw;            
            _configNo = UpdateOrientation();
            // The sensor type is passed again so that horizontal connector buttons stay disabled
            // on sensors without that support.
            EnableConnectorDirections(foundConfig.ConnectionFlags, SensorType);
            UpdateConfigNO(foundConfig.ImageString);
            ResumeEvent();
        }

        /// <summary>
        /// Returns false only for MRU_E, MRUATS and MRU1; every other IMUType, including MRUV,
        /// supports a horizontal connector.
        /// </summary>
        private static bool SupportsHorizontalConnector(IMUType mruType)
        {
            if (mruType == IMUType.MRU_E ||
                mruType == IMUType.MRUATS ||
                mruType == IMUType.MRU1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// OnLoad and the Prev/Next buttons use this to skip entries the sensor type cannot take.
        /// Horizontal connector directions pass only when horizontal connectors are supported,
        /// while Down and Up always pass.
        /// </summary>
        private static bool IsConnectorDirectionAllowed(MRUWizardMan1.Direction connectorDirection, IMUType mruType)
        {
            bool softwCanDecideCfg = !SupportsHorizontalConnector(mruType);
            switch (connectorDirection)
            {
                case MRUWizardMan1.Direction.Port:
                case MRUWizardMan1.Direction.Starboard:
                case MRUWizardMan1.Direction.Aft:
                case MRUWizardMan1.Direction.Bow:
                    return !softwCanDecideCfg;
                default:
                    return true;
            }
        }
    }
}

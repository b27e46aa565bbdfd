/*
 * Builds a two-step wizard for the MRU mounting. The first page holds the main rotation. The
 * second holds three text boxes for small roll, pitch and yaw offsets in degrees, plus a help
 * picture that can be toggled. When an offset box is validated, its value goes out in radians
 * through ValidationRequest. If the handler reports no error, the mounting angles are recomputed
 * from the main rotation and all three offsets, and DataChanged follows. Wizard navigation events
 * are passed on unchanged, and Show restarts the wizard each time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Properties;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Wizards;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.Wizard;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The MRU mounting wizard: step 0 picks the main mounting orientation (MRUWizardMan1: connector and
    /// arrow directions giving the main rotation), step 1 adds the small misalignment offsets; the mounting
    /// angles are the main rotation followed by the offsets (roll, pitch, yaw in radians).
    /// </summary>
    public class AutomountView : CaldeviaUserControl, IAutomountView
    {
        private readonly Wizard _wizard = new Wizard();
        private readonly MRUWizardMan1 _orientationPage = new MRUWizardMan1();
        private readonly CaldeviaTextBox _offsetRoll = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _offsetPitch = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _offsetYaw = new CaldeviaTextBox();
        private readonly CaldeviaLabel _mountAngles = new CaldeviaLabel();
        private readonly CaldeviaPanel _helpPanel = new CaldeviaPanel();
        private readonly PictureBox _helpPicture = new PictureBox();
        private readonly ErrorProvider _errors = new ErrorProvider();
        /// <summary>
        /// Tags every offset validation request so the handler knows which sensor it concerns.
        /// </summary>
        private readonly int _sensorId;
        /// <summary>
        /// Radians. Roll starts as NaN and pitch and yaw as 0 until ComputeMountingAngles or the
        /// MountAng setters assign them.
        /// </summary>
        private double _mountRoll = double.NaN, _mountPitch, _mountYaw;

        public event EventHandler<MruGeometryValidationEventArgs> ValidationRequest;
        public event EventHandler<PreStepChangedEventArgs> PreStepChanged;
        public event EventHandler<StepChangedEventArgs> StepChanged;
        public event EventHandler Finished;
        public event EventHandler Cancelled;
        public event EventHandler ShowMisalignButtonPressed;
        public event EventHandler DataChanged;

        public AutomountView(TaltezoProduct product, int sensorId, EulerAngles angle, IMUType sensorType)
        {
            Product = product;
            _sensorId = sensorId;
            _orientationPage.SensorType = sensorType;
            // A missing or invalid angle leaves the orientation page with its own defaults.
            if (angle != null && EulerAngles.IsValid(angle))
            {
                _orientationPage.MainRotationRoll = angle.Roll;
                _orientationPage.MainRotationPitch = angle.Pitch;
                _orientationPage.MainRotationYaw = angle.Yaw;
            }
            _wizard.Dock = DockStyle.Fill;
            Controls.Add(_wizard);
            // Step order matters: CurrentPage 0 is the orientation page and 1 is the misalignment
            // panel.
            _wizard.AddStep(_orientationPage, "Main mounting orientation");

            var offsets = new TableLayoutPanel { Dock = DockStyle.Top, Height = 120, ColumnCount = 2 };
            AddRow(offsets, "Roll offset [deg]", _offsetRoll, MruGeometryPropertyType.AngleRoll);
            AddRow(offsets, "Pitch offset [deg]", _offsetPitch, MruGeometryPropertyType.AnglePitch);
            AddRow(offsets, "Yaw offset [deg]", _offsetYaw, MruGeometryPropertyType.AngleYaw);
            var help = new CaldeviaButton { Text = "Help", Width = 80 };
            // The handler is copied before the null check so that a subscriber removed in between
            // cannot lead to a call on null; the wizard forwards below use the same pattern.
            help.Click += (s, e) => { var h = ShowMisalignButtonPressed; if (h != null) h(this, EventArgs.Empty); };
            // AddRow has filled rows 0 to 2, so the button and the angle label take row 3.
            offsets.Controls.Add(help, 0, 3);
            _mountAngles.AutoSize = true;
            offsets.Controls.Add(_mountAngles, 1, 3);
            _helpPicture.SizeMode = PictureBoxSizeMode.Zoom;
            _helpPicture.Dock = DockStyle.Fill;
            _helpPanel.Controls.Add(_helpPicture);
            _helpPanel.Controls.Add(new CaldeviaLabel { Dock = DockStyle.Top, Height = 40, Text = "The offsets are the small angles by which the MRU is turned from the main orientation, about its own axes." });
            _helpPanel.Visible = false;
            var misalignment = new CaldeviaPanel();
            // Controls dock in reverse z-order, so offsets, added last, is docked first and takes
            // the top 120 pixels; the help panel then fills what remains below it.
            _helpPanel.Dock = DockStyle.Fill;
            misalignment.Controls.Add(_helpPanel);
            misalignment.Controls.Add(offsets);
            _wizard.AddStep(misalignment, "Misalignment");

            _wizard.PreStepChanged += (s, e) => { var h = PreStepChanged; if (h != null) h(this, e); };
            _wizard.StepChanged += (s, e) => { var h = StepChanged; if (h != null) h(this, e); };
            _wizard.Finished += (s, e) => { var h = Finished; if (h != null) h(this, e); };
            _wizard.Cancelled += (s, e) => { var h = Cancelled; if (h != null) h(this, e); };
            // Starts all three offsets at zero, so a fresh wizard adds no misalignment to the main
            // rotation.
            ResetOffsetAngles();
        }

        private void AddRow(TableLayoutPanel table, string label, CaldeviaTextBox box, MruGeometryPropertyType type)
        {
            // Each cell is fixed: under Mono the error provider adds its icon to the box's parent, the table.
            int row = table.Controls.Count / 2;
            table.Controls.Add(new CaldeviaLabel { Text = label, AutoSize = true }, 0, row);
            table.Controls.Add(box, 1, row);
            box.Validating += (s, e) =>
            {
                // The text is read in degrees and passed on in radians, e.g. "1.5" becomes about
                // 0.02618.
                var args = new MruGeometryValidationEventArgs(_sensorId, type, Units.DegToRad(ENFormat.StringToDouble(box.Text)));
                var h = ValidationRequest;
                if (h != null)
                    h(this, args);
                // Any result other than Error counts as accepted. e.Cancel is never set, so focus
                // can leave a box that shows an error.
                bool ok = args.Result != MruGeometryValidationType.Error;
                _errors.SetError(box, ok ? "" : args.ValidationMessage);
                if (ok)
                {
                    // Reads the text of all three offset boxes, not only the one just validated.
                    ComputeMountingAngles();
                    var changed = DataChanged;
                    if (changed != null)
                        changed(this, EventArgs.Empty);
                }
            };
        }

        #region ISubView
        public TaltezoProduct Product { private get; set; }

        public void ShowView()
        {
            // Within this class this calls the new Show below, not Control.Show, so the wizard
            // restarts.
            Show();
        }

        public void HideView()
        {
            Hide();
        }

        public void SetControlProperties(string controlName, Point location, bool visible)
        {
            // Searches child controls at every depth and moves every control with that name,
            // showing or hiding it.
            foreach (Control c in Controls.Find(controlName, true))
            {
                c.Location = location;
                c.Visible = visible;
            }
        }

        public void InitializeView(IDictionary<string, ConfigurationPanelSpecification> panels)
        {
        }
        #endregion

        /// <summary>
        /// Declared with new rather than as an override, so a caller holding this view as a Control
        /// gets the base Show without BringToFront and the wizard restart.
        /// </summary>
        public new void Show()
        {
            base.Show();
            // In front of the page it runs over, which stays in the same container.
            BringToFront();
            // Each showing starts again at the first step.
            _wizard.Restart();
        }

        public bool BackButtonEnabled { get { return _wizard.BackButtonEnabled; } set { _wizard.BackButtonEnabled = value; } }
        public bool NextButtonEnabled { get { return _wizard.NextButtonEnabled; } set { _wizard.NextButtonEnabled = value; } }
        public uint CurrentPage { get { return _wizard.CurrentStep; } }

        #region Main rotation and offsets
        public double MainRotationRoll { get { return _orientationPage.MainRotationRoll; } set { _orientationPage.MainRotationRoll = value; } }
        public double MainRotationPitch { get { return _orientationPage.MainRotationPitch; } set { _orientationPage.MainRotationPitch = value; } }
        public double MainRotationYaw { get { return _orientationPage.MainRotationYaw; } set { _orientationPage.MainRotationYaw = value; } }

        public string ImageString
        {
            get { return _orientationPage.ImageString; }
            set
            {
                _orientationPage.ImageString = value;
                // The same name drives the orientation page and looks up the help image in the
                // project resources; null or empty removes the picture.
                _helpPicture.Image = string.IsNullOrEmpty(value) ? null : CaldeviaImages.GetImage((Image)Resources.ResourceManager.GetObject(value));
            }
        }

        /// <summary>
        /// Each setter redraws the label, so ComputeMountingAngles updates it three times, once per
        /// angle.
        /// </summary>
        public double MountAngRoll { get { return _mountRoll; } set { _mountRoll = value; ShowMountAngles(); } }
        public double MountAngPitch { get { return _mountPitch; } set { _mountPitch = value; ShowMountAngles(); } }
        public double MountAngYaw { get { return _mountYaw; } set { _mountYaw = value; ShowMountAngles(); } }

        private void ShowMountAngles()
        {
            // The stored radians are shown in degrees to three decimals, e.g. 1.605703 rad shows
            // as 92.000.
            _mountAngles.Text = string.Format("Mounting angles: roll {0}, pitch {1}, yaw {2} deg",
                ENFormat.DoubleToString(Units.RadToDeg(_mountRoll), "0.000"), ENFormat.DoubleToString(Units.RadToDeg(_mountPitch), "0.000"),
                ENFormat.DoubleToString(Units.RadToDeg(_mountYaw), "0.000"));
        }

        public void ShowMisalignHelp(Control container)
        {
            // Each call flips the help panel between shown and hidden.
            _helpPanel.Visible = !_helpPanel.Visible;
        }

        /// <summary>
        /// The mounting rotation is the main rotation followed by the offset rotation (both roll about x,
        /// pitch about y, yaw about z, applied z-y-x); its roll, pitch and yaw are the mounting angles.
        /// </summary>
        public void ComputeMountingAngles()
        {
            // The main rotation is already in radians; the offsets are typed in degrees and
            // converted.
            double[,] main = Matrix(MainRotationRoll, MainRotationPitch, MainRotationYaw);
            double[,] offset = Matrix(Units.DegToRad(ENFormat.StringToDouble(_offsetRoll.Text)),
                                      Units.DegToRad(ENFormat.StringToDouble(_offsetPitch.Text)),
                                      Units.DegToRad(ENFormat.StringToDouble(_offsetYaw.Text)));
            double[,] r = new double[3, 3];
            // r = main × offset, so the offset turns the MRU about its own axes after the main
            // rotation.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int k = 0; k < 3; k++)
                        r[i, j] += main[i, k] * offset[k, j];
            // r[2,0] equals -sin(pitch), and clamping to [-1, 1] stops rounding just past ±1 from
            // making Asin return NaN. Trace: a main yaw of 90° and an offset yaw of 2°, with all
            // other angles 0, give r = Rz(92°). So pitch is 0, roll is atan2(0, 1) = 0 and yaw is
            // atan2(sin 92°, cos 92°) = 92°.
            MountAngPitch = -Math.Asin(Math.Max(-1.0, Math.Min(1.0, r[2, 0])));
            MountAngRoll = Math.Atan2(r[2, 1], r[2, 2]);
            // Near a pitch of ±90°, r[2,1], r[2,2], r[1,0] and r[0,0] all approach zero, and roll
            // and yaw can no longer be told apart.
            MountAngYaw = Math.Atan2(r[1, 0], r[0, 0]);
        }

        private static double[,] Matrix(double roll, double pitch, double yaw)
        {
            // Writes out Rz(yaw)·Ry(pitch)·Rx(roll). Its bottom row is -sin(pitch),
            // cos(pitch)·sin(roll), cos(pitch)·cos(roll), which is what ComputeMountingAngles
            // reads back.
            double cr = Math.Cos(roll), sr = Math.Sin(roll), cp = Math.Cos(pitch), sp = Math.Sin(pitch), cy = Math.Cos(yaw), sy = Math.Sin(yaw);
            return new[,]
            {
                { cy * cp, cy * sp * sr - sy * cr, cy * sp * cr + sy * sr },
                { sy * cp, sy * sp * sr + cy * cr, sy * sp * cr - cy * sr },
                { -sp, cp * sr, cp * cr }
            };
        }

        public void ResetOffsetAngles()
        {
            // Only the text is reset. The mounting angles are not recomputed, and no validation or
            // DataChanged runs.
            _offsetRoll.Text = _offsetPitch.Text = _offsetYaw.Text = ENFormat.DoubleToString(0.0, "0.000");
        }
        #endregion
    }
}

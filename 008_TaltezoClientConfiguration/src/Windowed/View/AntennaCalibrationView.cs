/*
 * Builds the whole three-step calibration wizard in code and serves as its view. The constructor
 * creates every page, wires wizard and button clicks to the view's own events, and starts both
 * accuracies at 1.0. A presenter drives it through properties and methods: settings are read from
 * text boxes and the settings page, StartCalibration resets the sampling page before samples
 * arrive through AddSample, and result values are passed in radians and shown in degrees. Three
 * flags record user changes (deleted samples, a typed reference heading, edited accuracies), so
 * the presenter can tell user edits from its own updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Wizards;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.Wizard;
using Taltezo.UI.Drawing;
using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    /// <summary>
    /// The antenna calibration wizard: step 0 the calibration settings (CalibrationWizard2 and the
    /// baseline accuracies), step 1 the sampling (table, mean and standard deviation, graphs), step 2
    /// the resulting heading offset from a reference heading. Headings are in radians, shown in degrees.
    /// </summary>
    public class AntennaCalibrationView : CaldeviaUserControl, IAntennaCalibrationView
    {
        /// <summary>
        /// The wizard owns the three step pages and its Back and Next buttons; the button and page
        /// properties below only pass through to it.
        /// </summary>
        private readonly Wizard _wizard = new Wizard();
        /// <summary>
        /// Created in the constructor because it needs the beam-mounted flag.
        /// </summary>
        private readonly CalibrationWizard2 _settingsPage;
        /// <summary>
        /// A single graph control, cleared by StartCalibration and filled by AddSample.
        /// </summary>
        private readonly CalibrationWizardGraphs _graphs = new CalibrationWizardGraphs();
        private readonly CaldeviaTextBox _lengthAccuracy = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _heightAccuracy = new CaldeviaTextBox();
        private readonly CaldeviaLabel _status = new CaldeviaLabel();
        private readonly CaldeviaProgressBar _progress = new CaldeviaProgressBar();
        private readonly CaldeviaLabel _timeLeft = new CaldeviaLabel();
        /// <summary>
        /// Each row's Tag holds the BaselineResponse it shows, so the table is also the sample
        /// store.
        /// </summary>
        private readonly ListView _samples = new ListView();
        private readonly CaldeviaLabel _mean = new CaldeviaLabel();
        private readonly CaldeviaLabel _stdDev = new CaldeviaLabel();
        private readonly CaldeviaPanel _graphPanel = new CaldeviaPanel();
        private readonly CaldeviaTextBox _referenceHeading = new CaldeviaTextBox();
        private readonly CaldeviaLabel _gnssHeading = new CaldeviaLabel();
        private readonly CaldeviaLabel _headingOffset = new CaldeviaLabel();
        private readonly CaldeviaLabel _resultHeadingOffset = new CaldeviaLabel();
        private readonly CaldeviaButton _saveButton = new CaldeviaButton();
        private readonly CaldeviaButton _revertButton = new CaldeviaButton();
        /// <summary>
        /// Set when the user deletes samples; cleared by StartCalibration and FillSampleTable.
        /// </summary>
        private bool _samplesModified;
        /// <summary>
        /// Set when the user types a reference heading; cleared by Restart.
        /// </summary>
        private bool _referenceModified;
        /// <summary>
        /// True only while ReferenceHeading writes the text box, so the resulting TextChanged is
        /// not taken as a user edit.
        /// </summary>
        private bool _settingReference;

        public event EventHandler<PreStepChangedEventArgs> PreStepChanged;
        public event EventHandler<StepChangedEventArgs> StepChanged;
        public event EventHandler Finished;
        public event EventHandler Cancelled;
        public event EventHandler DataChangedEvent;
        public event EventHandler RevertButtonPressed;
        public event EventHandler SaveButtonPressed;
        public event EventHandler ShowGraphButtonPressed;
        public event EventHandler ComputeButtonPressed;
        public event EventHandler ExportLogPressed;

        public AntennaCalibrationView(bool beamMountedAntenna)
        {
            _settingsPage = new CalibrationWizard2(beamMountedAntenna);
            _wizard.Dock = DockStyle.Fill;
            Controls.Add(_wizard);

            // Step 0: settings
            var settings = new CaldeviaPanel();
            // The Fill control is added before the Bottom one, so WinForms docks the accuracy row
            // first and the settings page takes the rest.
            _settingsPage.Dock = DockStyle.Fill;
            // Two columns: controls fill the cells row by row, so each label sits left of its text
            // box.
            var accuracies = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 60, ColumnCount = 2 };
            accuracies.Controls.Add(new CaldeviaLabel { Text = "Baseline length accuracy [m]", AutoSize = true });
            accuracies.Controls.Add(_lengthAccuracy);
            accuracies.Controls.Add(new CaldeviaLabel { Text = "Height difference accuracy [m]", AutoSize = true });
            accuracies.Controls.Add(_heightAccuracy);
            _lengthAccuracy.TextChanged += OnAccuracyChanged;
            _heightAccuracy.TextChanged += OnAccuracyChanged;
            // Next is enabled only while the settings page validates, so the user cannot reach
            // sampling with bad settings.
            _settingsPage.ValidationStatusChanged += delegate { NextButtonEnabled = _settingsPage.ValidationStatus; };
            settings.Controls.Add(_settingsPage);
            settings.Controls.Add(accuracies);
            _wizard.AddStep(settings, "Calibration settings");

            // Step 1: sampling
            var sampling = new CaldeviaPanel();
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            _progress.Width = 250;
            _timeLeft.AutoSize = true;
            var graphButton = new CaldeviaButton { Text = "Graphs", Width = 80 };
            // The lambda reads the event when clicked, so handlers added after construction are
            // raised too.
            graphButton.Click += (s, e) => Raise(ShowGraphButtonPressed);
            top.Controls.AddRange(new Control[] { _progress, _timeLeft, graphButton, _status });
            _status.AutoSize = true;
            _samples.View = System.Windows.Forms.View.Details;
            _samples.FullRowSelect = true;
            _samples.Dock = DockStyle.Left;
            _samples.Width = 420;
            // The columns show degrees although samples are passed in radians; Row does the
            // conversion.
            foreach (var column in new[] { "Time [s]", "GNSS hdg [deg]", "Gyro hdg [deg]", "Length [m]", "Height diff [m]" })
                _samples.Columns.Add(column, 80);
            _samples.KeyDown += OnSampleKeyDown;
            var stats = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.TopDown };
            _mean.AutoSize = _stdDev.AutoSize = true;
            stats.Controls.AddRange(new Control[] { _mean, _stdDev });
            _graphPanel.Dock = DockStyle.Fill;
            // Added in the order Fill, Left, Bottom, Top: WinForms docks the later ones first, so
            // the graphs take the space left by the table, statistics and top bar.
            sampling.Controls.Add(_graphPanel);
            sampling.Controls.Add(_samples);
            sampling.Controls.Add(stats);
            sampling.Controls.Add(top);
            _wizard.AddStep(sampling, "Calibration");
            // The graphs go into the sampling page at once; ShowGraphsView can move them to
            // another container.
            ShowGraphsView(_graphPanel);

            // Step 2: result
            var result = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            var compute = new CaldeviaButton { Text = "Compute" };
            var export = new CaldeviaButton { Text = "Export log" };
            _saveButton.Text = "Save log";
            _revertButton.Text = "Load log";
            compute.Click += (s, e) => Raise(ComputeButtonPressed);
            export.Click += (s, e) => Raise(ExportLogPressed);
            _saveButton.Click += (s, e) => Raise(SaveButtonPressed);
            _revertButton.Click += (s, e) => Raise(RevertButtonPressed);
            _referenceHeading.TextChanged += OnReferenceHeadingChanged;
            foreach (var label in new[] { _gnssHeading, _headingOffset, _resultHeadingOffset })
                label.AutoSize = true;
            result.Controls.Add(new CaldeviaLabel { Text = "Reference heading [deg]", AutoSize = true });
            result.Controls.Add(_referenceHeading);
            result.Controls.Add(new CaldeviaLabel { Text = "GNSS heading [deg]", AutoSize = true });
            result.Controls.Add(_gnssHeading);
            result.Controls.Add(new CaldeviaLabel { Text = "Heading offset [deg]", AutoSize = true });
            result.Controls.Add(_headingOffset);
            result.Controls.Add(new CaldeviaLabel { Text = "New heading offset [deg]", AutoSize = true });
            result.Controls.Add(_resultHeadingOffset);
            result.Controls.Add(compute);
            result.Controls.Add(export);
            result.Controls.Add(_saveButton);
            result.Controls.Add(_revertButton);
            _wizard.AddStep(result, "Result");

            // The wizard's events are re-raised with this view as sender, copying the handler
            // first so an unsubscribe between the check and the call cannot leave it null.
            _wizard.PreStepChanged += (s, e) => { var h = PreStepChanged; if (h != null) h(this, e); };
            _wizard.StepChanged += (s, e) => { var h = StepChanged; if (h != null) h(this, e); };
            _wizard.Finished += (s, e) => Raise(Finished);
            _wizard.Cancelled += (s, e) => Raise(Cancelled);
            // Both accuracies start at 1.000 m.
            BaselineLengthAccuracy = HeightDiffAccuracy = 1.0;
        }

        private void Raise(EventHandler handler)
        {
            // Callers pass the event's current delegate; null means no subscribers.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// new hides Control.Show rather than overriding it, so Restart runs only when Show is
        /// called through this type.
        /// </summary>
        public new void Show()
        {
            base.Show();
            Restart();
        }

        public bool BackButtonEnabled { get { return _wizard.BackButtonEnabled; } set { _wizard.BackButtonEnabled = value; } }
        public bool NextButtonEnabled { get { return _wizard.NextButtonEnabled; } set { _wizard.NextButtonEnabled = value; } }
        public string NextButtonText { get { return _wizard.NextButtonText; } set { _wizard.NextButtonText = value; } }
        public uint CurrentPage { get { return _wizard.CurrentStep; } }

        public void Restart()
        {
            // Only the reference flag is reset here; the sample state is reset by
            // StartCalibration.
            _referenceModified = false;
            _wizard.Restart();
        }

        #region Settings
        public double BaselineLengthAccuracy
        {
            // Parsed with ENFormat on every read; setting the value changes the text, which raises
            // TextChanged and so marks the accuracies as changed.
            get { return ENFormat.StringToDouble(_lengthAccuracy.Text); }
            // Shown with three decimals, e.g. 0.05 becomes 0.050.
            set { _lengthAccuracy.Text = ENFormat.DoubleToString(value, "0.000"); }
        }

        public double HeightDiffAccuracy
        {
            get { return ENFormat.StringToDouble(_heightAccuracy.Text); }
            set { _heightAccuracy.Text = ENFormat.DoubleToString(value, "0.000"); }
        }

        /// <summary>
        /// Set by any text change in either accuracy box; nothing in this view clears it.
        /// </summary>
        public bool UnappliedAccuracyChanges { get; set; }

        private void OnAccuracyChanged(object sender, EventArgs e)
        {
            UnappliedAccuracyChanges = true;
        }

        public int CalibrationPeriod
        {
            get { return _settingsPage.CalibrationPeriod; }
            set { _settingsPage.CalibrationPeriod = value; }
        }

        public uint MessageInterval
        {
            get { return _settingsPage.MessageInterval; }
            set { _settingsPage.MessageInterval = value; }
        }

        public bool MeasurementsAvailable
        {
            // Same button as EnableSaveButton: whichever is set last wins.
            set { _saveButton.Enabled = value; }
        }

        public void SetStatusText(string text)
        {
            SetStatusText(text, true);
        }

        public void SetStatusText(string text, bool ok)
        {
            _status.Text = text;
            // ok false turns the text red; the one-argument overload always passes ok true.
            _status.ForeColor = ok ? CaldeviaColours.LabelText : Color.Red;
        }
        #endregion

        #region Sampling
        public void StartCalibration()
        {
            // Resets the table, the deletion flag and the graphs before the first sample, then
            // sets the countdown to the whole period.
            _samples.Items.Clear();
            _samplesModified = false;
            _graphs.Clear();
            _graphs.CalibrationPeriod = CalibrationPeriod;
            _progress.Maximum = 100;
            // The bar runs from 0 to 100, so the caller passes a percentage.
            Progress = 0;
            TimeLeft = CalibrationPeriod;
        }

        public int TimeLeft
        {
            get { return _timeLeftSeconds; }
            // Seconds are shown as minutes:seconds; 125 gives Time left: 2:05.
            set { _timeLeftSeconds = value; _timeLeft.Text = string.Format("Time left: {0}:{1:00}", value / 60, value % 60); }
        }
        /// <summary>
        /// Backing store for TimeLeft, in seconds.
        /// </summary>
        private int _timeLeftSeconds;

        public uint Progress
        {
            get { return (uint)_progress.Value; }
            // Clamped to the bar's Maximum before the cast, so 150 with Maximum 100 is set as 100.
            set { _progress.Value = (int)Math.Min(value, (uint)_progress.Maximum); }
        }

        public void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
        {
            _samples.Items.Add(Row(time, gnssHeading, gyroHeading, baseLength, baseHeightDiff));
            // Table and graphs get the same values; FillSampleTable fills only the table.
            _graphs.AddSample(time, gnssHeading, gyroHeading, baseLength, baseHeightDiff);
        }

        private static ListViewItem Row(double time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
        {
            // The raw values are kept in the Tag so GetSampleTable returns them unrounded rather
            // than the three-decimal text.
            var br = new BaselineResponse { timestamp = time, gnssHeading = gnssHeading, gyroHeading = gyroHeading, baseLength = baseLength, baseHeightDiff = baseHeightDiff };
            // Time has no decimals; headings turn from radians to degrees, e.g. 0.5 rad shows as
            // 28.648; length and height are shown as given.
            var item = new ListViewItem(new[] { ENFormat.DoubleToString(time, "0"), ENFormat.DoubleToString(Units.RadToDeg(gnssHeading), "0.000"),
                ENFormat.DoubleToString(Units.RadToDeg(gyroHeading), "0.000"), ENFormat.DoubleToString(baseLength, "0.000"), ENFormat.DoubleToString(baseHeightDiff, "0.000") });
            item.Tag = br;
            return item;
        }

        public void FillSampleTable(BaselineResponse[] samples)
        {
            _samples.Items.Clear();
            foreach (var s in samples)
                _samples.Items.Add(Row(s.timestamp, s.gnssHeading, s.gyroHeading, s.baseLength, s.baseHeightDiff));
            // A freshly loaded table counts as unmodified.
            _samplesModified = false;
        }

        public BaselineResponse[] GetSampleTable()
        {
            var list = new List<BaselineResponse>();
            // Each Tag was set by Row, so the cast holds for every item.
            foreach (ListViewItem item in _samples.Items)
                list.Add((BaselineResponse)item.Tag);
            return list.ToArray();
        }

        /// <summary>Delete removes the selected samples from the table.</summary>
        private void OnSampleKeyDown(object sender, KeyEventArgs e)
        {
            // Any other key, or Delete with nothing selected, is ignored.
            if (e.KeyCode != Keys.Delete || _samples.SelectedItems.Count == 0)
                return;
            foreach (ListViewItem item in _samples.SelectedItems)
                _samples.Items.Remove(item);
            // The flag and DataChangedEvent tell the presenter that the sample set changed.
            _samplesModified = true;
            Raise(DataChangedEvent);
        }

        public bool SamplesModified { get { return _samplesModified; } }

        public void SetMeanData(double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
        {
            // Headings are converted to degrees; length and height stay in metres.
            _mean.Text = string.Format("Mean: GNSS {0} deg, gyro {1} deg, length {2} m, height diff {3} m",
                ENFormat.DoubleToString(Units.RadToDeg(gnssHeading), "0.000"), ENFormat.DoubleToString(Units.RadToDeg(gyroHeading), "0.000"),
                ENFormat.DoubleToString(baseLength, "0.000"), ENFormat.DoubleToString(baseHeightDiff, "0.000"));
        }

        public void SetStdDevData(double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
        {
            // Same conversions as SetMeanData.
            _stdDev.Text = string.Format("Std dev: GNSS {0} deg, gyro {1} deg, length {2} m, height diff {3} m",
                ENFormat.DoubleToString(Units.RadToDeg(gnssHeading), "0.000"), ENFormat.DoubleToString(Units.RadToDeg(gyroHeading), "0.000"),
                ENFormat.DoubleToString(baseLength, "0.000"), ENFormat.DoubleToString(baseHeightDiff, "0.000"));
        }

        public void ShowGraphsView(Control container)
        {
            _graphs.Dock = DockStyle.Fill;
            // Adding only when the parent differs avoids re-adding the graphs to the container
            // that already holds them.
            if (_graphs.Parent != container)
                container.Controls.Add(_graphs);
            _graphs.Visible = true;
        }
        #endregion

        #region Result
        public void EnableSaveButton(bool bEnable)
        {
            _saveButton.Enabled = bEnable;
        }

        public void EnableRevertButton(bool bEnable)
        {
            _revertButton.Enabled = bEnable;
        }

        public double ReferenceHeading
        {
            // The box holds degrees and the property returns radians, so 90.000 gives about
            // 1.5708.
            get { return Units.DegToRad(ENFormat.StringToDouble(_referenceHeading.Text)); }
            set
            {
                // The flag is raised only around the text assignment, so OnReferenceHeadingChanged
                // ignores this change and the heading stays marked as not user-modified.
                _settingReference = true;
                _referenceHeading.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000");
                _settingReference = false;
            }
        }

        public bool ReferenceHeadingModifiedByUser { get { return _referenceModified; } }

        private void OnReferenceHeadingChanged(object sender, EventArgs e)
        {
            // Changes made through ReferenceHeading are skipped; only typing marks the heading and
            // raises DataChangedEvent.
            if (_settingReference)
                return;
            _referenceModified = true;
            Raise(DataChangedEvent);
        }

        public double GnssHeading
        {
            // Write-only display fields: like the reference heading, they take radians and show
            // degrees with three decimals.
            set { _gnssHeading.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000"); }
        }

        public double HeadingOffset
        {
            set { _headingOffset.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000"); }
        }

        public double ResultHeadingOffset
        {
            set { _resultHeadingOffset.Text = ENFormat.DoubleToString(Units.RadToDeg(value), "0.000"); }
        }
        #endregion
    }
}

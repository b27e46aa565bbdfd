/*
 * Drives a three-page calibration wizard. Page 0 collects accuracies, period and message interval,
 * and Next hands the accuracies to the caller's pre-send delegate. Reaching page 1 opens an ICD
 * transaction, and a UI-thread timer then polls one BASELINE sample per message interval until the
 * engine's time tags span the period. Page 2 shows averages and computes the result. The model
 * holds samples and measured values and the view shows them; user edits flow back through
 * OnDataChanged. Finishing or cancelling stops sampling, removes the view from its container and
 * calls the matching delegate.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.HmiLib.ICD.Commands;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.Wizard;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Runs the antenna calibration wizard inside a caller's container: sends the baseline accuracies
    /// (through the caller's pre-send delegate), polls BASELINE samples over the ICD command port for
    /// the calibration period, and computes the secondary antenna's heading offset, baseline length and
    /// height difference from them. The outcome goes to the delegates passed to Run.
    /// </summary>
    public class AntennaCalibrationController
    {
        #region Nested types
        /// <summary>
        /// Measured values passed to the result delegate. headingOffset is in the same angle unit
        /// as the offset given to Run.
        /// </summary>
        public struct CalibrationResult
        {
            public double baseLength;
            public double headingOffset;
            public double baseHeightDiff;
        }
        public delegate void CalibrationResultDelegate(CalibrationResult result);
        public delegate void CalibrationCancelDelegate();
        /// <summary>
        /// Returning false keeps the wizard on page 0.
        /// </summary>
        public delegate bool CalibrationPreSendDelegate(double baselineLengthAccuracy, double heightDiffAccuracy);
        /// <summary>
        /// Called on cancel only after the accuracies were sent. Its return value is not used.
        /// </summary>
        public delegate bool CalibrationResetDelegate();
        #endregion Nested types

        /// <summary>
        /// Timeout passed to each SendBaseline call.
        /// </summary>
        private const int IcdTimeout = 2000;

        private readonly IAntennaCalibrationView _view;
        private readonly IAntennaCalibrationModel _model;
        /// <summary>
        /// A Windows Forms timer, so PollSample and the view updates it makes run on the UI thread.
        /// </summary>
        private readonly Timer _sampleTimer = new Timer();

        private Control _container;
        private IPAddress _address;
        private ushort _port;
        private string _username;
        private string _password;
        /// <summary>
        /// The offset given to Run. Compute always starts from this value, so computing repeatedly
        /// does not accumulate corrections.
        /// </summary>
        private double _headingOffset;
        private CalibrationResultDelegate _resultDelegate;
        private CalibrationCancelDelegate _cancelDelegate;
        private CalibrationPreSendDelegate _preSendDelegate;
        private CalibrationResetDelegate _resetDelegate;
        /// <summary>
        /// The open ICD transaction. Null means none is open, which is what lets StopSampling be
        /// called from several paths.
        /// </summary>
        private ICDConnectState _icd;
        /// <summary>
        /// NaN until the first good sample of a run arrives. The time tags of later samples are
        /// measured from that one.
        /// </summary>
        private double _firstTimestamp;
        private int _elapsed;
        /// <summary>
        /// Set once the pre-send delegate has succeeded. It decides whether Abort calls the reset
        /// delegate.
        /// </summary>
        private bool _accuraciesSent;

        /// <summary>Raised when the wizard has been taken out of its container (finished or cancelled).</summary>
        public event EventHandler ViewHiddenEvent;

        public TaltezoProduct Product { get; set; }

        /// <summary>
        /// Handlers are wired here, once per controller, so a later Run call reuses them with the
        /// new delegates.
        /// </summary>
        public AntennaCalibrationController(IAntennaCalibrationView view, IAntennaCalibrationModel model)
        {
            _view = view;
            _model = model;
            _view.PreStepChanged += OnPreStepChanged;
            _view.StepChanged += OnStepChanged;
            _view.Finished += OnFinished;
            _view.Cancelled += OnCancelled;
            _view.ComputeButtonPressed += (s, e) => Compute();
            _view.DataChangedEvent += OnDataChanged;
            _view.SaveButtonPressed += (s, e) => _view.SetStatusText(_model.SaveToFile() ? "Log saved" : "Saving the log failed", true);
            _view.RevertButtonPressed += OnRevert;
            _view.ExportLogPressed += OnExportLog;
            _view.ShowGraphButtonPressed += OnShowGraphs;
            _model.SampleReceivedEvent += OnSampleReceived;
            _sampleTimer.Tick += (s, e) => PollSample();
        }

        /// <summary>
        /// Puts the wizard in the container and starts it for the antenna whose present baseline length
        /// and heading offset (radians) are given.
        /// </summary>
        public void Run(Control container, IPAddress address, ushort port, string username, string password,
                        double baselineLength, double headingOffset,
                        CalibrationResultDelegate resultDelegate, CalibrationCancelDelegate cancelDelegate,
                        CalibrationPreSendDelegate preSendDelegate, CalibrationResetDelegate resetDelegate)
        {
            _container = container;
            _address = address;
            _port = port;
            _username = username;
            _password = password;
            _headingOffset = headingOffset;
            _resultDelegate = resultDelegate;
            _cancelDelegate = cancelDelegate;
            _preSendDelegate = preSendDelegate;
            _resetDelegate = resetDelegate;
            // The model starts from the antenna's present values until samples replace them.
            _model.MeasuredBaselineLength = baselineLength;
            _model.MeasuredHeadingOffset = headingOffset;

            _view.BaselineLengthAccuracy = _model.BaselineLengthAccuracy;
            _view.HeightDiffAccuracy = _model.HeightDiffAccuracy;
            _view.CalibrationPeriod = _model.CalibrationPeriod;
            _view.MessageInterval = _model.MessageInterval;
            _view.HeadingOffset = headingOffset;
            _view.UnappliedAccuracyChanges = false;

            // A view that is a Control fills the container and is brought in front of what the
            // container already shows.
            var ctrl = _view as Control;
            if (ctrl != null)
            {
                ctrl.Dock = DockStyle.Fill;
                container.Controls.Add(ctrl);
                ctrl.BringToFront();
            }
            _view.Show();
        }

        #region Wizard steps
        private void OnPreStepChanged(object sender, PreStepChangedEventArgs e)
        {
            if (e.CurrentStep == 0 && e.Direction == StepDirection.Next)
            {
                _model.BaselineLengthAccuracy = _view.BaselineLengthAccuracy;
                _model.HeightDiffAccuracy = _view.HeightDiffAccuracy;
                _model.CalibrationPeriod = _view.CalibrationPeriod;
                // A zero interval becomes 1. The timer interval is MessageInterval × 1000, and a
                // Windows Forms timer rejects an interval of 0.
                _model.MessageInterval = Math.Max(1u, _view.MessageInterval);
                // A zero or negative period or a NaN accuracy cancels the step change before
                // anything is sent.
                if (_model.CalibrationPeriod <= 0 || double.IsNaN(_model.BaselineLengthAccuracy) || double.IsNaN(_model.HeightDiffAccuracy))
                {
                    _view.SetStatusText("Invalid calibration settings", false);
                    e.Cancel = true;
                    return;
                }
                if (_preSendDelegate != null && !_preSendDelegate(_model.BaselineLengthAccuracy, _model.HeightDiffAccuracy))
                {
                    CaldeviaMessageBox.Show("The accuracies could not be sent to the NavEngine", "Calibration", MessageButtons.OK, MessageIcons.Error);
                    e.Cancel = true;
                    return;
                }
                _accuraciesSent = true;
                _view.UnappliedAccuracyChanges = false;
            }
            else if (e.CurrentStep == 1)
            {
                // Leaving page 1 in either direction ends polling and closes the ICD transaction.
                StopSampling();
            }
        }

        private void OnStepChanged(object sender, StepChangedEventArgs e)
        {
            if (e.CurrentStep == 1 && e.Direction == StepDirection.Next)
            {
                // Sampling starts only when page 1 is entered going forward. Going back to it from
                // page 2 keeps the earlier samples.
                StartSampling();
            }
            else if (e.CurrentStep == 2)
            {
                _view.GnssHeading = _model.GetAverage(BaselineMeasurement.GNSSHeading);
                // A reference heading the user typed in is kept. Otherwise the gyro average is
                // offered.
                if (!_view.ReferenceHeadingModifiedByUser)
                    _view.ReferenceHeading = _model.GetAverage(BaselineMeasurement.GyroHeading);
                Compute();
            }
        }

        private void StartSampling()
        {
            _model.ClearSampleTable();
            _view.StartCalibration();
            // Next stays disabled until PollSample sees the period covered with at least one
            // sample.
            _view.NextButtonEnabled = false;
            _view.MeasurementsAvailable = false;
            _firstTimestamp = double.NaN;
            _elapsed = 0;
            try
            {
                // With no address given, the loopback address is used.
                _icd = TaltezoICD.BeginTransaction(_address == null ? "127.0.0.1" : _address.ToString(), _port);
            }
            catch (Exception ex)
            {
                _view.SetStatusText("No connection to the NavEngine: " + ex.Message, false);
                // If no transaction could be opened, the timer is not started, so the page stays
                // without samples and Next stays disabled.
                return;
            }
            _sampleTimer.Interval = (int)(_model.MessageInterval * 1000);
            _sampleTimer.Start();
            // Polling once right away fetches the first sample without waiting a whole interval.
            PollSample();
        }

        private void StopSampling()
        {
            _sampleTimer.Stop();
            if (_icd != null)
            {
                TaltezoICD.EndTransaction(_icd);
                _icd = null;
            }
        }

        /// <summary>
        /// Asks the NavEngine for one BASELINE sample and ends the sampling after the period; the time
        /// of a sample is the engine's time tag less that of the first sample.
        /// </summary>
        private void PollSample()
        {
            TaltezoICD.BaselineResponse response;
            if (_icd != null && TaltezoICD.SendBaseline(_icd, IcdTimeout, out response) && TaltezoICD.LastBaselineError == TaltezoICD.BaselineError.OK)
            {
                if (double.IsNaN(_firstTimestamp))
                    _firstTimestamp = response.timestamp;
                // Only a good sample advances _elapsed. If requests keep failing, polling
                // continues and the period never completes.
                _elapsed = (int)(response.timestamp - _firstTimestamp);
                _model.AddSample(_elapsed, response.gnssHeading, response.gyroHeading, response.baseLength, response.baseHeightDiff);
                _view.SetStatusText("", true);
            }
            else
            {
                _view.SetStatusText(TaltezoICD.LastBaselineErrorText, false);
            }

            // Clamping to at least 1 keeps the progress division from dividing by zero. With
            // period 60 and _elapsed 15, TimeLeft is 45 and Progress is 25.
            int period = Math.Max(1, _model.CalibrationPeriod);
            _view.TimeLeft = Math.Max(0, period - _elapsed);
            _view.Progress = (uint)Math.Min(100, _elapsed * 100 / period);
            if (_elapsed >= period)
            {
                StopSampling();
                _view.Progress = 100;
                _view.MeasurementsAvailable = true;
                // A period covered without any stored sample leaves Next disabled.
                _view.NextButtonEnabled = _model.GetSamples().Length > 0;
                _model.SaveToFile();
            }
        }

        private void OnSampleReceived(object sender, SampleReceivedEventArgs e)
        {
            // The time tag is truncated to whole units for the view's table. The statistics are
            // then recomputed over all samples held.
            _view.AddSample((int)e.sample.timestamp, e.sample.gnssHeading, e.sample.gyroHeading, e.sample.baseLength, e.sample.baseHeightDiff);
            ShowStatistics();
        }

        private void ShowStatistics()
        {
            _view.SetMeanData(_model.GetAverage(BaselineMeasurement.GNSSHeading), _model.GetAverage(BaselineMeasurement.GyroHeading),
                              _model.GetAverage(BaselineMeasurement.BaselineLength), _model.GetAverage(BaselineMeasurement.HeightDifference));
            _view.SetStdDevData(_model.GetStandardDeviation(BaselineMeasurement.GNSSHeading), _model.GetStandardDeviation(BaselineMeasurement.GyroHeading),
                                _model.GetStandardDeviation(BaselineMeasurement.BaselineLength), _model.GetStandardDeviation(BaselineMeasurement.HeightDifference));
        }
        #endregion

        #region Result
        /// <summary>
        /// The GNSS heading is measured with the present heading offset applied; the new offset turns
        /// the mean GNSS heading into the reference heading.
        /// </summary>
        private void Compute()
        {
            double gnssHeading = _model.GetAverage(BaselineMeasurement.GNSSHeading);
            _model.ReferenceHeading = _view.ReferenceHeading;
            // Example: a present offset of 0.10, reference heading 1.50 and mean GNSS heading 1.40
            // give 0.10 + 1.50 − 1.40 = 0.20 before normalization.
            _model.MeasuredHeadingOffset = Units.NormalizeHeading(_headingOffset + _model.ReferenceHeading - gnssHeading);
            _model.MeasuredBaselineLength = _model.GetAverage(BaselineMeasurement.BaselineLength);
            _model.MeasuredHeightDiff = _model.GetAverage(BaselineMeasurement.HeightDifference);
            _view.ResultHeadingOffset = _model.MeasuredHeadingOffset;
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (_view.SamplesModified)
            {
                // The view's table is copied into the model only when the user edited samples, and
                // the averages are shown again.
                _model.FillSampleTable(_view.GetSampleTable());
                ShowStatistics();
            }
            // Page 2 shows the result, so any change there recomputes it.
            if (_view.CurrentPage == 2)
                Compute();
        }

        private void OnRevert(object sender, EventArgs e)
        {
            if (_model.LoadFromFile())
            {
                _view.FillSampleTable(_model.GetSamples());
                ShowStatistics();
                Compute();
            }
            else
            {
                _view.SetStatusText("No calibration log to load", false);
            }
        }

        private void OnExportLog(object sender, EventArgs e)
        {
            // The log is saved locally first. The FTP upload is tried only after a successful save
            // and only when an address is known.
            bool ok = _model.SaveToFile() && _address != null && _model.SaveToFtpServer(_address, _username, _password);
            _view.SetStatusText(ok ? "Log exported" : "Exporting the log failed", ok);
        }

        private void OnShowGraphs(object sender, EventArgs e)
        {
            // Each press opens a new, independent form.
            var form = new Form { Text = "Calibration graphs", Size = new System.Drawing.Size(600, 400) };
            _view.ShowGraphsView(form);
            form.Show();
        }

        private void OnFinished(object sender, EventArgs e)
        {
            // The result is recomputed before the view closes, so it reflects the last reference
            // heading entered. The view is hidden before the caller receives the result.
            Compute();
            Close();
            if (_resultDelegate != null)
            {
                _resultDelegate(new CalibrationResult
                {
                    baseLength = _model.MeasuredBaselineLength,
                    headingOffset = _model.MeasuredHeadingOffset,
                    baseHeightDiff = _model.MeasuredHeightDiff
                });
            }
        }

        private void OnCancelled(object sender, EventArgs e)
        {
            // On page 0 nothing has been sampled, so the wizard cancels without asking.
            if (_view.CurrentPage > 0 &&
                CaldeviaMessageBox.Show("Do you want to cancel the calibration?", "Canceling wizard", MessageButtons.YesNo, MessageIcons.Question) != DialogResult.Yes)
                return;
            Abort();
        }

        /// <summary>Ends the wizard as cancelled: the accuracies sent are reset, the caller is told.</summary>
        private void Abort()
        {
            StopSampling();
            if (_accuraciesSent && _resetDelegate != null)
                _resetDelegate();
            Close();
            if (_cancelDelegate != null)
                _cancelDelegate();
        }

        /// <summary>
        /// The program may close while the wizard is shown only when the user gives up the calibration,
        /// which then ends as a cancel does.
        /// </summary>
        public bool CanShutDown()
        {
            // A hidden wizard has nothing running, so shutdown may go ahead.
            if (!_view.Visible)
                return true;
            if (CaldeviaMessageBox.Show("The antenna calibration is running. Do you want to cancel it?", "Antenna calibration", MessageButtons.YesNo, MessageIcons.Question) != DialogResult.Yes)
                return false;
            Abort();
            return true;
        }

        private void Close()
        {
            StopSampling();
            var ctrl = _view as Control;
            // _container is null if Run was never called. In that case only Hide is done.
            if (ctrl != null && _container != null)
                _container.Controls.Remove(ctrl);
            _view.Hide();
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot cause a null call.
            var handler = ViewHiddenEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion
    }
}

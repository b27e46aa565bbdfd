/*
 * Contract for a step-based antenna calibration wizard view. Steps are reported through
 * PreStepChanged and StepChanged, and the wizard ends with Finished or Cancelled. The presenter
 * sets button state, status text, a countdown and progress, and pushes samples one at a time
 * through AddSample. Sample tables are exchanged as BaselineResponse arrays, and mean and standard
 * deviation are shown for the same four quantities. Separate events report save, revert, show
 * graph, compute and log export presses.
 */
using System;
using System.Windows.Forms;
using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;
using Taltezo.UI.Controls.Wizard;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface IAntennaCalibrationView
    {
        event EventHandler<PreStepChangedEventArgs> PreStepChanged;
        event EventHandler<StepChangedEventArgs> StepChanged;
        event EventHandler Finished;
        event EventHandler Cancelled;
        void Show();
        void Hide();
        bool Visible { get; }
        bool BackButtonEnabled { get; set; }
        bool NextButtonEnabled { get; set; }
        string NextButtonText { get; set; }
        uint CurrentPage { get; }
        void Restart();
        double BaselineLengthAccuracy { get; set; }
        double HeightDiffAccuracy { get; set; }
        /// <summary>
        /// Write-only, like GnssHeading and the heading offsets below, so through this interface
        /// the view can only display these values and never hand them back.
        /// </summary>
        bool MeasurementsAvailable { set; }

        void SetStatusText(string text);
        void SetStatusText(string text, bool ok);

        bool UnappliedAccuracyChanges { get; set; }
        int CalibrationPeriod { get; set; }
        uint MessageInterval { get; set; }
        void StartCalibration();
        int TimeLeft { get; set; }
        uint Progress { get; set; }
        void AddSample(int time, double gnssHeading, double gyroHeading,
                       double baseLength, double baseHeightDiff);

        /// <summary>
        /// FillSampleTable and GetSampleTable both use BaselineResponse arrays, so a table read
        /// back can be refilled in the same shape.
        /// </summary>
        void FillSampleTable(BaselineResponse[] samples);
        BaselineResponse[] GetSampleTable();
        void SetMeanData(double gnssHeading, double gyroHeading,
                         double baseLength, double baseHeightDiff);

        void SetStdDevData(double gnssHeading, double gyroHeading,
                           double baseLength, double baseHeightDiff);

        bool SamplesModified { get; }
        void EnableSaveButton(bool bEnable);
        void EnableRevertButton(bool bEnable);
        void ShowGraphsView(Control container);
        event EventHandler DataChangedEvent;
        event EventHandler RevertButtonPressed;
        event EventHandler SaveButtonPressed;
        event EventHandler ShowGraphButtonPressed;
        double ReferenceHeading { get; set; }
        bool ReferenceHeadingModifiedByUser { get; }
        double GnssHeading { set; }
        double HeadingOffset { set; }
        double ResultHeadingOffset { set; }
        event EventHandler ComputeButtonPressed;
        event EventHandler ExportLogPressed;
    }
}

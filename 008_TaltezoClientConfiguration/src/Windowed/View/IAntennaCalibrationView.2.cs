using System;
using System.Windows.Forms;
using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;
using Taltezo.UI.Controls.Wizard;

namespace Taltezo.ClientConfiguration.Windowed.View {
    public interface IAntennaCalibrationView {
        /// <summary>
        /// PreStepChanged event fired when leaving one of the wizard's pages
        /// </summary>
        event EventHandler<PreStepChangedEventArgs> PreStepChanged;
        /// <summary>
        /// StepChanged event fired when arriving on one of the wizard's pages
        /// </summary>
        event EventHandler<StepChangedEventArgs> StepChanged;

        /// <summary>
        /// Finished event fired when wizard has reached the last step and it's completed
        /// when user clicks on the finish button.
        /// </summary>
        event EventHandler Finished;

        /// <summary>
        /// Cancelled event fired when the wizard is canceled by the Cancel button press
        /// </summary>
        event EventHandler Cancelled;

        /// <summary>
        /// Show the view. This causes the wizard to down and the first step to be initialised.
        /// </summary>
        void Show();

        /// <summary>
        /// Hide the view. This is essentially a cancel operation.
        /// Handles the button press of the cancel button. Fires the <see cref="Cancelled"/> event. Note that treats the
        /// <see cref="FormClosing"/>-event the same as the cancel-button click event. If the <see cref="FormClosing"/>
        /// fires, the wizard was closed by clicking the Windows X button in the window corner.
        /// </summary>
        void Hide();

        #region Step Presentation Control

        /// <summary>
        /// Enables or disables the back button. Use this in response to PostStepChanging events.
        /// </summary>
        bool BackButtonEnabled { get; set; }

        /// <summary>
        /// Enables or disables the next button. Used in conjunction with <see cref="TaltezoStepWizardControl.SetReadyToComplete"/>.
        /// Use this in response to PostStepChanging events.
        /// </summary>
        bool NextButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets the text of the next button.
        /// </summary>
        string NextButtonText { get; set; }

        /// <summary>
        /// Gets the current page number (0, 1, 2, etc.)
        /// </summary>
        uint CurrentPage { get; }

        /// <summary>
        /// Restarts the wizard from the step it was initially created.
        /// </summary>
        void Restart();

        #endregion

        #region Generel options
        /// <summary>
        /// Gets or sets the length to be used for baseline length accuracy
        /// </summary>
        double BaselineLengthAccuracy { get; set; }
        /// <summary>
        /// Gets or sets the length to be used for baseline height difference accuracy
        /// </summary>
        double HeightDiffAccuracy { get; set; }
        /// <summary>
        /// Gets or sets the length of the calibration period
        /// </summary>
        int CalibrationPeriod { get; set; }

        /// <summary>
        /// Gets or sets the calibration message interval
        /// </summary>
        uint MessageInterval { get; set; }

        /// <summary>
        /// Starts the calibration
        /// </summary>
        void StartCalibration();

        /// <summary>
        /// Gets or sets the time left of the calibration process
        /// </summary>
        int TimeLeft { get; set; }

        /// <summary>
        /// Gets or sets the calibration progress
        /// </summary>
        uint Progress { get; set; }
        #endregion
        #region Data Control

        /// <summary>
        /// Adds a sample to the groups sample table
        /// </summary>
        /// <param name="time">elapsed calibration time in seconds</param>
        /// <param name="gnssHeading">gnss heading in deg</param>
        /// <param name="gyroHeading">gyro heading in deg</param>
        /// <param name="baseLength">base length in m</param>
        /// <param name="baseHeightDiff">base height difference in m (height difference between master and slave). If master
        /// is placed above slave this value is positive.</param>
        void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff);

        /// <summary>
        /// Fills the groups sample table with the specified sample array. To be used when the sample table needs to
        /// be populated by one operation.
        /// </summary>
        /// <param name="samples">groups new sample table. Entire sample table will be flushed before adding the new
        /// samples</param>
        void FillSampleTable(BaselineResponse[] samples);

        /// <summary>
        /// Gets groups current in-memory sample table.
        /// </summary>
        BaselineResponse[] GetSampleTable();

        /// <summary>
        /// Sets the groups mean data parameters.
        /// </summary>
        /// <param name="gnssHeading">mean gnss heading in deg.</param>
        /// <param name="gyroHeading">mean gyro heading in deg.</param>
        /// <param name="baseLength">mean base length in m.</param>
        /// <param name="baseHeightDiff">mean base height difference in m (height difference between master and slave). If master
        /// is placed above slave this value is positive.</param>
        void SetMeanData(double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff);

        /// <summary>
        /// Sets the groups standard deviation data parameters
        /// </summary>
        /// <param name="gnssHeading">gnss heading standard deviation in deg.</param>
        /// <param name="gyroHeading">gyro heading standard deviation in deg.</param>
        /// <param name="baseLength">base length standard deviation in m.</param>
        /// <param name="baseHeightDiff">base height difference standard deviation in m (height difference between master and slave). 
        /// If master is placed above slave this value is positive.</param>
        void SetStdDevData(double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff);

        /// <summary>
        /// Gets a value indicating whether or not the sample table has been modified during
        /// calibration.
        /// </summary>
        bool SamplesModified { get; }
        #endregion
        #region Control Elements

        /// <summary>
        /// Enables or disables the save button.
        /// </summary>
        /// <param name="bEnable">new state</param>
        void EnableSaveButton(bool bEnable);

        /// <summary>
        /// Enables or disables the revert button.
        /// </summary>
        /// <param name="bEnable">new state</param>
        void EnableRevertButton(bool bEnable);

        /// <summary>
        /// Populates the specified control container with the graphs control
        /// </summary>
        /// <param name="container">the control to populate</param>
        void ShowGraphsView(Control container);

        /// <summary>
        /// Raised whenever the user has changed the data on the Reference Heading page
        /// </summary>
        event EventHandler DataChangedEvent;

        /// <summary>
        /// Raised when the revert button is pressed.
        /// </summary>
        event EventHandler RevertButtonPressed;

        /// <summary>
        /// Raised when the save button is pressed
        /// </summary>
        event EventHandler SaveButtonPressed;

        /// <summary>
        /// Raised when the show graph panel button is clicked
        /// </summary>
        event EventHandler ShowGraphButtonPressed;

        /// <summary>
        /// Gets or sets the groups reference heading value
        /// </summary>
        double ReferenceHeading { get; set; }

        /// <summary>
        /// Gets a value indicating whether or not the reference heading has been modified by the user
        /// </summary>
        bool ReferenceHeadingModifiedByUser { get; }
    
        #endregion
        #region Calculations

        /// <summary>
        /// Sets the GNSS heading
        /// </summary>
        double GnssHeading { set; }

        /// <summary>
        /// Old head offset
        /// </summary>
        double HeadingOffset { set; }

        /// <summary>
        /// New calculated head offset
        /// </summary>
        double ResultHeadingOffset { set; }

        /// <summary>
        /// Raised when the user presses the compute button
        /// </summary>
        event EventHandler ComputeButtonPressed;
        #endregion
        #region Logging
        /// <summary>
        /// Raised when the user requests the calibration log to be exported
        /// </summary>
        event EventHandler ExportLogPressed;
        #endregion
    }
}

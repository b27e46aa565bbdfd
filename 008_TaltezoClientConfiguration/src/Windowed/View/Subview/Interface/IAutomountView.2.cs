using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Controls.Wizard;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// Automount view interface
    /// </summary>
    public interface IAutomountView : ISubView {
        #region Events
        /// <summary>
        /// Raised when the user has requested a validation of the locations in the "misalignments" group box
        /// or requested a validation of the vessel passing through the CoG instead of the reference point.
        /// </summary>
        event EventHandler<MruGeometryValidationEventArgs> ValidationRequest;
        /// <summary>
        /// PreStepChanged event fired when leaving one of the wizard's pages
        /// </summary>
        event EventHandler<UI.Controls.Wizard.PreStepChangedEventArgs> PreStepChanged;
        /// <summary>
        /// StepChanged event fired when arriving on one of the wizard's pages
        /// </summary>
        event EventHandler<UI.Controls.Wizard.StepChangedEventArgs> StepChanged;
        /// <summary>
        /// Finished event fired when wizard has reached the last step and it's completed
        /// when user clicks on the finish button.
        /// </summary>
        event EventHandler Finished;
        /// <summary>
        /// Cancelled event fired when the wizard is canceled by the Cancel button press
        /// </summary>
        event EventHandler Cancelled;

        #endregion

        #region Methods
        /// <summary>
        /// Show the view. This causes the wizard to down and the first step to be initialised.
        /// </summary>
        void Show();

        /// <summary>
        /// Hide the view. This is essentially the same as a cancel operation.
        /// Handles the button press of the cancel button. Fires the <see cref="Cancelled"/> event. Note that treats the
        /// <see cref="FormClosing"/>-event the same as the cancel-button click event. If the <see cref="FormClosing"/>
        /// fires, the wizard was closed by clicking the Windows X button in the window corner.
        /// </summary>
        void Hide();

        #endregion
        #region Wizard Related Members
        #region Step Presentation Control

        /// <summary>
        /// Enables or disables the back button. Use this in response to PreStepChanging events.
        /// </summary>
        bool BackButtonEnabled { get; set; }

        /// <summary>
        /// Enables or disables the next button. Used in conjunction with <see cref="TaltezoStepWizardControl.SetReadyToComplete"/>.
        /// Use this in response to PreStepChanging events.
        /// </summary>
        bool NextButtonEnabled { get; set; }

        /// <summary>
        /// Gets the current page number (0, 1, 2, etc.)
        /// </summary>
        uint CurrentPage { get; }

        #endregion

        #region Aux. View control
        /// <summary>
        /// Gets or sets the magnetic north attitude.
        /// </summary>
        double MainRotationRoll { get; set; }
        /// <summary>
        /// Gets or sets the magnetic north attitude.
        /// </summary>
        double MainRotationPitch { get; set; }
        /// <summary>
        /// Gets or sets the magnetic north attitude.
        /// </summary>
        double MainRotationYaw { get; set; }
        /// <summary>
        /// Gets or sets the image to be shown in the misalignments group.
        /// </summary>
        string ImageString { get; set; }
        #endregion
        #region Mounting Angles
        /// <summary>
        /// Gets or sets the roll misalignment angle
        /// </summary>
        double MountAngRoll { get; set; }
        /// <summary>
        /// Gets or sets the pitch misalignment angle
        /// </summary>
        double MountAngPitch { get; set; }
        /// <summary>
        /// Gets or sets the yaw misalignment angle
        /// </summary>
        double MountAngYaw { get; set; }

        /// <summary>
        /// Raised when the user has toggled the show help text checkbox in the misalignment group
        /// </summary>
        event EventHandler ShowMisalignButtonPressed;

        /// <summary>
        /// Shows the misalignment help in the provided container and hides it in all other 
        /// wizard pages.
        /// </summary>
        /// <param name="container">the control to which to add the control for it to be show in</param>
        void ShowMisalignHelp(Control container);

        /// <summary>
        /// Must be called in order to have the work done.
        /// </summary>
        void ComputeMountingAngles();

        /// <summary>
        /// Must be called in order to have the offset angles be reset to their respective
        /// default values.
        /// </summary>
        void ResetOffsetAngles();
        #endregion
        #endregion
    }
}

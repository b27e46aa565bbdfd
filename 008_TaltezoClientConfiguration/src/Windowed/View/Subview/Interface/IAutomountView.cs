/*
 * Contract for an automount wizard sub-view. It raises step, finish and cancel events, plus
 * validation requests carrying MruGeometryValidationEventArgs. Main rotation and mounting angles
 * are exposed as roll, pitch and yaw doubles. ComputeMountingAngles and ResetOffsetAngles are
 * commands called on the view, and a button event asks for misalignment help to be shown inside a
 * given container.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls.Wizard;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public interface IAutomountView : ISubView
    {
        event EventHandler<MruGeometryValidationEventArgs> ValidationRequest;
        event EventHandler<PreStepChangedEventArgs> PreStepChanged;
        event EventHandler<StepChangedEventArgs> StepChanged;
        event EventHandler Finished;
        event EventHandler Cancelled;
        void Show();
        void Hide();
        bool BackButtonEnabled { get; set; }
        bool NextButtonEnabled { get; set; }
        uint CurrentPage { get; }

        double MainRotationRoll { get; set; }
        double MainRotationPitch { get; set; }
        double MainRotationYaw { get; set; }
        string ImageString { get; set; }
        double MountAngRoll { get; set; }
        double MountAngPitch { get; set; }
        double MountAngYaw { get; set; }

        event EventHandler ShowMisalignButtonPressed;
        void ShowMisalignHelp(Control container);

        void ComputeMountingAngles();
        void ResetOffsetAngles();
    }
}

/*
 * AutomountController drives an automount wizard view. It embeds the view in a host control and
 * reacts to the view's step, finish, cancel and validation events. Forward moves out of step 0 or
 * step 1 store the entered rotation or mount angles in the model, and arriving at step 1 refills
 * the view from the model. Run must be called first, because every handler that detaches the view
 * uses the container and delegates stored there. Finishing reports the mount angles and the
 * model's MRUId through the result delegate, and cancelling calls the cancel delegate.
 */
using System.Drawing;

using Taltezo.UI.Controls;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using System.Windows.Forms;
using Taltezo.UI.Controls.Wizard;
using System;
using Taltezo.UI.Forms;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class AutomountController
    {
        #region Types
        /// <summary>
        /// Holds the final roll, pitch and yaw read from the view, together with the model's MRUId.
        /// </summary>
        public struct AutomountResult
        {
            public double roll;
            public double pitch;
            public double yaw;
            public int id;
        }

        public delegate void AutomountResultDelegate(AutomountResult result);
        public delegate void AutomountCancelDelegate();
        #endregion

        #region Constructors
        public AutomountController(IAutomountView view, IAutomountModel model)
        {
            _view = view;
            _model = model;

            _view.Cancelled += new EventHandler(_view_Cancelled);
            _view.Finished += new EventHandler(_view_Finished);
            _view.StepChanged += new EventHandler<StepChangedEventArgs>(_view_StepChanged);
            // PreStepChanged fires before a page switch and is used to save the page being left.
            // StepChanged fires after the switch and is used to populate the new page.
            _view.PreStepChanged += new EventHandler<PreStepChangedEventArgs>(_view_PreStepChanged);
            _view.ShowMisalignButtonPressed += new EventHandler(_view_ShowMisalignButtonPressed);
            _view.ValidationRequest += OnValidationRequest;
            _view.MountAngPitch = 0.0;
        }
        #endregion

        #region _view_ShowMisalignButtonPressed
        private void _view_ShowMisalignButtonPressed(object sender, EventArgs e)
        {
            _view.ShowMisalignHelp(_container);
        }
        #endregion

        #region _view_PreStepChanged
        private void _view_PreStepChanged(object sender, PreStepChangedEventArgs e)
        {
            // Moving forward from step 0 saves the main rotation and image. Moving forward from
            // step 1 saves the mount angles, so the model holds both before finishing.
            if (e.CurrentStep == 0U && e.Direction == StepDirection.Forward)
            {
                _model.SaveMainRotation(_view.MainRotationRoll, _view.MainRotationPitch, _view.MainRotationYaw, _view.ImageString);
            }
            else if (e.CurrentStep == 1U && e.Direction == StepDirection.Forward)
            {
                _model.SaveMountAngles(_view.MountAngRoll, _view.MountAngPitch, _view.MountAngYaw);
            }
        }
        #endregion

        #region _view_StepChanged
        private void _view_StepChanged(object sender, StepChangedEventArgs e)
        {
            if (e.Direction == StepDirection.Forward)
            {
                if (e.CurrentStep == 0U)
                {
                    _view.MountAngPitch = 0.0;
                }
                else if (e.CurrentStep == 1U)
                {
                    _view.BackButtonEnabled = true;
                    _view.MainRotationRoll = _model.MainRotRoll;
                    _view.MainRotationPitch = _model.MainRotPitch;
                    _view.MainRotationYaw = _model.MainRotYaw;
                    _view.ImageString = _model.ImageString;
                    _view.ResetOffsetAngles();
                    _view.ComputeMountingAngles();
                }
            }
            else if (e.Direction == StepDirection.Backward)
            {
                if (e.CurrentStep == 0U)
                {
                    _view.NextButtonEnabled = true;
                }
            }
        }
        #endregion

        #region _view_Finished
        private void _view_Finished(object sender, EventArgs e)
        {
            // The view is detached from the container before the result is sent. A result delegate
            // is optional, and without one the result is dropped.
            _container.Controls.Remove(_view as Control);
            _view.Hide();
            AutomountResult result = new AutomountResult();
            result.id = _model.MRUId;
            result.roll = _view.MountAngRoll;
            result.pitch = _view.MountAngPitch;
            result.yaw = _view.MountAngYaw;

            if (_resultDelegate != null)
            {
                _resultDelegate(result);
            }
        }
        #endregion
        
        #region _view_Cancelled
        void _view_Cancelled(object sender, EventArgs e)
        {
            // If the current view index is 1 we need to show a message box asking the user
            // to confirm that they really want to cancel the automount. If the user clicks yes,
            // then we call the cancel delegate and the automount is cancelled by our client. If the
            // user clicks no, nothing happens and the automount continues from step 1.
            if (_view.CurrentPage == 1 &&
                CaldeviaMessageBox.Show("Do you want to cancel automount wizard process?",
                "Canceling process",
                MessageButtons.YesNo,
                MessageIcons.Questionmark) != DialogResult.Yes)
            {
                return;
            }

            // Next is re-enabled so the wizard is usable if it is shown again. The cancel delegate
            // is called without a null check, so Run must be given one.
            _view.NextButtonEnabled = true;
            _container.Controls.Remove(_view as Control);
            _view.Hide();
            
            _cancelDelegate();
        }
        #endregion
        
        #region Run
        /// <summary>
        /// The view must also be a Control. It fills the container and is anchored on all sides.
        /// The container and both delegates are kept for the finish and cancel handlers.
        /// </summary>
        public void Run(Control container, AutomountResultDelegate resultDelegate, AutomountCancelDelegate cancelDelegate)
        {
            Control freyaControl = _view as Control;
            _container = container;

            freyaControl.Dock = DockStyle.Fill;
            freyaControl.Size = container.Size;
            freyaControl.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            _container.Controls.Add(freyaControl);
            
            _resultDelegate = resultDelegate;
            _cancelDelegate = cancelDelegate;

            _view.Show();
        }
        #endregion

        #region OnValidationRequest
        /// <summary>
        /// Angles are handled in radians. The general range check comes first. Roll and pitch, but
        /// not yaw, are then limited to 20·π/180 ≈ 0.349. Example: a pitch of 0.4 is rejected,
        /// while a yaw of 0.4 passes. Each failure sets OriginalValue to NaN.
        /// </summary>
        private void OnValidationRequest(object sender, MruGeometryValidationEventArgs e)
        {
            string message;
            if (!IsAngleValid(e.Value, out message))
            {
                e.Result = MruGeometryValidationType.Error;
                e.ValidationMessage = message;
                e.OriginalValue = double.NaN;
                return;
            }

            if (e.PropertyType != MruGeometryPropertyType.AngleYaw)
            {
                if (Math.Abs(e.Value) > 20 * Math.PI / 180)
                {
                    e.Result = MruGeometryValidationType.Error;
                    e.ValidationMessage = "Angle cannot exceed +-20 degrees compared to base mounting";
                    e.OriginalValue = double.NaN;
                    return;
                }
            }

            e.Result = MruGeometryValidationType.Ok;
        }
        #endregion

        #region IsAngleValid
        private static bool IsAngleValid(double angle, out string errorMessage)
        {
            // Both bounds are inclusive, so exactly ±π passes. NaN fails the comparisons and is
            // rejected as out of range.
            if (!(-Math.PI <= angle && angle <= Math.PI) || double.IsNaN(angle))
            {
                errorMessage = "Angle should be in the range [-180, 180]";
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }
        #endregion

        #region Instance variables
        //---------------------------
        IAutomountModel _model;
        IAutomountView _view;
        AutomountResultDelegate _resultDelegate;
        AutomountCancelDelegate _cancelDelegate;
        Control _container;
        #endregion

    }
}

/*
 * Runs a two-step wizard for MRU mounting. The first step collects a main rotation and an image
 * string, and the second collects mount angles; each step's values go to the model when the user
 * moves forward. Run must be called first, because it places the view in a container and stores
 * the callbacks. The wizard ends in a finish, which sends the model's MRUId and the view's mount
 * angles to the result callback, or in a cancel, which calls the cancel callback. Both endings
 * remove the view from the container and hide it.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.Wizard;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class AutomountController
    {
        #region Nested types
        /// <summary>
        /// Carries the final mount angles read from the view, plus the model's MRUId, to the result
        /// callback.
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
        #endregion Nested types

        private IAutomountModel _model;
        private IAutomountView _view;

        private AutomountResultDelegate _resultDelegate;
        private AutomountCancelDelegate _cancelDelegate;

        /// <summary>
        /// Set by Run and used by the finish, cancel and misalignment-help handlers. It stays null
        /// until Run has been called.
        /// </summary>
        private Control _container;

        #region Constructors
        public AutomountController(IAutomountView view, IAutomountModel model)
        {
            _view = view;
            _model = model;
            _view.Cancelled += _view_Cancelled;
            _view.Finished += _view_Finished;
            _view.StepChanged += _view_StepChanged;
            _view.PreStepChanged += _view_PreStepChanged;
            _view.ShowMisalignButtonPressed += _view_ShowMisalignButtonPressed;
            _view.ValidationRequest += this.OnValidationRequest;

            // Roll is used to identify automounting completion, so it gets no default value.
            _view.MountAngPitch = 0d;
        }

        private void _view_ShowMisalignButtonPressed(object sender, EventArgs e)
        {
            _view.ShowMisalignHelp(_container);
        }

        /// <summary>
        /// Fires before a step change. Moving forward from step 0 stores the main rotation and
        /// image string in the model, and moving forward from step 1 stores the mount angles, so
        /// the model holds each page's input before the step-changed handler reads it.
        /// </summary>
        private void _view_PreStepChanged(object sender, PreStepChangedEventArgs e)
        {
            if (e.CurrentStep == 0 && e.Direction == StepDirection.Next)
            {
                _model.SaveMainRotation(_view.MainRotationRoll, _view.MainRotationPitch, _view.MainRotationYaw, _view.ImageString);
            }
            else if (e.CurrentStep == 1 && e.Direction == StepDirection.Next)
            {
                _model.SaveMountAngles(_view.MountAngRoll, _view.MountAngPitch, _view.MountAngYaw);
            }
        }
        #endregion Constructors

        #region Configuration
        /// <summary>
        /// Call this before the wizard raises any event, because finish, cancel and misalignment
        /// help all use the container stored here. The view must be a CaldeviaUserControl.
        /// cancelDelegate must be non-null; resultDelegate may be null.
        /// </summary>
        public void Run(Control container, AutomountResultDelegate resultDelegate, AutomountCancelDelegate cancelDelegate)
        {
            // The as-cast yields null if the view is not a CaldeviaUserControl, and the lines
            // below then fail, so the view must be of that type.
            CaldeviaUserControl ctrl = _view as CaldeviaUserControl;

            _container = container;

            ctrl.Dock = DockStyle.Fill;
            ctrl.Size = container.Size;
            ctrl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                                | AnchorStyles.Left)
                                | AnchorStyles.Right));
            _container.Controls.Add(ctrl);

            _resultDelegate = resultDelegate;
            _cancelDelegate = cancelDelegate;

            _view.Show();
        }
        #endregion Configuration

        #region Implementation
        /// <summary>
        /// When the event reports step 1 with direction Next, the view is refilled from the main
        /// rotation and image the model stored, its offsets are reset and its mount angles
        /// recomputed. Going back to step 0 turns Next on again.
        /// </summary>
        void _view_StepChanged(object sender, StepChangedEventArgs e)
        {
            if (e.Direction == StepDirection.Next)
            {
                if (e.CurrentStep == 0)
                {
                    _view.MountAngPitch = 0d;
                }
                else if (e.CurrentStep == 1)
                {
                    _view.BackButtonEnabled = true; // Allow user to go back if rotation was wrong
                    _view.MainRotationRoll = _model.MainRotRoll;
                    _view.MainRotationPitch = _model.MainRotPitch;
                    _view.MainRotationYaw = _model.MainRotYaw;
                    _view.ImageString = _model.ImageString;
                    _view.ResetOffsetAngles(); // Reset roll offset when automount has finished.
                    _view.ComputeMountingAngles();
                }
            }
            else if (e.Direction == StepDirection.Prev)
            {
                if (e.CurrentStep == 0)
                {
                    _view.NextButtonEnabled = true;
                }
            }
        }

        /// <summary>
        /// The result callback is optional. The view is removed and hidden whether or not a
        /// callback was given.
        /// </summary>
        void _view_Finished(object sender, EventArgs e)
        {
            _container.Controls.Remove(_view as CaldeviaUserControl);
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

        void _view_Cancelled(object sender, EventArgs e)
        {
            // Only page 1 asks for confirmation, and any answer but Yes keeps the wizard open. On
            // other pages the cancel goes ahead at once.
            if (_view.CurrentPage == 1u) // CancelDialog is only shown after first page, and only when the final settings are not yet locked in
            {
                if (CaldeviaMessageBox.Show("Do you want to cancel the wizard?", "Canceling wizard", MessageButtons.YesNo, MessageIcons.Question) != DialogResult.Yes)
                    return;
            }

            _view.NextButtonEnabled = true;
            _container.Controls.Remove(_view as CaldeviaUserControl);
            _view.Hide();
            // Called without a null check, so Run must have been given a cancel callback.
            _cancelDelegate();
        }

        /// <summary>
        /// Validation of roll, pitch and yaw input
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Validation argument object</param>
        private void OnValidationRequest(object sender, MruGeometryValidationEventArgs e)
        {
            string errorMessage;
            // The checks run in order and stop at the first failure, which sets OriginalValue to
            // NaN. A value outside [-π, π] fails for every property. For every property except
            // yaw, a magnitude above 0.3490658503988659 also fails. For example, 0.5 passes as yaw
            // but fails as roll, and 3.5 fails for all.
            if (!IsAngleValid(e.Value, out errorMessage))
            {
                e.Result = MruGeometryValidationType.Error;
                e.ValidationMessage = errorMessage;
                e.OriginalValue = double.NaN;
                return;
            }

            // Large offset angles are not recommended
            if ((e.PropertyType != MruGeometryPropertyType.AngleYaw) &&
                (Math.Abs(e.Value) > 0.3490658503988659))
            {
                e.Result = MruGeometryValidationType.Error;
                e.ValidationMessage = "Large offset angles are not recommended";
                e.OriginalValue = double.NaN;
                return;
            }

            e.Result = MruGeometryValidationType.Ok;
        }

        /// <summary>
        /// Check if angle (in radians) is a valid angle
        /// </summary>
        /// <param name="angle">Angle to check</param>
        /// <param name="errorMessage">Error message is set when method return false</param>
        /// <returns>True when valid, otherwise false</returns>
        private static bool IsAngleValid(double angle, out string errorMessage)
        {
            // NaN is false in every comparison, so it is tested on its own. The bounds are
            // inclusive, so exactly π or -π is valid.
            if (double.IsNaN(angle) || angle > Math.PI || angle < -Math.PI)
            {
                errorMessage = "Angle should be in the range [-180, 180]";
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }
        #endregion Implementation
    }
}

/*
 * Connects the target-processing settings model to its view. PrepareForView loads stored
 * parameters into the model and copies them to the view, and PrepareForSave copies edited values
 * back and saves. A flag set at load time keeps a height-aiding mode chosen elsewhere from being
 * overwritten unless the user confirms the change in a prompt. View edits are passed on as this
 * controller's DataChanged event. The view also asks this controller whether a mode is read-only
 * and what text to show for it.
 */
using System;
using System.Collections.Generic;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.UI.Controls;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Forms;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class TargetProcessingController : BaseController, ISubController
    {
        #region Fields

        private ITargetProcessingModel _model;
        private ITargetProcessingView _view;
        /// <summary>
        /// True when the loaded height-aiding mode is Fixed; while it is true, PrepareForSave
        /// leaves the model's mode untouched. Only a confirmed OnReadOnlyModeClick clears it.
        /// </summary>
        private bool _heightmode_readonly = false;

        #endregion

        #region Constructors

        public TargetProcessingController(ITargetProcessingModel model, ITargetProcessingView view)
        {
            _model = model;
            _view = view;

            // The subscriptions are made once here, so the view's requests are answered for the
            // controller's whole life.
            _view.DataChanged += OnDataChanged;
            _view.ReadOnlyAidModeClick += OnReadOnlyModeClick;
            _view.ReadOnlyHeightAidingMode += OnReadOnlyHeightAidingMode;
            _view.RequestHeightAidingModeTranslation += OnRequestHeightAidingModeTranslation;
        }

        #endregion

        #region Events

        public event EventHandler DataChanged;

        #endregion

        #region Public methods

        public string Identifier
        {
            // Fixed key naming this settings panel.
            get { return "Targets.SeatrackProcessing"; }
        }

        public TaltezoProduct Product
        {
            // Write-only from outside the class; the getter is private.
            private get;
            set;
        }

        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // A null container short-circuits before Load, so a missing container and a failed
            // load both end in the error branch.
            if (storageContainer != null && _model.Load(storageContainer))
            {
                // AidedHeight and HeightAidingModeDataSet are pushed to the view here, but
                // PrepareForSave never reads them back.
                _view.HeightAidingModeDataSet = _model.HeightAidingModeDataSet;
                _view.HeightAidingMode = _model.HeightAidingMode;
                _view.AidedHeight = _model.AidedHeight;
                _view.ElevationMask = _model.ElevationMask;
                _view.ValidTimeOut = _model.ValidTimeOut;
                _view.DataTimeOut = _model.DataTimeOut;

                // For example, a stored Fixed mode makes the flag true, and Filter or Auto leaves
                // it false.
                _heightmode_readonly = _model.HeightAidingMode == Model.Submodel.DataEntity.HeightAidingType.Fixed;

                // The as cast yields null if the view is not a CaldeviaUserControl.
                return _view as CaldeviaUserControl;
            }
            else
            {
                ErrorStatusMessage = "Target processing: Loading parameters failed.";
            }
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            if (storageContainer != null)
            {
                // Skipping this copy keeps the stored mode when the user has not confirmed leaving
                // it.
                if (!_heightmode_readonly)
                {
                    _model.HeightAidingMode = _view.HeightAidingMode;
                }
                _model.ElevationMask = _view.ElevationMask;
                _model.ValidTimeOut = _view.ValidTimeOut;
                _model.DataTimeOut = _view.DataTimeOut;

                // The model's save result becomes the caller's success flag; a null container
                // gives false with nothing written.
                return _model.Save(storageContainer);
            }

            return false;
        }

        public void ShowView()
        {
            _view.ShowView();
        }

        public void HideView()
        {
            _view.HideView();
        }

        public void ShutDown()
        {
            _view.Dispose();
        }

        public override bool CheckForErrors(out string message)
        {
            return _model.CheckForErrors(out message);
        }

        #endregion

        #region Private methods

        private void OnDataChanged(object sender, EventArgs e)
        {
            // The null check avoids raising the event when nothing has subscribed.
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Handles the view's ReadOnlyAidModeClick. Only a Yes answer switches the view to Filter,
        /// clears the read-only flag so the new mode is saved, and reports a data change. A No
        /// answer changes nothing.
        /// </summary>
        private void OnReadOnlyModeClick(object sender, EventArgs e)
        {
            if (CaldeviaMessageBox.Show("This mode has been selected by Advanced configuration. You will not be able to select it in Standard configuration. Are you sure you want to proceed?", "Changing advanced setting", MessageButtons.YesNo, MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
				_view.HeightAidingMode = Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.HeightAidingType.Filter;
                _heightmode_readonly = false;
                OnDataChanged(sender, e);
            }
        }

        private void OnReadOnlyHeightAidingMode(object sender, ReadOnlyHeightAidingModeEventArgs e)
        {
			// Fixed and Auto are reported as read-only; every other mode stays editable.
			e.ReadOnly = (e.HeightAidingMode == Model.Submodel.DataEntity.HeightAidingType.Fixed) || (e.HeightAidingMode == Model.Submodel.DataEntity.HeightAidingType.Auto);
        }

        private void OnRequestHeightAidingModeTranslation(object sender, HeightAidingModeEventArgs e)
        {
            // The display text comes from the shared converter, so the view holds no mapping from
            // modes to names.
            e.HeightAidingText = TextConverters.HeightAidingModeToString(e.HeightAidingMode);
        }

        #endregion
    }
}

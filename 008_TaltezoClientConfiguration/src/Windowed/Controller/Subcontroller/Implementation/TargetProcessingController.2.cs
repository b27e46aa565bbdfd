/*
 * A sub-controller for target processing parameters that moves the height aiding mode, aided
 * height, elevation mask and timeouts between an ITargetProcessingModel and an
 * ITargetProcessingView. PrepareForView loads the model and fills the view, and PrepareForSave
 * writes the editable values back and saves. A flag set when the loaded mode is Fixed keeps the
 * view's mode from overwriting the model until the user confirms leaving that mode. The controller
 * also answers view events: read-only checks, mode-to-text translation, and confirmation before
 * changing a read-only mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class TargetProcessingController : BaseController, ISubController
    {
        #region Members
        private ITargetProcessingModel _model;
        private ITargetProcessingView _view;
        /// <summary>
        /// Set by every successful load and cleared only when the user answers Yes in
        /// OnReadOnlyModeClick.
        /// </summary>
        private bool _heightmode_readonly;

        #endregion

        #region Constructors
        public TargetProcessingController(ITargetProcessingModel model, ITargetProcessingView view)
        {
            _model = model;
            _view = view;

            _view.DataChanged += OnDataChanged;
            _view.ReadOnlyAidModeClick += OnReadOnlyModeClick;
            _view.ReadOnlyHeightAidingMode += OnReadOnlyHeightAidingMode;
            _view.RequestHeightAidingModeTranslation += OnRequestHeightAidingModeTranslation;
        }
        #endregion
        /// <summary>
        /// Data has changed in view and the model.
        /// </summary>
        public event EventHandler DataChanged;


        #region ISubController Members

        public string Identifier
        {
            get
            {
                return "Targets.SeatrackProcessing";
            }
        }

        public Taltezo.Services.Utils.TaltezoProduct Product
        {
            // Product can be set from outside but is never read in this class.
            private get; set;
        }

        public override bool HasErrors
        {
            get
            {
                // Only the model's errors count; base.HasErrors is not consulted.
                return _model.HasErrors;
            }
        }

        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, System.Collections.Generic.IDictionary<string, Taltezo.ClientConfiguration.Windowed.Model.DataEntity.ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                if (_model.Load(storageContainer))
                {
                	_view.HeightAidingModeDataSet = _model.HeightAidingModeDataSet;
                    _view.HeightAidingMode = _model.HeightAidingMode;
                    _view.AidedHeight = _model.AidedHeight;
                    _view.ElevationMask = _model.ElevationMask;
                    _view.ValidTimeOut = _model.ValidTimeOut;
                    _view.DataTimeOut = _model.DataTimeOut;

                    // Only Fixed locks the mode for saving, while OnReadOnlyHeightAidingMode
                    // treats both Fixed and Auto as read-only in the view.
                    _heightmode_readonly = _model.HeightAidingMode == Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.HeightAidingType.Fixed;

                    return _view as Taltezo.UI.Controls.CaldeviaUserControl;
                }
            }

            // Reached when the container is null or Load fails, in which case no view is returned.
            ErrorStatusMessage = "Target processing: Loading parameters failed.";
            return null;
        }

        public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
        {

            if (storageContainer != null)
            {
                // While the mode is locked, the model keeps the loaded mode whatever the view
                // shows.
                if (!_heightmode_readonly)
                {
                    _model.HeightAidingMode = _view.HeightAidingMode;
                }
                // AidedHeight is shown in the view but is never copied back.
                _model.ElevationMask = _view.ElevationMask;
                _model.ValidTimeOut = _view.ValidTimeOut;
                _model.DataTimeOut = _view.DataTimeOut;
                
                return _model.Save(storageContainer);
            }
            else
            {
                // With a null container nothing is saved and false is returned.
                return false;
            }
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
            // ShutDown disposes the view itself.
            _view.Dispose();
        }

        #endregion
        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        void OnReadOnlyModeClick(object sender, EventArgs e)
        {
            // On Yes, the mode switches to Filter, the lock is cleared so the next save writes the
            // mode, and DataChanged is raised. On No, nothing changes.
            if (Taltezo.UI.Forms.CaldeviaMessageBox.Show(
               "This mode has been selected by Advanced configuration. You will not be able to select it in Standard configuration. Are you sure you want to proceed?",
               "Changing advanced setting",
               Taltezo.UI.Forms.MessageButtons.YesNo,
               Taltezo.UI.Forms.MessageIcons.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                _view.HeightAidingMode = Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.HeightAidingType.Filter;
                _heightmode_readonly = false;
                OnDataChanged(sender, e);
            }
        }

        void OnReadOnlyHeightAidingMode(object sender, Taltezo.ClientConfiguration.Windowed.View.EventArgument.ReadOnlyHeightAidingModeEventArgs e)
        {
            // The view treats both Fixed and Auto as read-only.
            e.ReadOnly = e.HeightAidingMode == Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.HeightAidingType.Fixed || e.HeightAidingMode == Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.HeightAidingType.Auto;
        }

		void OnRequestHeightAidingModeTranslation(object sender, Taltezo.ClientConfiguration.Windowed.View.EventArgument.HeightAidingModeEventArgs e) {
			// The displayed text comes from TextConverters.HeightAidingModeToString.
			e.HeightAidingText = Taltezo.ClientConfiguration.Common.TextConverters.HeightAidingModeToString(e.HeightAidingMode);
		}

    }
}

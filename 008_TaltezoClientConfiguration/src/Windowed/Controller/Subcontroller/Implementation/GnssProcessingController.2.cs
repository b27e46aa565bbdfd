/*
 * Connects a GNSS processing model to its view. The constructor subscribes to five view events.
 * PrepareForView loads the model from the storage containers and copies its values into the view
 * as initial values. It returns the view as a control, or null with ErrorStatusMessage set when
 * loading fails or the stored aiding mode is not a key of the model's allowed modes.
 * PrepareForSave copies back only the fields the view marks dirty, clears their dirty flags, and
 * then saves the model. Product must be set before either call, because both derive the RTK flag
 * from it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Taltezo.UI.Controls;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.UI.Forms;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using System.Diagnostics.CodeAnalysis;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class GnssProcessingController : BaseController, Subcontroller.Interface.ISubController
    {
        private IGnssProcessingModel _model;
        private IGnssProcessingView _view;
        private TaltezoProduct _product;

        public event EventHandler DataChanged;
        /// <summary>
        /// True while the loaded height aiding mode is Fixed; while it is set, PrepareForSave does
        /// not write the view's aiding mode back to the model. It is cleared only when the user
        /// confirms leaving that mode.
        /// </summary>
        private bool _heightmode_readonly;

        public GnssProcessingController(IGnssProcessingModel model, IGnssProcessingView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
            _view.ReadOnlyAidModeClick += OnReadOnlyModeClick;
            _view.ReadOnlyHeightAidingMode += OnReadOnlyHeightAidingMode;
            _view.RequestHeightAidingModeTranslation += OnRequestHeightAidingModeTranslation;
            _view.AccuracyLimitValidationRequest += OnAccuracyLimitValidationRequest;
        }

        /// <summary>
        /// The setter takes effect only while no model is set, so once the constructor has supplied
        /// a model, later assignments are ignored.
        /// </summary>
        protected IGnssProcessingModel Model
        {
            get { return _model; }
            set
            {
                if (_model == null)
                {
                    _model = value;
                }
            }
        }

        /// <summary>
        /// Like Model, the view is set only once. This setter subscribes only to DataChanged, not
        /// to the other four view events the constructor hooks.
        /// </summary>
        protected IGnssProcessingView View
        {
            get { return _view; }
            set
            {
                if (_view == null)
                {
                    _view = value;
                    _view.DataChanged += OnViewDataChanged;
                }
            }
        }

        void OnViewDataChanged(object sender, EventArgs e)
        {
            OnDataChanged(e);
        }

        /// <summary>
        /// Raises DataChanged with the controller as sender, so listeners see this controller
        /// rather than the view that raised the original event.
        /// </summary>
        protected void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        public string Identifier
        {
            get { return "Sensors.GNSS.Processing"; }
        }

        public TaltezoProduct Product
        {
            protected get { return _product; }
            set { _product = value; }
        }

        /// <summary>
        /// Load required information and prepare the sub view for display.
        /// </summary>
        /// <param name="storageContainer">The storage container.</param>
        /// <param name="externals">The external storage containers for read only fields.</param>
        public UI.Controls.CaldeviaUserControl PrepareForView(HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, HmiLib.VesselShape.Model.IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // The RTK flag is computed once here, then used both for loading and to decide whether
            // the RTK part of the view is shown.
            bool isRtk = TaltezoProductUtils.IsRTK(Product);
            if (Model.LoadData(storageContainer, externals, isRtk))
            {
                // If the stored aiding mode is not one of the keys of the allowed-mode set, none
                // of the view fields below are filled, and the method returns null with an error
                // message.
                if (_model.HeightAidingModeDataSet.ContainsKey(_model.AidModeSetting))
                {
                    _view.HeightAidingModeDataSet = _model.HeightAidingModeDataSet;
                    _view.HeightAidingMode.InitialValue = _model.AidModeSetting;
                    _view.AidedHeight = _model.AidedHeight;
                    _view.ElevationMaskAngle.InitialValue = _model.ElevationMaskAngle;
                    _view.IonoActivityLevel.InitialValue = _model.IonoActivityLevel;
                    _view.IntegrityAccLimit.InitialValue = _model.IntegrityAccLimit;
                    _view.RtkSearchMode.InitialValue = _model.RtkSearchMode;
                    // For example, loading a Fixed mode sets the flag to true, so later edits to
                    // the aiding mode in the view are not saved unless OnReadOnlyModeClick clears
                    // it first.
                    _heightmode_readonly = _model.AidModeSetting == HeightAidingType.Fixed;
                    _view.ShowRtkView = isRtk;
                }
                else
                {
                    ErrorStatusMessage = "Unable to load GNSS: Illegal value for Aiding mode.";
                    return null;
                }
            }
            else
            {
                ErrorStatusMessage = "Unable to load GNSS:Processing data";
                return null;
            }
            // The as operator yields null if the view is not a CaldeviaUserControl, so a
            // successful load can still return null.
            return View as CaldeviaUserControl;
        }

        /// <summary>
        /// Prepares for store the sub view information.
        /// </summary>
        /// <param name="storageContainer">The storage container.</param>
        /// <param name="externals">The external storage containers for read only fields.</param>
        public bool PrepareForSave(HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, HmiLib.VesselShape.Model.IStorageContainer> externals)
        {
            // When the flag is set, the short-circuit skips this block entirely, so the view's
            // aiding mode keeps its dirty flag.
            if (!_heightmode_readonly && View.HeightAidingMode.IsDirty)
            {
                Model.AidModeSetting = View.HeightAidingMode.Value;
                View.HeightAidingMode.ResetDirtyFlag();
            }
            if (View.ElevationMaskAngle.IsDirty)
            {
                Model.ElevationMaskAngle = View.ElevationMaskAngle.Value;
                View.ElevationMaskAngle.ResetDirtyFlag();
            }
            if (View.IonoActivityLevel.IsDirty)
            {
                Model.IonoActivityLevel = View.IonoActivityLevel.Value;
                View.IonoActivityLevel.ResetDirtyFlag();
            }
            if (View.IntegrityAccLimit.IsDirty)
            {
                Model.IntegrityAccLimit = View.IntegrityAccLimit.Value;
                View.IntegrityAccLimit.ResetDirtyFlag();
            }
            if (View.RtkSearchMode.IsDirty)
            {
                Model.RtkSearchMode = View.RtkSearchMode.Value;
                View.RtkSearchMode.ResetDirtyFlag();
            }
            // Dirty flags are already reset before SaveData runs, so if saving returns false the
            // edited values stay in the model but the view no longer marks them dirty.
            return Model.SaveData(storageContainer, externals, TaltezoProductUtils.IsRTK(Product));
        }

        /// <summary>
        /// Show the view.
        /// </summary>
        /// <remarks>
        ///     <code language="cs">
        ///         View.ShowView();
        ///     </code>
        /// </remarks>
        public void ShowView()
        {
            View.ShowView();
        }

        /// <summary>
        /// Hides the view.
        /// </summary>
        /// <remarks>
        ///     <code language="cs">
        ///         View.HideView();
        ///     </code>
        /// </remarks>
        public void HideView()
        {
            View.HideView();
        }

        /// <summary>
        /// Releases all resources used by this class.
        /// </summary>
        public void ShutDown()
        {
            View.Dispose();
        }

        /// <summary>
        /// Asks the user to confirm leaving a mode chosen in advanced configuration. Any answer
        /// other than Yes leaves everything unchanged. Yes switches the view to Off, clears the
        /// read-only flag so the next save writes the mode, and raises DataChanged.
        /// </summary>
        private void OnReadOnlyModeClick(object sender, EventArgs e)
        {
            if (CaldeviaMessageBox.Show(
                "This mode has been selected by Advanced configuration. You will not be able to select it in Standard configuration. Are you sure you want to proceed?",
                "Changing advanced setting",
                MessageButtons.YesNo,
                MessageIcons.Warning
                ) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            else
            {
                _view.HeightAidingMode.Value = HeightAidingType.Off;
                _heightmode_readonly = false;
                OnDataChanged(e);
            }
        }

        private void OnReadOnlyHeightAidingMode(object sender, ReadOnlyHeightAidingModeEventArgs e)
        {
            // Reports the mode as read-only exactly when it is Fixed, the same rule used to set
            // the read-only flag on load.
            e.ReadOnly = e.HeightAidingMode == HeightAidingType.Fixed;
        }

        private void OnRequestHeightAidingModeTranslation(object sender, HeightAidingModeEventArgs e)
        {
            // Delegates the display text for an aiding mode to the shared text converter, so the
            // view holds no mode-to-text mapping of its own.
            e.HeightAidingText = TextConverters.HeightAidingModeToString(e.HeightAidingMode);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Nothing to validate")]
        private void OnAccuracyLimitValidationRequest(object sender, ValidationEventArgs<double> e)
        {
            // Only NaN is rejected, and the model's current limit is handed back as OriginalValue.
            // Every other value, including infinities and negatives, passes this check.
            if (double.IsNaN(e.Value))
            {
                e.Message = "Please specify a valid accuracy level";
                e.OriginalValue = Model.IntegrityAccLimit;
                e.ValidationResult = false;
                return;
            }
            e.ValidationResult = true;
            return;
        }
    }
}

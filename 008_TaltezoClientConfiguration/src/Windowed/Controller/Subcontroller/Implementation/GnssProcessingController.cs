/*
 * Connects the GNSS processing panel to its model. It loads height aiding, elevation mask,
 * ionospheric activity and integrity accuracy settings into the view, and writes back only the
 * ones the user changed. When the loaded height aiding mode is Fixed, the mode is locked and is
 * not saved until the user confirms in OnReadOnlyModeClick that the advanced setting may be
 * released. The view uses events to ask the controller which modes are read-only, how to name a
 * mode and whether an accuracy limit is valid.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;
using System.Windows.Forms;


namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class GnssProcessingController : BaseController, ISubController
    {
        private IGnssProcessingModel _model;
        private IGnssProcessingView _view;

        public event EventHandler DataChanged;

        /// <summary>
        /// Height aiding mode is locked when it was set to fixed by advanced configuration
        /// </summary>
        private bool _heightmode_readonly = false;

        #region Implementation of ISubController

        public GnssProcessingController(IGnssProcessingModel model, IGnssProcessingView view) : base()
        {
            _model = model;
            _view = view;

            // The handlers are attached here on the field directly, not through the View setter.
            _view.DataChanged += OnViewDataChanged;
            _view.ReadOnlyAidModeClick += this.OnReadOnlyModeClick;
            _view.ReadOnlyHeightAidingMode += this.OnReadOnlyHeightAidingMode;
            _view.RequestHeightAidingModeTranslation += this.OnRequestHeightAidingModeTranslation;
            _view.AccuracyLimitValidationRequest += this.OnAccuracyLimitValidationRequest;
        }

        protected IGnssProcessingModel Model
        {
            get { return _model; }
            // Set-once, like View; the constructor writes the field directly.
            set { if (_model == null) _model = value; }
        }

        protected IGnssProcessingView View
        {
            get { return _view; }
            // Only assigns while no view is held. The constructor already sets the field, so later
            // assignments are ignored unless the constructor was given null.
            set
            {
                if (_view == null)
                {
                    _view = value;
                    _view.DataChanged += OnViewDataChanged;
                }
            }
        }

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            OnDataChanged(e);
        }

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
            // The product value is discarded, and nothing in this controller reads it.
            set { }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
           
            // A failed load sets ErrorStatusMessage and returns null instead of the view. On
            // success the mode data set is assigned before HeightAidingMode's initial value, and
            // AidedHeight is assigned directly rather than as an initial value.
            if (Model.LoadData(storageContainer))
            {
              
                _view.HeightAidingModeDataSet = _model.HeightAidingModeDataSet;
                _view.HeightAidingMode.InitialValue = _model.AidModeSetting;
                _view.AidedHeight = _model.AidedHeight;
                _view.ElevationMaskAngle.InitialValue = _model.ElevationMaskAngle;
                _view.IonoActivityLevel.InitialValue = _model.IonoActivityLevel;
                _view.IntegrityAccLimit.InitialValue = _model.IntegrityAccLimit;
                // A loaded mode of Fixed locks height aiding; any other loaded mode, such as Off,
                // leaves it editable.
                _heightmode_readonly = (_model.AidModeSetting == HeightAidingType.Fixed);
            }
            else
            {
                this.ErrorStatusMessage = "Unable to load GNSS:Processing data";
                return null;
            }
            
            return View as CaldeviaUserControl;           
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // While locked, a changed height aiding mode is not copied to the model, and its dirty
            // flag is not reset.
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

            // Returns the model's save result; storageContainer is passed on without a check.
            return Model.SaveData(storageContainer);
        }

        public void ShowView()
        {
            View.ShowView();
        }

        public void HideView()
        {
            View.HideView();
        }

        public void ShutDown()
        {
            View.Dispose();
        }
        #endregion


        /// <summary>
        /// Warning when trying to activate read-only mode.
        /// Setting selected from Advanced settings
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnReadOnlyModeClick(object sender, EventArgs e)
        {
            // Only a Yes answer unlocks. The flag is cleared and the view is told to release the
            // advanced settings with Off, after which PrepareForSave copies the mode whenever the
            // view marks it dirty.
            if (CaldeviaMessageBox.Show("This mode has been selected by Advanced configuration. " +
                    "You will not be able to select it in Standard configuration. " +
                    "Are you sure you want to proceed?",
                    "Changing advanced setting", MessageButtons.YesNo,
                    MessageIcons.Warning) == DialogResult.Yes)
            {
                this._heightmode_readonly = false;
                this._view.ReleaseAdvancedSettings(HeightAidingType.Off);
            }
        }

        /// <summary>
        /// Height aiding mode is read-only when it is not in the available data set
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnReadOnlyHeightAidingMode(object sender, ReadOnlyHeightAidingModeEventArgs e)
        {
            // A mode is read-only when it is not a key of the model's HeightAidingModeDataSet. For
            // example, if the set held only Off, every other mode would be read-only.
            e.ReadOnly = !(this._model.HeightAidingModeDataSet.ContainsKey(e.HeightAidingMode));
        }

        /// <summary>
        /// Translate height aiding mode to text
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnRequestHeightAidingModeTranslation(object sender, HeightAidingModeEventArgs e)
        {
            e.HeightAidingText = TextConverters.HeightAidingModeToString(e.HeightAidingMode);
        }

        /// <summary>
        /// Validate accuracy level
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnAccuracyLimitValidationRequest(object sender, ValidationEventArgs<double> e)
        {
            // Only NaN is rejected, and OriginalValue is then reset to the model's current limit.
            // Any number, including zero or a negative, passes, and OriginalValue is left
            // unchanged.
            if (double.IsNaN(e.Value))
            {
                e.Message = "Please specify a valid accuracy level";
                e.OriginalValue = Model.IntegrityAccLimit;
                e.ValidationResult = false;
            }
            else
            {
                e.ValidationResult = true;                
            }
        }
    }
}

using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Controls;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.View;
using System.Diagnostics.CodeAnalysis;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Specialisation of subcontrollers that handles all configuration specific for the DGNSS IALA setup.
    /// </summary>
    public class IalaController : BaseController, ISubController
    {
        private IIalaModel _model;
        private IIalaView _view;
        private NotAvailableView _notAvailableView;
        private bool _frequencyOutOfRange;

        /// <summary>
        /// Default constructor for the class.
        /// </summary>
        /// <param name="model">The submodel that encapsulates IALA configuration entity.</param>
        /// <param name="view">The view component responsible for GUI part of IALA configuration.</param>
        public IalaController(IIalaModel model, IIalaView view)
        {
            _model = model;
            _view = view;
            // The placeholder view is always created so Show, Hide and ShutDown can use it without
            // null checks.
            _notAvailableView = new NotAvailableView();
            _view.DataChanged += OnDataChanged;
            _view.FrequencyValidating += OnFrequencyValidating;
        }

        /// <summary>
        /// Occurs when the view triggered a change in display contents.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Gets the identifier handled by this sub-controller.
        /// </summary>
        public string Identifier
        {
            get { return "Sensors.DGNSS.IALA"; }
        }

        /// <summary>
        /// Gets or sets the product which this IALA sub-controller is related to.
        /// </summary>
        public TaltezoProduct Product { private get; set; }

        /// <summary>
        /// Synchronizes model with file system and view content. Should be called to initialize
        /// instance variables such that this controller can manage its state.
        /// </summary>
        /// <param name="storageContainer">
        /// The storage container. Must have been positioned so reading/writing of file system
        /// occurs where this controller expects it to.
        /// </param>
        /// <param name="externals">
        /// All externals (normally not used).
        /// </param>
        /// <param name="panels">
        /// Collection of panels managed by this controller. May be <see langref="null" />.
        /// </param>
        /// <returns>
        /// GUI component to be placed by (normally) parent controller in for instance a dialog.
        /// May be <see langref="null" />.
        /// </returns>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // Load must succeed before the product check; on load failure nothing is shown and an
            // error message is set.
            if (_model.Load(storageContainer))
            {
                if (!_model.SupportsIala(this.Product))
                {
                    // An unsupported product is not an error; the message is cleared and the
                    // placeholder shown instead.
                    this.ErrorStatusMessage = string.Empty;
                    _notAvailableView.Message = @"IALA corrections are not supported for " + TaltezoProductUtils.ToString(Product);
                    return _notAvailableView;
                }

                _view.SearchModeDataSet = IalaModel.CreateSearchModeDataSet(); ;
                _view.SearchMode = _model.SearchMode;
                _view.Frequency = _model.Frequency;
                _view.BitRateDataSet = IalaModel.CreateBitRateDataSet(); ;
                _view.BitRate = _model.BitRate;
                // Sets which fields are visible from the loaded mode, so PrepareForSave knows
                // which values to copy back.
                ToggleSearchMode(_model.SearchMode);

                return _view as CaldeviaUserControl;
            }
            ErrorStatusMessage = @"IALA: Error loading configuration";
            return null;
        }

        /// <summary>
        /// Synchronizes view with model and file system content. Is normally called
        /// before controller asks user for confirmation to proceed below similar level.
        /// </summary>
        /// <param name="storageContainer">
        /// The storage container. Must have been positioned so reading/writing of file system
        /// occurs where where this controller expects it to after this call.
        /// </param>
        /// <param name="externals">
        /// All externals (normally not used).
        /// </param>
        /// <returns>
        /// <see langref="true" /> if save succeeded, otherwise <see langref="false" />.
        /// </returns>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            // For unsupported products nothing is written and save counts as success.
            if (_model.SupportsIala(this.Product))
            {
                _model.SearchMode = _view.SearchMode;
                // Hidden fields are not copied back, so the stored frequency and bit rate survive
                // a switch to a non-manual mode.
                if (_view.FrequencyVisible)
                {
                    _model.Frequency = _view.Frequency;
                }
                if (_view.BitRateVisible)
                {
                    _model.BitRate = _view.BitRate;
                }
                return _model.Save(storageContainer);
            }

            return true;
        }

        /// <summary>
        /// Directs this controller to show its view. Makes sure that no other views needed by this controller
        /// is visible after execution.
        /// </summary>
        public void ShowView()
        {
            if (!_model.SupportsIala(this.Product))
            {
                _notAvailableView.Show();
                return;
            }

            if (_view != null)
            {
                _view.ShowView();
            }
        }

        /// <summary>
        /// Directs this controller to hide its view. Makes sure that no other views needed by this controller
        /// is visible after execution.
        /// </summary>
        public void HideView()
        {
            if (!_model.SupportsIala(this.Product))
            {
                _notAvailableView.Hide();
                return;
            }

            if (_view != null)
            {
                _view.HideView();
            }
        }

        /// <summary>
        /// Release resources acquired by this controller instance or its managed views.
        /// </summary>
        public void ShutDown()
        {
            _notAvailableView.Dispose();
            if (_view != null)
            {
                _view.Dispose();
            }
        }

        public override bool HasErrors
        {
            get
            {
                // Reflects only the last frequency validation; it is not reset when the field is
                // hidden.
                return _frequencyOutOfRange;
            }
        }

        private void ToggleSearchMode(IalaSearchMode currentSetting)
        {
            IalaSearchMode selectedSearchMode = currentSetting;
            // Frequency and bit rate are shown only in manual mode.
            if (selectedSearchMode == IalaSearchMode.Manual)
            {
                _view.FrequencyVisible = true;
                _view.BitRateVisible = true;
            }
            else
            {
                _view.FrequencyVisible = false;
                _view.BitRateVisible = false;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Can not make this simpler. It is as simple as it can be.")]
        private void OnFrequencyValidating(object sender, FrequencyValidationEventArgs e)
        {
            // Accepts 283.5 to 325.0 inclusive; NaN fails because it is checked explicitly.
            if (!Double.IsNaN(e.Frequency) && e.Frequency >= 283.5 && e.Frequency <= 325.0)
            {
                e.Valid = true;
                _frequencyOutOfRange = false;
            }
            else
            {
                e.Valid = false;
                e.ValidationMessage = @"Frequency setting should be in the range [283.5, 325.0]";
                _frequencyOutOfRange = true;
            }
        }

        /// <summary>
        /// Handles event triggered by subview indicating that a data item had been
        /// modified by user.
        /// </summary>
        /// <param name="sender">Who triggered the event.</param>
        /// <param name="e">Event argument.</param>
        private void OnDataChanged(object sender, EventArgs e)
        {
            // Visibility is updated before forwarding so listeners see the current layout.
            ToggleSearchMode(_view.SearchMode);
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }
    }
}

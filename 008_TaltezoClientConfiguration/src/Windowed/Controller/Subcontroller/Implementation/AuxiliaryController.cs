/*
 * Connects an auxiliary sensor-settings view to its model. The constructor subscribes to the
 * view's validation and option-change events. PrepareForView loads the model, optionally with an
 * external "Filters" container, and copies its values into the view. PrepareForSave copies the
 * view's values back into the model and saves them. Product is set by the owner and then used by
 * the loading, saving and ShowView paths, so set it before calling them.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class AuxiliaryController : BaseController, ISubController
    {
        #region Member Variables

        private readonly IAuxiliaryModel _model;
        private readonly IAuxiliaryView _view;
        /// <summary>
        /// The product set through Product; the setter also pushes it into the view.
        /// </summary>
        private TaltezoProduct _product;

        #endregion Member Variables

        #region ISubController Members

        /// <summary>
        /// Occurs when [data changed].
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Identifier
        {
            get
            {
                return "Sensors.MRU.Auxiliary";
            }
        }

        /// <summary>
        /// Sets the product.
        /// </summary>
        /// <value>The product.</value>
        public TaltezoProduct Product
        {
            // The getter is private, so only this class reads the product back.
            private get
            {
                return _product;
            }
            set
            {
                _product = value;
                // Keeps the view's product in step with the controller's, so both always see the
                // same value.
                _view.Product = value;
            }
        }

        #endregion ISubController Members

        #region Constructors

        public AuxiliaryController(IAuxiliaryView view, IAuxiliaryModel model)
        {
            _view = view;
            // Handlers are attached once, for the controller's lifetime; ShutDown does not detach
            // them.
            _view.ValidateAge += OnValidateAge;
            _view.ValidateAngle += OnValidateAngle;
            _view.SurgeOptionChanged += _view_SurgeOptionChanged;
            _view.SwayOptionChanged += _view_SwayOptionChanged;
            _view.FilterValidationRequest += _view_FilterValidationRequest;

            _model = model;
        }

        #endregion Constructors

        #region Events Handlers

        /// <summary>
        /// Called when [data changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDataChanged(object sender, EventArgs e)
        {
            // With no subscribers nothing is raised; otherwise the view's arguments are forwarded
            // with this controller as sender.
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        void _view_FilterValidationRequest(object sender, FilterValidationEventArgs e)
        {
            // Starts valid and is only ever set false. Each failed check writes Message, so when
            // both checks fail the period message overwrites the damping one. Example: Damping 0.2
            // and Period 30 give Valid false and Message "Period has to be in the interval [1,25]
            // s".
            e.Valid = true;
            if (e.ValidateDamping)
            {
                // NaN is tested first and gets its own message, because every range comparison
                // with NaN is false.
                if (!double.IsNaN(e.Damping))
                {
                    // Both bounds are inclusive: 0.3 and 1.3 pass, and 1.31 fails.
                    if((e.Damping >= 0.3) & (e.Damping <= 1.3))
                    {
                        // Leaves Valid unchanged; a passing check never turns an earlier failure
                        // back to true.
                        e.Valid = e.Valid & true;
                    }
                    else
                    {
                        e.Valid = false;
                        e.Message = "Damping has to be in the interval [0.3,1.3]";
                    }
                }
                else
                {
                    e.Valid = false;
                    e.Message = "Damping is invalid";
                }
            }
            if (e.ValidatePeriod)
            {
                if (!double.IsNaN(e.Period))
                {
                    // Inclusive bounds: 1 and 25 pass, and 0.5 fails.
                    if ((e.Period >= 1) & (e.Period <= 25))
                    {
                        e.Valid = e.Valid & true;
                    }
                    else
                    {
                        e.Valid = false;
                        e.Message = "Period has to be in the interval [1,25] s";
                    }
                }
                else
                {
                    e.Valid = false;
                    e.Message = "Period is invalid";
                }
            }
        }

        void _view_SwayOptionChanged(object sender, EventArgs e)
        {
            // Recomputes the automatic flag from whichever filter the view currently shows.
            _view.AutomaticSwaySelected = _model.IsSwayFilterAutomatic(_view.SwayFilter);
        }

        void _view_SurgeOptionChanged(object sender, EventArgs e)
        {
            _view.AutomaticSurgeSelected = _model.IsSurgeFilterAutomatic(_view.SurgeFilter);
        }

        /// <summary>
        /// Called when [validate angle].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnValidateAngle(object sender, ValidationEventArgs<double> e)
        {
            // Inclusive range [-90, 90]; NaN fails here because both comparisons are false.
            // Message is written only on failure.
            if(e.Value >= -90 && e.Value <= 90)
            {
                e.ValidationResult = true;
            }
            else
            {
                e.ValidationResult = false;
                e.Message = "Must be in range [-90, 90]";
            }
        }

        /// <summary>
        /// Called when [validate age].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnValidateAge(object sender, ValidationEventArgs<double> e)
        {
            // Inclusive range [0, 2000]. Example: 2000 passes and 2000.5 fails.
            if (e.Value >= 0 && e.Value <= 2000)
            {
                e.ValidationResult = true;
            }
            else
            {
                e.ValidationResult = false;
                e.Message = "Must be in range [0, 2000]";
            }
        }

        #endregion Events Handlers

        #region Interface implementation

        /// <summary>
        /// Prepares for view.
        /// </summary>
        /// <param name="storageContainer">The storage container.</param>
        /// <param name="externals">The Externals</param>
        /// <param name="panels">List of available UI panels.</param>
        /// <returns></returns>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // Detaching first means the programmatic sets below don't raise DataChanged. Detaching
            // before re-attaching at the end also keeps repeated calls from adding the handler
            // twice.
            _view.DataChanged -= OnDataChanged;

            IStorageContainer filterContainer = null;
            // Without a "Filters" entry the model receives a null filter container.
            if(externals.ContainsKey("Filters"))
            {
                filterContainer = externals["Filters"];
            }

            _model.InitializeData(storageContainer, filterContainer, Product);

            _view.FilterDataSource = _model.FilterDataSource;
            _view.Age = _model.Age;
            _view.Angle = _model.Angle;

            // When the model reports a warning, the view gets the placeholders NaN damping, period
            // -1 and filter 1, and the automatic flag is left as it was.
            if (!_model.IsSurgeWarning)
            {
                _view.SurgeDamping = _model.SurgeDamping;
                _view.SurgePeriod = _model.SurgePeriod;
                _view.SurgeFilter = _model.SurgeFilter;
                _view.AutomaticSurgeSelected = _model.IsSurgeFilterAutomatic(_model.SurgeFilter);
            }
            else
            {
                _view.SurgeDamping = double.NaN;
                _view.SurgePeriod = -1;
                _view.SurgeFilter = 1;
            }

            if (!_model.IsSwayWarning)
            {
                _view.SwayDamping = _model.SwayDamping;
                _view.SwayPeriod = _model.SwayPeriod;
                _view.SwayFilter = _model.SwayFilter;
                _view.AutomaticSwaySelected = _model.IsSwayFilterAutomatic(_model.SwayFilter);
            }
            else
            {
                _view.SwayDamping = double.NaN;
                _view.SwayPeriod = -1;
                _view.SwayFilter = 1;
            }
            // Panels are passed to the view only after all its values are set.
            _view.InitializeView(panels);

            _view.DataChanged += OnDataChanged;
            // The "as" cast yields null if the view is not a CaldeviaUserControl.
            return _view as CaldeviaUserControl;
        }

        /// <summary>
        /// This overload ignores the save reason and delegates to the two-argument overload.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

        /// <summary>
        /// Prepares for the save.
        /// </summary>
        /// <param name="storageContainer">The storage container.</param>
        /// <param name="externals">The Externals.</param>
        /// <returns><c>true</c> if successful, otherwise <c>false</c>.</returns>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            // Every field is copied back, including the warning placeholders if the user left them
            // untouched.
            _model.Age = _view.Age;
            _model.Angle = _view.Angle;
            _model.SurgePeriod = _view.SurgePeriod;
            _model.SurgeDamping = _view.SurgeDamping;
            _model.SurgeFilter = _view.SurgeFilter;

            _model.SwayPeriod = _view.SwayPeriod;
            _model.SwayDamping = _view.SwayDamping;
            _model.SwayFilter = _view.SwayFilter;

            IStorageContainer filterContainer = null;
            if(externals.ContainsKey("Filters"))
            {
                filterContainer = externals["Filters"];
            }

            // The result is whatever the model's Save returns.
            return _model.Save(storageContainer, filterContainer, Product);
        }

        /// <summary>
        /// Shows the view.
        /// </summary>
        public void ShowView()
        {
            // For Mrc products both sections are shown with their filter selectors disabled; for
            // all other products both sections are hidden.
            if(TaltezoProductUtils.IsMrc(Product))
            {
                _view.ShowSurgeConfig = true;
                _view.SurgeFilterEnabled = false;
                _view.ShowSwayConfig = true;
                _view.SwayFilterEnabled = false;
            }
            else
            {
                _view.ShowSurgeConfig = false;
                _view.ShowSwayConfig = false;
            }
            _view.ShowView();
        }

        /// <summary>
        /// Hides the view.
        /// </summary>
        public void HideView()
        {
            _view.HideView();
        }

        /// <summary>
        /// Shuts the down.
        /// </summary>
        public void ShutDown()
        {
        }

        #endregion Interface implementation
    }
}

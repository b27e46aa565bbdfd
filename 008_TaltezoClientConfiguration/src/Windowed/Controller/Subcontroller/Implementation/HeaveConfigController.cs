/*
 * Connects the MRU heave filter panel to its model. Loading takes the filter choices and the
 * current damping, period, filter mode and filter from the model. When the model reports a heave
 * warning, the view gets placeholder values and shows its warning instead. Saving copies dirty
 * fields back, calls OverridePeriodAndDamping with 5.0 and 0.7 when the chosen filter is
 * automatic, and then lets the model save for the current product. Product must be set before
 * loading or saving, because the model takes it and the setter also passes it to the view.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Controller for configuring MRU heave filters.
    /// </summary>
    public class HeaveConfigController : BaseController, ISubController
    {
        private TaltezoProduct _product;
        private IHeaveConfigModel _model;
        private IHeaveConfigView _view;

        

        /// <summary>
        /// Heave filter configuration view.
        /// </summary>
        public IHeaveConfigView View
        {
            // Replacing the view here does not move the event handlers attached in the
            // constructor; they stay on the original view.
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// Standard constructor, assigns view and model, and event handlers.
        /// </summary>
        /// <param name="view">Heave filter configuration view.</param>
        /// <param name="model">Heave filter configuration model.</param>
        public HeaveConfigController(IHeaveConfigView view, IHeaveConfigModel model)
        {
            _view = view;
            _model = model;

            _view.DataChanged += _view_DataChanged;
            _view.HeaveOptionChanged += _view_HeaveOptionChanged;
            _view.FilterValidationRequest += _view_FilterValidationRequest;
        }

        private void _view_FilterValidationRequest(object sender, FilterValidationEventArgs e)
        {
            // Valid starts true and is only ever cleared, so one failing check is enough; "e.Valid
            // & true" keeps whatever the damping check left. The damping bounds are inclusive: 0.3
            // and 1.3 pass, while 0.29 and NaN fail.
            e.Valid = true;
            if (e.ValidateDamping)
            {
                if (!Double.IsNaN(e.Damping))
                {
                    if (e.Damping >= 0.3 && e.Damping <= 1.3)
                    {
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
                    e.Message = "Damping has to be in the interval [0.3,1.3]";
                }
            }

            // A period passes from 1 to 25 s inclusive. If both checks fail, the period message
            // replaces the damping message and Valid stays false.
            if (e.ValidatePeriod)
            {
                if (!Double.IsNaN(e.Period))
                {
                    if (e.Period >= 1.0 && e.Period <= 25.0)
                    {
                        e.Valid = e.Valid & true;
                        return;
                    }
                    else
                    {
                        e.Valid = false;
                        e.Message = "Period has to be in the interval [1,25] s";
                        return;
                    }
                }
                else
                {
                    e.Valid = false;
                    e.Message = "Period has to be in the interval [1,25] s";
                }
            }
        }

        private void _view_HeaveOptionChanged(object sender, EventArgs e)
        {
            // Recomputed from the filter the view currently shows, so the automatic flag follows
            // each change of option.
            this._view.AutomaticHeaveSelected = this._model.IsHeaveFilterAutomatic(_view.HeaveFilter.Value);
        }

        private void _view_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        #region Implementation of ISubController

        /// <summary>
        /// Configuration has been changed.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Service topic type.
        /// </summary>
        public string Identifier
        {
            get { return "Sensors.MRU.HeaveConfig"; }
        }

        /// <summary>
        /// Product being configured.
        /// </summary>
        public TaltezoProduct Product
        {
            protected get { return _product; }
            // Also passes the value to the view, so a view must exist. The protected getter
            // supplies the product to the model's Load and Save.
            set { _product = value; _view.Product = value; }
        }

        /// <summary>
        /// Create heave configuration view.
        /// </summary>
        /// <param name="storageContainer">Storage container.</param>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // A null container returns the view without loading, so it keeps whatever it showed
            // last.
            if (storageContainer != null)
            {
                if (_model.Load(storageContainer, this.Product))
                {
                    // The view stays hidden while its data source and values are replaced. It is
                    // shown again after InitializeView has received the panel specifications.
                    _view.HideView();
                    _view.FilterDataSource = _model.FilterDataSource;

                    // With a heave warning the model's values are not shown. Damping and period
                    // become NaN, filter mode false and filter 1, and AutomaticHeaveSelected is
                    // not updated.
                    if (!_model.IsHeaveWarning)
                    {
                        _view.HeaveDamping.InitialValue = _model.HeaveDamping;
                        _view.HeavePeriod.InitialValue = _model.HeavePeriod;
                        _view.FilterMode.InitialValue = _model.FilterMode;
                        _view.HeaveFilter.InitialValue = _model.HeaveFilter;
                        _view.AutomaticHeaveSelected = _model.IsHeaveFilterAutomatic(_model.HeaveFilter);

                      
                    }
                    else
                    {
                        _view.HeaveDamping.InitialValue = Double.NaN;
                        _view.HeavePeriod.InitialValue = Double.NaN;
                        _view.FilterMode.InitialValue = false;
                        _view.HeaveFilter.InitialValue = 1;                        
                    }
                    _view.ShowWarning = _model.IsHeaveWarning;

                    _view.InitializeView(panels);
                    _view.ShowView();
                }
                else
                {
                    // On a load failure the status message is set and null is returned instead of
                    // the view.
                    ErrorStatusMessage = "Heave filter: Loading parameters failed.";
                    return null;
                }
            }
            return _view as CaldeviaUserControl;
        }

        /// <summary>
        /// Save heave configuration parameters to repository.
        /// </summary>
        /// <param name="storageContainer">Storage container.</param>
        /// <returns>Success or failure.</returns>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            if (_view.HeaveFilter.IsDirty)
            {
                // The override runs before the period and damping steps below, so those steps read
                // the overridden view values. A filter the model does not treat as automatic
                // leaves them as the user entered them.
                if(_model.IsHeaveFilterAutomatic(_view.HeaveFilter.Value))
                {
                    _view.OverridePeriodAndDamping(5.0d,0.7d);
                }
                _model.HeaveFilter = _view.HeaveFilter.Value;
                _view.HeaveFilter.ResetDirtyFlag();
            }

            if (_view.HeavePeriod.IsDirty)
            {
                _model.HeavePeriod = _view.HeavePeriod.Value;
                _view.HeavePeriod.ResetDirtyFlag();
            }

            if (_view.HeaveDamping.IsDirty)
            {
                _model.HeaveDamping = _view.HeaveDamping.Value;
                _view.HeaveDamping.ResetDirtyFlag();
            }

            if (_view.FilterMode.IsDirty)
            {
                _model.FilterMode = _view.FilterMode.Value;
                _view.FilterMode.ResetDirtyFlag();
            }

            // The result comes from the model's Save, which is called even when no field was
            // dirty.
            return _model.Save(storageContainer, this.Product);
        }

        /// <summary>
        /// Show view.
        /// </summary>
        public void ShowView()
        {
            _view.ShowView();
        }

        /// <summary>
        /// Hide view.
        /// </summary>
        public void HideView()
        {
            _view.HideView();
        }

        /// <summary>
        /// Hide and clean up.
        /// </summary>
        public void ShutDown()
        {
            _view.Dispose();
        }
        #endregion
    }
}

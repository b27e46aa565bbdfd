/*
 * Drives the RTK settings panel. The Product setter decides whether the search-mode control is
 * shown. PrepareForView either loads RTK data and fills the view or, for products without RTK
 * support, returns a not-available view, and the GLONASS option the view offers depends on the
 * product. PrepareForSave copies changed values back and saves them, and view edits are forwarded
 * as DataChanged. Product must be set before the other calls, since the support checks and loading
 * all use it.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class RtkController : BaseController, ISubController
    {
        readonly IRtkModel _model;
        readonly IRtkView _view;
        TaltezoProduct _product;
        readonly NotAvailableView _notAvailableView;

        public RtkController(IRtkModel model, IRtkView view)
        {
            _model = model;
            _view = view;

            _notAvailableView = new NotAvailableView();

            _view.DataChanged += OnViewDataChanged;
        }

        public event EventHandler DataChanged;

        public string Identifier { get { return "Sensors.DGNSS.RTK"; } }

        public TaltezoProduct Product
        {
            private get
            {
                return _product;
            }
            set
            {
                // Setting the product also shows the search-mode control for Seapath products
                // only; the getter is private.
                _product = value;
                _view.ShowSearchMode = TaltezoProductUtils.IsSeapath(_product);
            }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, Model.DataEntity.ConfigurationPanelSpecification> panels)
        {
            if (_model.SupportsRtk(Product))
            {
                // A failed load sets ErrorStatusMessage and returns null instead of a view.
                if (_model.LoadData(storageContainer, Product))
                {
                    _view.SearchMode.InitialValue = _model.SearchMode;

                    // Default no options
                    _view.ShowNoOptions = false;

                    // Three cases: a product with GLONASS support offers the option with its
                    // stored value, a Seapath product without it hides the option and starts it at
                    // Off, and any other product shows the no-options state.
                    if (TaltezoProductUtils.SupportsGlonass(Product))
                    {
                        _view.SupportsGlonassRTK = true;
                        _view.GlonassOption.InitialValue = _model.GlonassOption;
                    }
                    else if (TaltezoProductUtils.IsSeapath(_product))
                    {
                        // Set default for Seapath only
                        _view.SupportsGlonassRTK = false;
                        _view.GlonassOption.InitialValue = RtkGlonassOption.Off;
                    }
                    else
                    {
                        _view.ShowNoOptions = true;
                    }
                }
                else
                {
                    ErrorStatusMessage = "Unable to load RTK data";
                    return null;
                }

                return _view as CaldeviaUserControl;
            }
            else
            {
                // The error message is cleared so an earlier load failure is not shown alongside
                // the not-available view.
                ErrorStatusMessage = string.Empty;

                _notAvailableView.Message = "RTK is not supported for " + TaltezoProductUtils.ToString(Product);
                return _notAvailableView;
            }
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, Controller.Subcontroller.Implementation.SaveReason reason)
        {
            // Saving does not check RTK support; SearchMode is copied whenever it was edited, and
            // the data is saved for the current product.
            if (_view.SearchMode.IsDirty)
            {
                _model.SearchMode = _view.SearchMode.Value;
                _view.SearchMode.ResetDirtyFlag();
            }

            // Only save for products supporting
            if (_view.GlonassOption.IsDirty && _view.SupportsGlonassRTK)
            {
                _model.GlonassOption = _view.GlonassOption.Value;
                _view.GlonassOption.ResetDirtyFlag();
            }

            // SaveData runs even when no field was dirty; where the view does not support GLONASS
            // RTK, such as a Seapath product without GLONASS, the Off default from PrepareForView
            // is never written and the model keeps its loaded GlonassOption.
            return _model.SaveData(storageContainer, Product);
        }

        public void ShowView()
        {
            // The same support check as in PrepareForView picks which of the two views is shown or
            // hidden, so Product should stay the same between these calls.
            if (!_model.SupportsRtk(Product))
            {
                _notAvailableView.Show();
            }
            else if (_view != null)
            {
                _view.ShowView();
            }
        }

        public void HideView()
        {
            if (!_model.SupportsRtk(Product))
            {
                _notAvailableView.Hide();
            }
            else if (_view != null)
            {
                _view.HideView();
            }
        }

        public void ShutDown()
        {
            if (_view != null)
            {
                _view.Dispose();
            }
            _notAvailableView.Dispose();
        }

        void OnViewDataChanged(object sender, EventArgs e)
        {
            var evnt = DataChanged;
            if (evnt != null)
            {
                evnt(this, e);
            }
        }
    }
}

/*
 * Shows the HCA operational limit rows that the model loads from the storage container and
 * externals, with no path back to storage. PrepareForView fills the view with the model's limits,
 * or sets an error message and returns null if the load fails. PrepareForSave reports success
 * without writing anything. View edits are still passed on through DataChanged.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Panel that shows the HCA helideck operational limits; they are fixed, so nothing is saved.
    /// </summary>
    public class HcaOperationalLimitsController : BaseController, ISubController
    {
        private readonly IHcaOperationalLimitsModel _model;
        private readonly IHcaOperationalLimitsView _view;

        public event EventHandler DataChanged;

        public HcaOperationalLimitsController(IHcaOperationalLimitsModel model, IHcaOperationalLimitsView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
        }

        public string Identifier
        {
            get { return "OpLimits.HCA"; }
        }

        /// <summary>
        /// Product is not used; the setter drops it.
        /// </summary>
        public TaltezoProduct Product { set { } }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (_model.Load(storageContainer, externals))
            {
                _view.AddRows(_model.Limits);
                return _view as CaldeviaUserControl;
            }
            ErrorStatusMessage = "HCA operational limits: Loading parameters failed.";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // Always true, so this panel never reports a failed save; the storage container and
            // externals are not touched.
            return true;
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

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            // Forwarded with the controller as sender, even though the panel saves nothing.
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

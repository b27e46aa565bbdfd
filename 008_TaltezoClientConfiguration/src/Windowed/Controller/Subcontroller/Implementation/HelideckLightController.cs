/*
 * Connects a helideck light model to its view. PrepareForView loads the model from a storage
 * container, gives the view its operation-state choices and the loaded state, and returns the view
 * as the control to display. PrepareForSave copies the view's selected state back into the model
 * and saves it. Edits made in the view are passed on as this controller's DataChanged event.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using System.Collections.Generic;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class HelideckLightController : BaseController, ISubController
    {
        private IHelideckLightModel _model;
        private IHelideckLightView _view;

        public HelideckLightController(IHelideckLightModel model, IHelideckLightView view)
        {
            Model = model;
            View = view;
        }

        /// <summary>
        /// A null assignment is ignored, so the field keeps its earlier value; if the constructor
        /// gets a null model, the field stays null.
        /// </summary>
        private IHelideckLightModel Model
        {
            get { return _model; }
            set 
            { 
                if (value != null)
                {
                    _model = value;
                }
            }
        }

        /// <summary>
        /// The setter is private and only the constructor calls it, so the DataChanged handler is
        /// attached once per controller.
        /// </summary>
        private IHelideckLightView View
        {
            get { return _view; }
            set
            {
                if (value != null)
                {
                    _view = value;
                    _view.DataChanged += OnViewDataChanged;
                }
            }
        }

        /// <summary>
        /// Raises the event again with the controller as sender, so listeners see this controller
        /// rather than the view.
        /// </summary>
        void OnViewDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #region ISubController Members

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "Sensors.HelideckLights"; }
        }

        /// <summary>
        /// The setter discards the value, so the product has no effect on this panel.
        /// </summary>
        public Services.Utils.TaltezoProduct Product
        {
            set {  }
        }

        /// <summary>
        /// Returns null when storageContainer is null or loading fails. Only a failed load sets
        /// ErrorStatusMessage, so a null container gives null with no message.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                if (Model.Load(storageContainer))
                {
                    // The view is hidden while its choices, value and panels are applied, then
                    // shown again.
                    HideView();
                    View.OperationStateDataSource = CreateOperationStateDataSource();
                    View.OperationState = Model.OperationState;
                    View.InitializeView(panels);
                    ShowView();
                    return View as CaldeviaUserControl;
                }
                else
                {
                    ErrorStatusMessage = "Helideck light: Loading parameters failed.";
                }

            }

            return null;

        }

        /// <summary>
        /// Reads whatever state the view currently holds. It returns the model's Save result and
        /// does not use externals or reason.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            Model.OperationState = View.OperationState;
            return Model.Save(storageContainer);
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
        /// Builds a new three-entry map from each state to its display text on every call; a state
        /// not listed here has no text in the view.
        /// </summary>
        static IDictionary<HelideckLightOperationState, string> CreateOperationStateDataSource()
        {
            var dataSource = new Dictionary<HelideckLightOperationState, string>
            {
                {HelideckLightOperationState.Off, "Off"},
                {HelideckLightOperationState.Red, "Red"},
                {HelideckLightOperationState.Auto, "Auto"},
                
            };
            return dataSource;
        }
    }
}

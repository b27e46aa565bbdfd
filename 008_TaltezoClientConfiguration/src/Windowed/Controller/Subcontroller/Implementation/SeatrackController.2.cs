using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Connects the SeaTrack mapping model to its view and relays the view's change events.
    /// </summary>
    public class SeatrackController : BaseController, ISubController
    {
        /// <summary>
        /// The event that will be triggered when data is changed.
        /// </summary>
        public event EventHandler DataChanged;

        private ISeatrackModel _model;
        private ISeatrackView _view;

        /// <summary>
        /// Constructs a controller instance.
        /// </summary>
        /// <param name="model">The subscriber's model.</param>
        /// <param name="view">The subscriber's view.</param>
        public SeatrackController(ISeatrackModel model, ISeatrackView view)
        {
            _model = model;
            _view = view;

            // Changes made in the view reach subscribers of this controller through OnDataChanged.
            _view.DataChanged += OnDataChanged;
        }

        /// <summary>
        /// Identifier for the MVC instance
        /// </summary>
        public string Identifier
        {
            get
            {
                return "Targets.SeatrackUnits";
            }
        }
        /// <summary>
        /// This property holds the <code>TaltezoProduct</code> value of the
        /// product's configuration to edit.
        /// </summary>
        public TaltezoProduct Product
        {
            private get;
            set;
        }
        /// <summary>
        /// This method prepares the controller and the triple by loading data from the
        /// supplied container.
        /// </summary>
        /// <param name="storageContainer">The container possibly containing data to load to the model</param>
        /// <param name="externals">The externals container list, indexed by identifier name</param>
        /// <param name="panels">This parameter is ignored by this controller.</param>
        /// <returns>A reference to the triple's view container view, or <code>null</code> in the case
        /// that an IO failure condition might exist.</returns>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                // A null container and a failed load end the same way: an error message and a null
                // view.
                if (_model.Load(storageContainer))
                {
                    // Mappings are handed to the view only after a successful load.
                    _view.SeatrackMappings = _model.SeatrackMappings;
                    // Returns null if the view is not a CaldeviaUserControl, even when loading
                    // succeeded.
                    return _view as CaldeviaUserControl;
                }
            }

            ErrorStatusMessage = "SeaTrack: Loading parameters failed.";
            return null;
        }
        /// <summary>
        /// This method saves (if necessary) data to the container supplied.
        /// </summary>
        /// <param name="storageContainer">A <code>container</code> container to store information to.</param>
        /// <param name="externals">Not in use by this controller.</param>
        /// <returns>True if the operation succeeded.</returns>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            if (storageContainer != null)
            {
                // Edits live in the view until here; the model receives them only just before
                // saving.
                _model.SeatrackMappings = _view.SeatrackMappings;
                return _model.Save(storageContainer);
            }

            // A null container fails without setting ErrorStatusMessage.
            return false;
        }
        /// <summary>
        /// This method causes the view the sub-controller takes care of to be
        /// made visible to the user.
        /// </summary>
        public void ShowView()
        {
            _view.ShowView();
        }
        /// <summary>
        /// This method causes the view the sub-controller takes care of to be
        /// removed from the user's visible display area.
        /// </summary>
        public void HideView()
        {
            _view.HideView();
        }

        /// <summary>
        /// Called when we should stop everything, e.g. if form is closing.
        /// </summary>
        public void ShutDown()
        {
            // The view is disposed, so it cannot be shown again afterwards.
            _view.Dispose();
        }

        /// <summary>
        /// This method is triggered when the associated view indicates that
        /// data in the model should be updated. Note that the event is re-raised
        /// from here, meaning that the container view or whoever has subscribed
        /// to this controller also are notified.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataChanged(object sender, EventArgs e)
        {
            // Re-raised with this controller as sender; the null check avoids an exception when
            // nobody has subscribed.
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

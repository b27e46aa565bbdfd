using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{

    public class SensorsGNSSAttitudeProcessingController : BaseController, ISubController
    {

        #region Private Fields

        private ISensorsGNSSAttitudeProcessingView _view;
        private ISensorsGNSSAttitudeProcessingModel _model;
        private TaltezoProduct _product;

        #endregion

        #region Constructors

        /// <summary>
        /// The view must not be null: the View setter ignores null and leaves _view unset, so
        /// subscribing to its DataChanged would then throw.
        /// </summary>
        public SensorsGNSSAttitudeProcessingController(ISensorsGNSSAttitudeProcessingView view, ISensorsGNSSAttitudeProcessingModel model)
        {
            View = view;
            Model = model;
            View.DataChanged += View_DataChanged;
        }

        /// <summary>
        /// Re-raises the view's change notification with this controller as sender, so listeners on
        /// the controller see edits made in the view.
        /// </summary>
        private void View_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #endregion

        #region Public Properties

      public ISensorsGNSSAttitudeProcessingView View
      {
         get {
            return _view;
         }
         set
         {
            // A null assignment is ignored and the current view stays in place.
            if (value != null)
            {
               _view = value;
            }
         }
      }

      public ISensorsGNSSAttitudeProcessingModel Model
      {
         get
         {
            return _model;
         }
         set
         {
            // As with View, null keeps the current model.
            if (value != null)
            {
               _model = value;
            }
         }
      }
        #endregion

        #region Events

        /// <summary>
        /// This event indicates changes in the controller. View is listening for changes when the view is active.
        /// </summary>
        public event EventHandler DataChanged;

        #endregion

        #region Implementation of ISubController

        public string Identifier
        {
            get { return "Sensors.GNSS.AttitudeProcessing"; }
        }

        public TaltezoProduct Product 
        {
            set
            {
                _product = value;
                _view.Product = value;
            }
        }

        /// <summary>
        /// Must be called by MainController when new panel must be loaded, but are not displayed yet.
        /// Method is expected to initialize Model and (if necessary) load data in the universe.
        /// </summary>
        /// <param name="storageContainer">container to be loaded</param>
        /// <returns>The GUI to be displayed (or null if loading fails)</returns>
        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, System.Collections.Generic.IDictionary<string, ConfigurationPanelSpecification> panels)
      {
            // With no container nothing is loaded, but the view is still returned with whatever
            // angles it held before.
            if (storageContainer != null)
            {
                // The view is filled from the model only after InitModel succeeds; a failed load
                // leaves the view untouched and returns null.
                if (!Model.InitModel(storageContainer, null))
                {
                    ErrorStatusMessage = "GNSS attitude: Loading parameters failed.";
                    return null;
                }
                _view.AverageAngle = Model.AverageAngel;
                _view.MaxAngle = Model.MaxAngel;
                _view.UpdateAngles();
            }
            return View as Taltezo.UI.Controls.CaldeviaUserControl;
        }
        
        /// <summary>
        /// Must be called by MainController just before performing a save-request on the container.
        /// </summary>
        /// <param name="storageContainer">The container to be stored</param>        
        /// <returns>True if panel wants a save to be performed.</returns>
        public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, SaveReason reason)
        {
            // Values are taken from the view, not the model. The non-short-circuit &= still writes
            // the average angle if the first write fails, and the result is true only when both
            // writes succeed.
            bool success = storageContainer.SetDouble("MaxPitchRollAngles", _view.MaxAngle);
            success &= storageContainer.SetDouble("MaxAveragePitchRollAngles", _view.AverageAngle);
            return success;
        }

        /// <summary>
        /// Must be called by MainController when panel is displayed.
        /// </summary>
        public void ShowView()
        {
         _view.ShowView();
        }

        /// <summary>
        /// Must be called by MainController when panel no longer is displayed.
        /// </summary>
        public void HideView()
        {
         _view.HideView();
        }

        /// <summary>
        /// Must be called by MainController before application shutdown. Will not be called in
        /// case of abnormal termination.
        /// </summary>
        public void ShutDown()
        {
            // Nothing to perform
        }

      #endregion
   }
}

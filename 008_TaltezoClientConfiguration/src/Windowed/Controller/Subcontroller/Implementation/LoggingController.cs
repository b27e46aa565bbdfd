/*
 * LoggingController connects a logging settings view to its model. PrepareForView loads the model
 * from a storage container and copies its values into the view, and PrepareForSave copies the view
 * back into the model and saves it. View edits are forwarded as DataChanged. Each edit also keeps
 * the logging option control enabled only while logging itself is disabled. The controller is
 * identified as "Logging" and ignores the product it is given.
 */
using System;

using Taltezo.UI.Controls;

using Taltezo.HmiLib.VesselShape.Model;

using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class LoggingController : BaseController, ISubController
    {
        #region Instance numbers
        //---------------------------
        private ILoggingModel _model;

		private ILoggingView _view;
        #endregion

        #region Constructors
        //---------------------------
	    public LoggingController(ILoggingModel model, ILoggingView view)
        {
            Model = model; 
            View = view;
        }
        #endregion

        #region Properties

        #region Model
        //---------------------------
        protected ILoggingModel Model 
        { 
            get { return _model; } 
            // A null model is ignored, and the previous model is kept.
            set { if (value != null ) _model = value; }
        }
        #endregion

        #region View
        //---------------------------
        protected ILoggingView View
        {
            get { return _view; }
            // Assigning a view also subscribes to its DataChanged event. A null assignment is
            // ignored.
            set 
            {
                if (value != null)
                {
                    _view = value;
                    _view.DataChanged += this.OnDataChanged;
                }
            }
        }
        #endregion

        #endregion

        #region public EventHandlers
        //---------------------------
        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
            // The option control is enabled only while logging is off. Turning logging on locks
            // it.
            View.LoggingOptionEnabled = !View.LoggingEnabled;
        }
        #endregion

        #region IDataController Members
        //---------------------------
        public event System.EventHandler DataChanged;

        #endregion

        #region ISubController Members
        //---------------------------
        public string Identifier
        {
            get { return "Logging"; }
        }

        public TaltezoProduct Product
        {
            set { }
        }

        /// <summary>
        /// Returns null when the container is null or the model fails to load, and the view is then
        /// not touched.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, System.Collections.Generic.IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if( storageContainer != null &&  Model.Load(storageContainer))
            { 
                // The handler is unsubscribed while the loaded values are pushed into the view.
                // Otherwise those programmatic changes would reach DataChanged listeners as user
                // edits.
                _view.DataChanged -= this.OnDataChanged;
                View.LoggingEnabled = Model.LoggingEnabled;
                View.LoggingOptionEnabled = !Model.LoggingEnabled;
                View.LogHistoryHours = Model.LogHistoryHours;
                _view.DataChanged += this.OnDataChanged;
                return View as CaldeviaUserControl;
            }
	        return null;
        }

        /// <summary>
        /// The save reason is ignored, and this overload behaves exactly like the two-argument one.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals)
        {
            // Without a container nothing is copied or saved, and false is returned. Otherwise the
            // result is whatever Model.Save returns.
            if (storageContainer != null)
            {
                Model.LoggingEnabled = View.LoggingEnabled;
                Model.LogHistoryHours = View.LogHistoryHours;
                return Model.Save(storageContainer);
            }
	        return false;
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
            // The view is disposed here, so ShowView and HideView cannot be used after shutdown.
            View.Dispose();
        }
        #endregion
    }
}

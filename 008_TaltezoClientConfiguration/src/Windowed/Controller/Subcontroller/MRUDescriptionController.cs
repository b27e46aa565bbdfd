/*
 * Binds the MRU description page. When a storage container is given, the view's Annotation text is
 * loaded from the model. On save, the text is written both to the container under the key
 * "Annotation" and back into the model. View change events are forwarded to the controller's own
 * DataChanged listeners, and shutdown has nothing to release.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller
{
	public class MRUDescriptionController : BaseController, ISubController
	{
		private IMRUDescriptionModel _model;
		private IMRUDescriptionView _view;
		private TaltezoProduct _product;

        public IMRUDescriptionView View
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
            }
        }

        public MRUDescriptionController(IMRUDescriptionView view, IMRUDescriptionModel model)
        {
            this._view = view;
            this._model = model;
            // Subscribed once for the controller's life; the View setter replaces the view without
            // moving this subscription to the new one.
            this._view.DataChanged += new EventHandler(_view_DataChanged);
        }

        void _view_DataChanged(object sender, EventArgs e)
        {
            // Raised with the controller as sender, so listeners see this page rather than the
            // view control.
            if (this.DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #region ISubController Members

        public event EventHandler DataChanged;

        public string Identifier
        {
            get
            {
                return "Sensors.MRU.Description"; 
            }
        }

        /// <summary>
        /// Write-only: stores the product and passes it on to the view.
        /// </summary>
        public TaltezoProduct Product
        {
            set
            {
                this._product = value;
                this._view.Product = value;
            }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // With a null container the view is returned unchanged, without loading the model or
            // calling InitializeView.
            if (storageContainer != null)
            {
                this._model.InitializeData(storageContainer);
                this._view.Annotation = this._model.Annotation;
                this._view.InitializeView(panels);
            }
            return this._view as CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // The container receives the view's text directly under the key "Annotation", and the
            // model is kept in step with it; the save always reports success.
            storageContainer.SetString("Annotation", this._view.Annotation);
            this._model.Annotation = this._view.Annotation;
            return true;
        }

        public void ShowView()
        {
            this._view.ShowView();
        }

        public void HideView()
        {
            this._view.HideView();
        }

        public void ShutDown()
        {
        }

        #endregion
    }
}

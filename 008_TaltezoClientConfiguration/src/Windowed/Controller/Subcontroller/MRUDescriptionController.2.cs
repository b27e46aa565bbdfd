/*
 * MRUDescriptionController edits the annotation text of an MRU sensor. PrepareForView loads the
 * model from a storage container and fills the view, and PrepareForSave writes the view's
 * annotation to both the container and the model. View edits are re-raised as the controller's
 * DataChanged. The product set on the controller is passed to the view as well.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Taltezo.UI.Controls;
using Taltezo.HmiLib.Map.Model;
using Taltezo.HmiLib.Map.View.WM;
using Taltezo.Logging;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller
{
    public class MRUDescriptionController : BaseController, ISubController
    {
        #region Instance variables
        //-------------------------------------------------------------------------                       
        private IMRUDescriptionModel _model;
		private IMRUDescriptionView _view;
        TaltezoProduct _product;
        #endregion

        #region public properties
        public IMRUDescriptionView View
        {
            get { return _view; }
            set { _view = value; }
        }
        #endregion

             #region constructors
        public MRUDescriptionController(IMRUDescriptionView view, IMRUDescriptionModel model)
        {
            _view = view;
            _model = model;

            // Every view edit is re-raised as this controller's DataChanged, with this controller
            // as the sender.
            _view.DataChanged += new EventHandler(_view_DataChanged);
        }

       #endregion

		#region public EventHandlers
		private void _view_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }
		#endregion

       #region IDataEditor Members

       public event EventHandler DataChanged;

       #endregion

        #region ISubController Members

       public string Identifier
       {
           get { return "Sensors.MRU.Description"; }
       }

       public TaltezoProduct Product
       {
           // The product is kept and also pushed to the view immediately.
           set { _product = value; _view.Product = value; }
       }

       /// <summary>
       /// With a null container the model and view are not re-initialised, but the view is still
       /// returned as it stands.
       /// </summary>
       public CaldeviaUserControl PrepareForView(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
       {
            if (storageContainer != null)
            {
                _model.InitializeData(storageContainer);
                _view.Annotation = _model.Annotation;

                _view.InitializeView(panels);
            }

            return _view as CaldeviaUserControl;
        }

       /// <summary>
       /// The annotation is stored under the key "Annotation" and copied into the model. The
       /// container must not be null, and the method returns true regardless.
       /// </summary>
       public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
       {
           storageContainer.SetString("Annotation", _view.Annotation);
           _model.Annotation = _view.Annotation;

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

       /// <summary>
       /// Nothing is released here, so the view stays alive after shutdown.
       /// </summary>
       public void ShutDown() { }

       #endregion
    }
}

/*
 * Controls a GNSS attitude processing panel that edits a maximum and an average roll/pitch angle.
 * PrepareForView initializes the model from the storage container and copies its two angles into
 * the view, which then refreshes them. PrepareForSave skips the model and writes the view's
 * current angles straight into the container. The product is passed to both this controller and
 * its view, and the view's DataChanged events are raised again with this controller as sender.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;


namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    ///  User input controller. Specific contoller for SensorsGNSSAttitudeProcessing.
    /// </summary>
    public class SensorsGNSSAttitudeProcessingController : BaseController, ISubController
    {
	    #region Events
	    /// <summary>
	    /// Data Changed event.
	    /// </summary>
	    public event EventHandler DataChanged;
	    #endregion // Events

	    #region Private Members
	    private ISensorsGNSSAttitudeProcessingView _view;
	    private ISensorsGNSSAttitudeProcessingModel _model;
	    private TaltezoProduct _product;
	    #endregion // Private Members

	    #region Constructors
	    /// <summary>
	    /// The constructor.
        /// </summary>
        /// <param name="view">view.</param>
        /// <param name="model">model.</param>
        public SensorsGNSSAttitudeProcessingController(ISensorsGNSSAttitudeProcessingView view, ISensorsGNSSAttitudeProcessingModel model)
        {
		    // Both setters ignore null. A null view therefore leaves _view null, and the
		    // subscription a few lines below throws a NullReferenceException, so the view must be
		    // non-null.
		    View = view;
            Model = model;

			View.DataChanged += View_DataChanged;
        }
        #endregion // Constructors
        #region Events
        /// <summary>
	    /// DataChanged from view will propagate up.
	    /// </summary>
	    /// <param name="sender">sender.</param>
	    /// <param name="e">e.</param>
	    void View_DataChanged(object sender, EventArgs e)
	    {
		    if (DataChanged != null)
		    {
			    DataChanged(this, e);
            }
        }
	    #endregion // Events

	    #region Properties
        public ISensorsGNSSAttitudeProcessingView View
	    {
		    get
		    {
			    return _view;
		    }

		    set
		    {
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
			    if (value != null)
			    {
				    _model = value;
                }
            }
        }
		#endregion // Properties

		#region ISubController
        public string Identifier
	    {
	        get { return "Sensors.GNSS.AttitudeProcessing"; }
        }

        public TaltezoProduct Product
	    {
		    set
		    {
				_product = value;
				// The view receives the product as well, so a view must already be set before
				// Product is assigned.
				_view.Product = value;
            }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                // The second argument to InitModel is null, so the externals passed to this method
                // are not forwarded.
                if (!Model.InitModel(storageContainer, null))
                {
                    ErrorStatusMessage = "GNSS attitude: Loading parameters failed.";
                    return null;
                }
                else
                {
                    _view.AverageAngle = Model.AverageAngel;
                    _view.MaxAngle = Model.MaxAngel;

                    // The angles are assigned first and UpdateAngles is called afterwards, so the
                    // view refreshes from the values just set.
                    _view.UpdateAngles();
                }
            }

			// With a null container the model is not loaded, and the view is returned with its
			// current angles.
			return View as CaldeviaUserControl;
        }
  
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            bool status = storageContainer.SetDouble("MaxPitchRollAngles", _view.MaxAngle);
            // The non-short-circuit &= means the second write is attempted even when the first one
            // fails. The result is true only if both writes succeed.
            status &= storageContainer.SetDouble("MaxAveragePitchRollAngles", _view.AverageAngle);
            return status;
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
        }
		#endregion // ISubController							
	}
}

/*
 * Controls a GNSS attitude processing panel that holds two roll/pitch angle limits, a maximum and
 * an average. The view asks this controller to validate each entered angle and gets back a
 * verdict, a message and the model's current value. DataChanged from the view is raised again with
 * this controller as sender. PrepareForView loads the model and seeds the view's initial values,
 * while PrepareForSave copies only the edited (dirty) view values into the model before the model
 * saves. The view is disposed on ShutDown.
 */
using System;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;
using Taltezo.UI.Controls;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	/// <summary>
	///  GnssAttitudeProcessingController.
	/// </summary>
	public class GnssAttitudeProcessingController : BaseController, ISubController
	{
		#region Events
		/// <summary>
		/// Data Changed event.
		/// </summary>
		public event EventHandler DataChanged;
		#endregion //Events

		#region Private members
		private TaltezoProduct _product;
		private IGnssAttitudeProcessingModel _model;
		private IGnssAttitudeProcessingView _view;
		#endregion // Private members

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="model">model.</param>
		/// <param name="view">view.</param>
		public GnssAttitudeProcessingController(IGnssAttitudeProcessingModel model, IGnssAttitudeProcessingView view)
		{
			// Model is assigned before View so that it is already present when the view's
			// validation handlers run, since those handlers read from it.
			Model = model;
			View = view;
		}
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Queried by controller subclasses to get/set Model.
		/// </summary>
		protected IGnssAttitudeProcessingModel Model
		{
			get
			{
				return _model;
			}
			// The property can be written once: the first non-null value is kept, and any later
			// assignment, including one from a subclass, is silently ignored.
			set
			{
				// Set Model once from subclass.
				if (_model == null)
				{
					_model = value;
				}
			}
		}

		/// <summary>
		/// Queried by controller subclasses to get/set View.
		/// </summary>
		protected IGnssAttitudeProcessingView View
		{
			get
			{
				return _view;
			}
			set
			{
				// Set View once from subclass.
				if (_view == null)
				{
					// The view's events are wired only on this first assignment, so each handler
					// is attached exactly once per controller.
					_view = value;
					_view.MaxRollPitchAngleValidationRequest += new EventHandler<ValidationEventArgs<double>>(OnViewMaxRollPitchAngleValidationRequest);
					_view.AverageRollPitchAngleValidationRequest += new EventHandler<ValidationEventArgs<double>>(OnViewAverageRollPitchAngleValidationRequest);
					_view.DataChanged += OnViewDataChanged;
				}
			}
		}
		#endregion // Properties

		#region Events
		/// <summary>
		/// Validates user input.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">e.</param>
		void OnViewAverageRollPitchAngleValidationRequest(object sender, ValidationEventArgs<double> e)
		{
			// The interval is inclusive. For example, 0.0 and 45.0 pass, while -0.5 or 45.1 fail
			// with the message below.
			if (e.Value < 0.0 || e.Value > 45.0)
			{
				e.Message = "Average roll/pitch has to be in the interval [0,45] degrees";
				// OriginalValue is filled on both branches, so the view gets the model's last
				// accepted value whether or not the input is accepted.
				e.OriginalValue = Model.AveragePitchRollAngles;
				e.ValidationResult = false;
			}
			else
			{
				e.OriginalValue = Model.AveragePitchRollAngles;
				e.ValidationResult = true;
			}
		}

		/// <summary>
		/// Validates user input.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">e.</param>
		void OnViewMaxRollPitchAngleValidationRequest(object sender, ValidationEventArgs<double> e)
		{
			if (e.Value < 0.0 || e.Value > 45.0)
			{
				e.Message = "Max roll/pitch has to be in the interval [0,45] degrees";
				e.OriginalValue = Model.MaxPitchRollAngles;
				e.ValidationResult = false;
			}
			else
			{
				e.OriginalValue = Model.MaxPitchRollAngles;
				e.ValidationResult = true;
			}
		}

		/// <summary>
		/// Propagate change to subscribers
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">e.</param>
		void OnViewDataChanged(object sender, EventArgs e)
		{
			OnDataChanged(e);
		}

		/// <summary>
		/// Propagates change events to subscribers
		/// </summary>
		/// <param name="e">e.</param>
		protected void OnDataChanged(EventArgs e)
		{
			// The event is raised with this controller as sender, and a change is dropped when
			// nobody is subscribed.
			if (DataChanged != null)
			{
				DataChanged(this, e);
			}
		}
		#endregion // Events

		#region ISubController Members

		public string Identifier
		{
			get { return "Sensors.GNSS.AttitudeProcessing"; }
		}

		public TaltezoProduct Product
		{
			set
			{
				_product = value;
			}
		}

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			// If LoadData fails, the view's initial values stay as they were, but the view is
			// still returned rather than null.
			if (Model.LoadData(storageContainer, externals))
			{
				View.MaxPitchRollAngles.InitialValue = Model.MaxPitchRollAngles;
				View.AveragePitchRollAngles.InitialValue = Model.AveragePitchRollAngles;
			}

			return View as CaldeviaUserControl;
		}


		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
		{
			// Only edited fields are copied, and the dirty flag is reset right after. A second
			// save with no new edits therefore leaves the model values as they are.
			if (View.MaxPitchRollAngles.IsDirty)
			{
				Model.MaxPitchRollAngles = View.MaxPitchRollAngles.Value;
				View.MaxPitchRollAngles.ResetDirtyFlag();
			}

			if (View.AveragePitchRollAngles.IsDirty)
			{
				Model.AveragePitchRollAngles = View.AveragePitchRollAngles.Value;
				View.AveragePitchRollAngles.ResetDirtyFlag();
			}

			// The result reflects only the model's save, because copying values from the view into
			// the model cannot fail.
			return Model.SaveData(storageContainer);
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
			// This disposes the view, so the view cannot be shown again after ShutDown.
			View.Dispose();
		}
		#endregion
	}
}

using System;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using System.Collections.Generic;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	/// <summary>
	/// Controller for the weather sensor panel: wind observation period and helideck pressure
	/// settings.
	/// </summary>
	public class MeteorologyController : BaseController, ISubController
	{
		private TaltezoProduct _product;
		private IMeteorologyModel _model;
		private IMeteorologyView _view;

		public IMeteorologyView View
		{
			get 
			{
				return _view;
			}
			// Assigning here does not subscribe to DataChanged. Only the view passed to the
			// constructor forwards changes.
			set 
			{
				_view = value;
			}
		}

		public MeteorologyController(IMeteorologyView view, IMeteorologyModel model)
		{
			_view = view;
			_model = model;
			_view.DataChanged += _view_DataChanged;
		}

		void _view_DataChanged(object sender, EventArgs e)
		{
			if(DataChanged != null)
			{
				DataChanged(this, e);
			}
		}

		#region ISubController Members

		public event EventHandler DataChanged;

		public string Identifier
		{
			get { return "Sensors.Meteorology"; }
		}

		public TaltezoProduct Product
		{
			protected get
			{
				return _product;
			}
			set 
			{
				_product = value;
				// The product is also pushed to the view on every assignment.
				_view.Product = value;
			}
		}

		/// <summary>
		/// Prepare the View for display
		/// </summary>
		/// <param name="storageContainer">The StorageContainer which has the configuration.</param>
		/// <param name="externals">An Dictionary of the entire list of Containers assosicated with this panel</param>
		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			if (storageContainer != null && _model.Load(storageContainer))
			{
				_view.HideView();
				_view.InitializeView(panels);
				// The list of allowed periods is given before the selected period.
				_view.WindObservationPeriodSet = _model.WindObservationPeriodSet;
				_view.WindObservationPeriod = _model.WindObservationPeriod;
				_view.PressureMSLToHelideck = _model.PressureHelideck;
				_view.PressureHelideckOffset = _model.PressureOffset;
				_view.ShowView();
				return _view as CaldeviaUserControl;
			}
			// A null storage container and a failed load report the same message.
			ErrorStatusMessage = "Meteorology: Error loading model.";
			return null;
		}

		/// <summary>
		/// Prepares the settings for save.
		/// </summary>
		/// <param name="storageContainer">The StorageContainer to store.</param>
		/// <param name="externals">An Dictionary of the entire list of Containers assosicated with this panel</param>
		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
		{
			// All three values are copied regardless of edits. The period set itself is not
			// written back.
			_model.WindObservationPeriod = _view.WindObservationPeriod;
			_model.PressureHelideck = _view.PressureMSLToHelideck;
			_model.PressureOffset = _view.PressureHelideckOffset;

			return _model.Save(storageContainer);
		}

		/// <summary>
		/// Shows the View.
		/// </summary>
		public void ShowView()
		{
			_view.ShowView();
		}
		public void HideView()
		{
			_view.HideView();
		}
		/// <summary>
		/// Shuts the View down.
		/// </summary>
		public void ShutDown()
		{
			_view.Dispose();
		}
		#endregion
	}
}

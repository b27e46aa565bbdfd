/*
 * Moves the SeaTrack unit mappings between model and view. PrepareForView loads the model and
 * hands its mappings to the view. PrepareForSave takes the view's mappings back and saves them.
 * Changes in the view are forwarded as DataChanged with the controller as sender.
 */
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
	public class SeatrackController : BaseController, ISubController
	{
		private ISeatrackModel _model;
		private ISeatrackView _view;
		
		public SeatrackController(ISeatrackModel model, ISeatrackView view)
		{
			_model = model;
			_view = view;
			_view.DataChanged += OnDataChanged;
		}

		#region ISubController Members

		public event EventHandler DataChanged;
		
		public string Identifier
		{
			get {return "Targets.SeatrackUnits";}
		}

		public TaltezoProduct Product { private get; set; }

		/// <summary>
		/// A null container or a failed load sets the error message and returns null. On success
		/// the view only receives the mappings and is returned; it is not initialized, hidden or
		/// shown here.
		/// </summary>
		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			if (storageContainer != null && _model.Load(storageContainer))
			{
				_view.SeatrackMappings = _model.SeatrackMappings;
				return _view as CaldeviaUserControl;

			}
			else
			{
				ErrorStatusMessage = "SeaTrack: Loading parameters failed.";
			}

			return null;
		}

		/// <summary>
		/// A null container returns false without touching the model. Otherwise the model's
		/// mappings are replaced by the view's and the result of Save is returned.
		/// </summary>
		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
		{
			if (storageContainer != null)
			{
				_model.SeatrackMappings = _view.SeatrackMappings;
				return _model.Save(storageContainer);
			}
            return false;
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

		#endregion
		/// <summary>
		/// Raises the event again with the controller as sender, and only when there are listeners.
		/// </summary>
		private void OnDataChanged(object sender, EventArgs e)
		{
            if(DataChanged != null)
            {
                DataChanged(this, e);
            }
        }
	}
}

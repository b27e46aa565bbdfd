/*
 * Connects one helideck light model to its view. PrepareForView loads the model from a storage
 * container and pushes the state choices and the current operation state into the view.
 * PrepareForSave copies the view's state back into the model and saves it. Edits the view reports
 * are raised again as this controller's DataChanged event.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class HelideckLightController : BaseController, ISubController
	{
		#region Variables

		private IHelideckLightModel _model;
		private IHelideckLightView _view;

		#endregion Variables

		#region Constructor

		public HelideckLightController(IHelideckLightModel model, IHelideckLightView view)
		{
			Model = model;
			View = view;
		}

		#endregion Constructor

		#region Private Property Accessors

		private IHelideckLightModel Model
		{
			get
			{
				return _model;
			}
			set
			{
				// A null model is ignored and the field keeps its previous value, so a null
				// constructor argument leaves it null.
				if (value != null) {
					_model = value;
				}
			}
		}

		private IHelideckLightView View
		{
			get
			{
				return _view;
			}
			set
			{
				// Every non-null view that is assigned gets OnViewDataChanged attached, so edits
				// in that view reach DataChanged subscribers.
				if (value != null) {
					_view = value;
					_view.DataChanged += OnViewDataChanged;
				}
			}
		}

		#endregion Private Property Accessors

		#region Events

		public event EventHandler DataChanged;

		#endregion Events

		#region ISubController Implementation

		public string Identifier
		{
			get { return "Sensors.HelideckLights"; }
		}

		public TaltezoProduct Product
		{
			// This controller does not use the product, so any value assigned here is discarded.
			set { /* Do nothing */ }
		}

		public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			// Load is not called for a null container. That case and a failed load both fall
			// through to the error message and a null result.
			if ((storageContainer != null) && this.Model.Load(storageContainer)) {
				this.HideView();
				// The choice list is set before the current state, and the view stays hidden while
				// both are updated.
				this.View.OperationStateDataSource = CreateOperationStateDataSource();
				this.View.OperationState = this.Model.OperationState;
				this.View.InitializeView(panels);
				this.ShowView();
				// The cast gives null if the view is not a CaldeviaUserControl.
				return this.View as CaldeviaUserControl;
			}
			ErrorStatusMessage = "Helideck light: Loading parameters failed.";
			return null;
		}

		public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
		{
			// Only the operation state is taken from the view, and externals are not used.
			this.Model.OperationState = this.View.OperationState;
			return this.Model.Save(storageContainer);
		}

		public void ShowView()
		{
			this.View.ShowView();
		}

		public void HideView()
		{
			this.View.HideView();
		}

		public void ShutDown()
		{
			this.View.Dispose();
		}

		#endregion ISubController Implementation

		private void OnViewDataChanged(object sender, EventArgs e)
		{
			if (this.DataChanged != null) {
				this.DataChanged(this, e);
			}
		}

		private static IDictionary<HelideckLightOperationState, string> CreateOperationStateDataSource()
		{
			return new Dictionary<HelideckLightOperationState, string>
			{
				{ HelideckLightOperationState.Off, "Off" },
				{ HelideckLightOperationState.Red, "Red" },
				{ HelideckLightOperationState.Auto, "Auto" }
			};
		}
	}
}

/*
 * Mediates between a heave filter view and its model. On PrepareForView the model loads with the
 * current Product, and its values become the initial values of the view's dirty-tracked fields, or
 * fixed defaults when the model reports a heave warning. While the user edits, the controller
 * checks the damping and period ranges and keeps the automatic-heave indicator in step with the
 * selected filter. On PrepareForSave only the fields the view marks dirty are copied into the
 * model, which then saves with the same Product.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class HeaveConfigController : BaseController, ISubController
	{
		private TaltezoProduct _product;
		private IHeaveConfigModel _model;
		private IHeaveConfigView _view;


		public IHeaveConfigView View
		{
			get { return _view; }
			set { _view = value; }
		}

		public HeaveConfigController(IHeaveConfigView view, IHeaveConfigModel model)
		{
			_view = view;
			_model = model;

			_view.DataChanged += new EventHandler(_view_DataChanged);
			_view.HeaveOptionChanged += new EventHandler(_view_HeaveOptionChanged);
			_view.FilterValidationRequest += new EventHandler<FilterValidationEventArgs>(_view_FilterValidationRequest);
		}

		/// <summary>
		/// Starts valid, and each requested check can only clear the flag. Damping must be within
		/// 0.3 to 1.3 and period within 1 to 25, both inclusive, and NaN fails either check. When
		/// both checks fail, the period message overwrites the damping one: damping 2.0 with period
		/// 30 leaves only the period text.
		/// </summary>
		private void _view_FilterValidationRequest(object sender, FilterValidationEventArgs e)
		{
			e.Valid = true;

			if (e.ValidateDamping)
			{
				if (!double.IsNaN(e.Damping))
				{
					if (e.Damping >= 0.3 && e.Damping <= 1.3)
						e.Valid = e.Valid;
					else
					{
						e.Valid = false;
						e.Message = "Damping has to be in the interval [0.3,1.3]";
					}
				}
				else
				{
					e.Valid = false;
					e.Message = "Damping has to be in the interval [0.3,1.3]";
				}
			}
			if (e.ValidatePeriod)
			{
				if (!double.IsNaN(e.Period))
				{
					if (e.Period >= 1 && e.Period <= 25)
						e.Valid = e.Valid;
					else
					{
						e.Valid = false;
						e.Message = "Period has to be in the interval [1,25] s";
					}
				}
				else
				{
					e.Valid = false;
					e.Message = "Period has to be in the interval [1,25] s";
				}
			}
		}

		private void _view_HeaveOptionChanged(object sender, EventArgs e)
		{
			// Evaluated again from the view's current filter value each time the option changes.
			_view.AutomaticHeaveSelected = _model.IsHeaveFilterAutomatic(_view.HeaveFilter.Value);
		}

		private void _view_DataChanged(object sender, EventArgs e)
		{
			if (DataChanged != null)
				DataChanged(this, e);
		}

		#region ISubController Members

		public event EventHandler DataChanged;

		public string Identifier
		{
			get { return "Sensors.MRU.HeaveConfig"; }
		}

		public TaltezoProduct Product
		{
			// Setting the product also forwards it to the view. Model load and save receive
			// whatever value was set here last.
			protected get { return _product; }
			set { _product = value;
			_view.Product = value;
			}
		}

        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, System.Collections.Generic.IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			if (storageContainer != null)
			{
				if (_model.Load(storageContainer, Product))
				{
					_view.HideView();

					_view.FilterDataSource = _model.FilterDataSource;

					// With a heave warning the model's values are not shown. Damping and period
					// start as NaN, filter mode as false and filter as 1, and the automatic flag
					// keeps its previous state.
					if (!_model.IsHeaveWarning)
					{
						_view.HeaveDamping.InitialValue = _model.HeaveDamping;
						_view.HeavePeriod.InitialValue = _model.HeavePeriod;
						_view.FilterMode.InitialValue = _model.FilterMode;
						_view.HeaveFilter.InitialValue = _model.HeaveFilter;
						_view.AutomaticHeaveSelected = _model.IsHeaveFilterAutomatic(_model.HeaveFilter);
					}
					else
					{
						_view.HeaveDamping.InitialValue = double.NaN;
						_view.HeavePeriod.InitialValue = double.NaN;
						_view.FilterMode.InitialValue = false;
						_view.HeaveFilter.InitialValue = 1;
					}
					_view.ShowWarning = _model.IsHeaveWarning;

					// Panels are passed on after the initial values are set and before the view is
					// shown again.
					_view.InitializeView(panels);

					_view.ShowView();
				}
				else
				{
                    ErrorStatusMessage = "Heave filter: Loading parameters failed.";
					return null;
				}
			}

			return _view as Taltezo.UI.Controls.CaldeviaUserControl;
		}

		public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
		{
			// Choosing an automatic filter first overrides the view's period and damping with 5.0
			// and 0.7. This runs before the period and damping checks below, so those checks read
			// the overridden view values.
			if (_view.HeaveFilter.IsDirty)
			{
				if (_model.IsHeaveFilterAutomatic(_view.HeaveFilter.Value))
					_view.OverridePeriodAndDamping(5.0, 0.7);

				_model.HeaveFilter = _view.HeaveFilter.Value;
				// Each dirty flag is reset after its value is copied, so a later save copies only
				// fields edited since then.
				_view.HeaveFilter.ResetDirtyFlag();
			}

			if (_view.HeavePeriod.IsDirty)
			{
				_model.HeavePeriod = _view.HeavePeriod.Value;
				_view.HeavePeriod.ResetDirtyFlag();
			}

			if (_view.HeaveDamping.IsDirty)
			{
				_model.HeaveDamping = _view.HeaveDamping.Value;
				_view.HeaveDamping.ResetDirtyFlag();
			}

			if (_view.FilterMode.IsDirty)
			{
				_model.FilterMode = _view.FilterMode.Value;
				_view.FilterMode.ResetDirtyFlag();
			}

			// The model's save result is returned whether or not any field was copied.
			return _model.Save(storageContainer, Product);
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
	}
}

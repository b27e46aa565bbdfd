/*
 * Controls the IALA correction settings panel. It loads the model and shows a not-available view
 * when the product is unsupported. Otherwise it fills the main view with search mode, frequency
 * and bit rate, and writes them back before saving. The frequency and bit-rate inputs are visible
 * only in Manual search mode. Visibility is re-evaluated on every view change, and only visible
 * inputs are saved. Frequency entries are checked against 283.5 to 325.0, and the outcome is kept
 * in a flag that CheckForErrors reports.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using System.Collections.Generic;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class IalaController : BaseController, ISubController
	{
		private IIalaModel _model;
		private IIalaView _view;
		private NotAvailableView _notAvailableView;
		/// <summary>
		/// Written by OnFrequencyValidating and read by CheckForErrors; it holds the result of the
		/// most recent validation.
		/// </summary>
		private bool _frequencyOutOfRange = false;

		public IalaController(IIalaModel model, IIalaView view)
		{
			_model = model;
			_view = view;
			_notAvailableView = new NotAvailableView();
			_view.DataChanged += OnDataChanged;
			_view.FrequencyValidating += OnFrequencyValidating;
		}

		#region ISubController Members

		public event EventHandler DataChanged;
		
		public string Identifier
		{
			get {return "Sensors.DGNSS.IALA";}
		}

		public TaltezoProduct Product { private get; set; }

		/// <summary>
		/// Returns the not-available view for an unsupported product, the filled main view after a
		/// successful load, or null with an error message when loading fails.
		/// </summary>
		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			if (_model.Load(storageContainer))
			{
				if(!_model.SupportsIala(Product))
				{
					ErrorStatusMessage = String.Empty;
					_notAvailableView.Message = "IALA corrections are not supported for " + TaltezoProductUtils.ToString(Product);
					return _notAvailableView;
				}
				// Each list of choices is assigned before its selected value.
				_view.SearchModeDataSet = IalaModel.CreateSearchModeDataSet();
				_view.SearchMode = _model.SearchMode;
				_view.Frequency = _model.Frequency;
				_view.BitRateDataSet = IalaModel.CreateBitRateDataSet();
				_view.BitRate = _model.BitRate;

				// Sets frequency and bit-rate visibility to match the loaded mode.
				ToggleSearchMode(_model.SearchMode);
				return _view as CaldeviaUserControl;
			}
			else
			{
				ErrorStatusMessage = "IALA: Error loading configuration";
			}

			return null;
		}

		/// <summary>
		/// Reports success without saving for an unsupported product. When frequency or bit rate is
		/// hidden, the model keeps its loaded value for it.
		/// </summary>
		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
		{
			if(!_model.SupportsIala(Product))
			{
				return true;
			}
			_model.SearchMode = _view.SearchMode;
			
			if(_view.FrequencyVisible)
			{
				_model.Frequency = _view.Frequency;
			}
			
			if(_view.BitRateVisible)
			{
				_model.BitRate = _view.BitRate;
			}

			return _model.Save(storageContainer);
		}

		public void ShowView()
		{
			if(!_model.SupportsIala(Product))
			{
				_notAvailableView.Show();
				return;
			}
			if(_view != null)
			{
				_view.ShowView();
			}
		}

		public void HideView()
		{
			if(!_model.SupportsIala(Product))
			{
				_notAvailableView.Hide();
				return;
			}
			if(_view != null)
			{
				_view.HideView();
			}
		}

		public void ShutDown()
		{
			_notAvailableView.Dispose();
			if(_view != null)
			{
				_view.Dispose();
			}
		}

		#endregion
		
		/// <summary>
		/// An error from the base check wins and keeps the base message. Otherwise the frequency
		/// flag decides. For example, base false and flag true gives "Frequency is out of range"
		/// and true.
		/// </summary>
		public override bool CheckForErrors(out string message)
		{
			if(!base.CheckForErrors(out message))
			{
				if(_frequencyOutOfRange)
				{
					message = "Frequency is out of range";
					return true;
				}
				message = string.Empty;
				return false;
			}
			return true;
		}

		private void ToggleSearchMode(IalaSearchMode currentSetting)
		{
			// Only Manual shows the two inputs; every other mode hides both.
			switch (currentSetting) 
			{
				case IalaSearchMode.Manual:
					_view.FrequencyVisible = true;
					_view.BitRateVisible = true;
					break;

				default:
					_view.FrequencyVisible = false;
					_view.BitRateVisible = false;
					break;
			}
		}

		private void OnFrequencyValidating(object sender, FrequencyValidationEventArgs e)
		{
			// Both bounds are inclusive and NaN is rejected. For example, 300.0 is valid and
			// becomes the last valid frequency. 280.0 is invalid and falls back to the model's
			// frequency.
			if(!Double.IsNaN(e.Frequency) && e.Frequency >= 283.5 && e.Frequency <= 325.0)
			{
				e.Valid = true;
				e.LastValidFrequency = e.Frequency;
				_frequencyOutOfRange = false;
			}
			else
			{
				e.Valid = false;
				e.ValidationMessage = "Frequency setting should be in the range [283.5, 325.0]";
				// Falls back to the value held by the model, not to the last frequency that passed
				// in the view.
				e.LastValidFrequency = _model.Frequency;
				_frequencyOutOfRange = true;
			}
		}

		private void OnDataChanged(object sender, EventArgs e)
		{
			// Visibility is updated before listeners are notified, so they see the new layout.
			ToggleSearchMode(_view.SearchMode);
            if(DataChanged != null)
            {
                DataChanged(this, e);
            }
		}
	}
}

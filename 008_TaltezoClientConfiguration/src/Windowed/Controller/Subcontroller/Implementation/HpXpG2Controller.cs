/*
 * Controls the XP/G2 correction settings panel. PrepareForView loads the model. If the model
 * reports that the current Product is unsupported, it returns a separate not-available view with a
 * message. Otherwise it initializes the main view with the loaded values, the visibility flags
 * and, when a CommInput container is supplied, the DGNSS link list. PrepareForSave copies only the
 * fields marked dirty before saving. ShowView, HideView and PrepareForSave each repeat the support
 * check against Product, so the Product value at each call decides which view they act on.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using System.Collections.Generic;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class HpXpG2Controller : BaseController, ISubController
	{
		private TaltezoProduct _product;
		private IHpXpG2Model _model;
		private IHpXpG2View _view;
		/// <summary>
		/// Created once in the constructor and disposed in ShutDown. It stands in for the main view
		/// whenever the product does not support the feature.
		/// </summary>
		private NotAvailableView _notAvailableView;

		public HpXpG2Controller(IHpXpG2View view, IHpXpG2Model model)
		{
			_view = view;
			_model = model;
			_notAvailableView = new NotAvailableView();
			_view.AdvancedModeClick += _view_AdvancedModeClick;
			_view.DataChanged += _view_DataChanged;
		}

		/// <summary>
		/// On Yes, the mode is forced to Off and a change is signalled; on No, nothing changes.
		/// </summary>
		private void _view_AdvancedModeClick(object sender, EventArgs e)
		{
			if(CaldeviaMessageBox.Show("This format has been selected by Advanced configuration. You will not be able to select it in Standard configuration. Are you sure you want to proceed?", "Changing advanced setting", MessageButtons.YesNo, MessageIcons.Warning) == DialogResult.Yes)
			{
				_view.Mode.Value = HpXpG2Mode.Off;
				DataChanged(this, e);
			}
		}

		private void _view_DataChanged(object sender, EventArgs e)
		{
			if (DataChanged != null)
			{
				DataChanged(this, e);
			}
		}

		#region ISubController Members

		public event EventHandler DataChanged;

		public string Identifier
		{
			get { return "Sensors.DGNSS.HPXPG2"; }
		}

		/// <summary>
		/// Setting the product also pushes it to the view. The getter is protected, and every
		/// support check reads it.
		/// </summary>
		public TaltezoProduct Product
		{
			protected get
			{
				return _product;
			}
			set 
			{
				_product = value;
				_view.Product = value;
			}
		}

		/// <summary>
		/// When storageContainer is null, loading is skipped and the main view is returned without
		/// being initialized.
		/// </summary>
		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			if (storageContainer != null)
			{
				if(_model.Load(storageContainer))
				{
					if(!_model.SupportsHpXpG2(Product))
					{
						_view.FeatureEnabled = false;
						_view.UseGlonassVisible = false;
						// An unsupported product is not treated as an error, so any earlier error
						// text is cleared.
						ErrorStatusMessage = String.Empty;
						_notAvailableView.Message = "XP/G2 corrections are not supported for " + TaltezoProductUtils.ToString(Product);
						return _notAvailableView;
					}
					_view.HideView();
					_view.FeatureEnabled = true;
					_view.InitializeView(panels);
					_view.ShowView();
					// Loaded values are set as InitialValue. PrepareForSave later copies only the
					// fields whose IsDirty is set.
					_view.Mode.InitialValue = _model.Mode;
					_view.UseG2Extended.InitialValue = _model.G2ExtendedEnabledForReceiver1;
					_view.UseGlonass.InitialValue = _model.UseGlonass;
					_view.UseGlonassVisible = _model.SupportsGlonass(Product);
					_view.G2ModeVisible = _model.MayChangeG2Mode(Product);

					// externals must not be null here, since ContainsKey is called on it directly.
					if (externals.ContainsKey("CommInput"))
					{
						var dgnssLinkDataSource = _model.LoadDgnssLinks(externals["CommInput"]);
						_view.DgnssLinksDataSource = dgnssLinkDataSource;
						// The primary-link selector is shown only when at least one link was
						// loaded; with zero links it stays hidden.
						_view.PrimaryLinkVisible = dgnssLinkDataSource.Count > 0;
						_view.PrimaryLink.InitialValue = _model.PrimaryLink;
					}
					else
					{
						_view.PrimaryLinkVisible = false;
					}


				}
				else
				{
					ErrorStatusMessage = "XP/G2: Loading parameters failed.";
					return null;
				}

			}

			return _view as CaldeviaUserControl;
		}

		/// <summary>
		/// For an unsupported product this reports success without saving. Each dirty value is
		/// copied and its flag reset, so a later save copies it again only after a new edit.
		/// </summary>
		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
		{
			if(!_model.SupportsHpXpG2(Product))
			{
				return true;
			}
			if(_view.Mode.IsDirty)
			{
			    _model.Mode = _view.Mode.Value;
                _view.Mode.ResetDirtyFlag();
			}
			if (_view.UseG2Extended.IsDirty)
			{
				_model.G2ExtendedEnabledForReceiver1 = _view.UseG2Extended.Value;
                _view.UseG2Extended.ResetDirtyFlag();
			}
			if (_view.UseGlonass.IsDirty)
			{
				_model.UseGlonass = _view.UseGlonass.Value;
				_view.UseGlonass.ResetDirtyFlag();
			}
			if (_view.PrimaryLink.IsDirty)
			{
			    _model.PrimaryLink = _view.PrimaryLink.Value;

			    _view.PrimaryLink.ResetDirtyFlag();
			}
			return _model.Save(storageContainer);
		}

		public void ShowView()
		{
			if(!_model.SupportsHpXpG2(Product))
			{
				_notAvailableView.Show();
				return;
			}
		    // A negative PrimaryLink means no link is primary. The warning appears only when the
		    // selector is visible (links exist), and the view is shown anyway.
		    if (_model.PrimaryLink < 0 && _view.PrimaryLinkVisible)
		    {
                CaldeviaMessageBox.Show("There exist XP/G2 links, but none of them are set to primary. Please select a primary link", "Inconsitency warning", MessageButtons.OK, MessageIcons.Warning);		        
		    }
			_view.ShowView();
		}

		public void HideView()
		{
			if(!_model.SupportsHpXpG2(Product))
			{
				_notAvailableView.Hide();
				return;
			}
			_view.HideView();
		}

		public void ShutDown()
		{
			_view.Dispose();
			_notAvailableView.Dispose();
		}

		#endregion
	}
}

/*
 * Drives the settings page for HP/XP/G2 DGNSS corrections. It loads settings from a storage
 * container into the model, gives the view its starting values, and on save copies back only the
 * values the user changed. When the model says the current product lacks support, a not-available
 * page replaces the editor and saving does nothing. Product must be set before PrepareForView,
 * because every support check reads it. View edits are forwarded as DataChanged with the
 * controller as sender.
 */
using System;

using Taltezo.Services.Utils;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.Services.DGNSS;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.UI.Forms;
using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class HpXpG2Controller : BaseController, Subcontroller.Interface.ISubController
    {
        private TaltezoProduct _product;
        private IHpXpG2Model _model;
        private IHpXpG2View _view;

        /// <summary>
        /// Created once in the constructor and reused; it is shown in place of the real view for
        /// unsupported products.
        /// </summary>
        private NotAvailableView _notAvailableView;

        public event EventHandler DataChanged;

        public HpXpG2Controller(IHpXpG2View view, IHpXpG2Model model)
        {
            _view = view;
            _model = model;
            _notAvailableView = new NotAvailableView();

            _view.AdvancedModeClick += _view_AdvancedModeClick;

            _view.DataChanged += _view_DataChanged;
        }

        /// <summary>
        /// Asks the user to confirm the advanced format. On Yes the mode is forced to Off and
        /// DataChanged is raised. On No nothing changes.
        /// </summary>
        private void _view_AdvancedModeClick(object sender, EventArgs e)
        {
            if (CaldeviaMessageBox.Show("This format has been selected by Advanced configuration. You will not be able to select it in Standard configuration. Are you sure you want to proceed?", "Changing advanced setting", MessageButtons.YESNO, MessageIcons.WARNING) == DialogResult.Yes)
            {
                _view.Mode.Value = HpXpG2Mode.Off;

                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Re-raises view changes with this controller as sender, so listeners see the
        /// subcontroller rather than the view.
        /// </summary>
        private void _view_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #region ISubController Members

        public string Identifier
        {
            get { return "Sensors.DGNSS.HPXPG2"; }
        }

        /// <summary>
        /// The getter is protected, so outside code can only set the product. The setter also
        /// passes it to the view.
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
        /// If storageContainer is null, loading is skipped and the view is returned as it is. If
        /// loading fails, the error message is set and null is returned. If the product is
        /// unsupported, the not-available page is returned with an empty error message.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                if (_model.Load(storageContainer))
                {
                    if (!_model.SupportsHpXpG2(Product))
                    {
                        _view.FeatureEnabled = false;
                        _view.UseGlonassVisible = false;
                        ErrorStatusMessage = string.Empty;

                        _notAvailableView.Message = "HP/XP/G2 corrections are not supported for " + TaltezoProductUtils.ToString(Product);
                        
                        return _notAvailableView;
                    }

                    // The view is hidden while it is rebuilt from the panel specifications, then
                    // shown again before its values are filled in.
                    _view.HideView();
                    _view.FeatureEnabled = true;
                    _view.InitializeView(panels);
                    _view.ShowView();

                    // Starting values go in through InitialValue. PrepareForSave later reads Value
                    // and IsDirty from the same fields.
                    _view.Mode.InitialValue = _model.Mode;
                    _view.UseG2Extended.InitialValue = _model.G2ExtendedEnabledForReceiver1;
                    _view.UseGlonass.InitialValue = _model.UseGlonass;
                    
                    _view.UseGlonassVisible = _model.SupportsGlonass(Product);
                    _view.G2ModeVisible = _model.MayChangeG2Mode(Product);

                    //these only apply if DGNSS data is coming in
                    if (externals.ContainsKey("CommInput"))
                    {
                        // Links are read from the CommInput container. The primary link choice
                        // appears only when there is at least one link: zero links hides it.
                        int[] links = _model.LoadDgnssLinks(externals["CommInput"]);
                        _view.DgnssLinks = links;
                        _view.PrimaryLinkVisible = links.Length > 0;
                        _view.PrimaryLink.InitialValue = _model.PrimaryLink;
                    }
                    else
                    {
                        _view.PrimaryLinkVisible = false;
                    }
                }
                else
                {
                    ErrorStatusMessage = "HP/XP/G2: Loading parameters failed.";
                    return null;
                }
            }

            return _view as CaldeviaUserControl;
        }


        /// <summary>
        /// For an unsupported product there is nothing to save, so success is reported. Otherwise
        /// each field is copied to the model only if dirty, and its flag is then cleared so a later
        /// save skips it. The result is whatever the model's Save returns.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            if(!_model.SupportsHpXpG2(Product))
            {
                return true;
            }

            if (_view.Mode.IsDirty)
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
            if (!_model.SupportsHpXpG2(Product))
            {
                _notAvailableView.Show();
                return;
            }

            // A negative primary link while the choice is visible means links exist but none is
            // primary. The user is warned, and the view still opens.
            if (_model.PrimaryLink < 0 && _view.PrimaryLinkVisible)
            {
                CaldeviaMessageBox.Show("There exist HP/XP/G2 links, but none of them are set to primary. Please select a primary link", "Inconsitency warning", MessageButtons.OK, MessageIcons.WARNING);
            }

            _view.ShowView();
        }

        public void HideView()
        {
            if (!_model.SupportsHpXpG2(Product))
            {
                _notAvailableView.Hide();
                return;
            }

            _view.HideView();
        }

        /// <summary>
        /// Disposes both the editor view and the not-available page.
        /// </summary>
        public void ShutDown()
        {
            _view.Dispose();
            _notAvailableView.Dispose();
        }

        #endregion
    }
}

/*
 * Moves magnetic variation settings between a model loaded from storage and its view.
 * PrepareForView fills the view's three choice lists and current selections from the model.
 * PrepareForSave copies the view's values back and then saves. Change notifications from the view
 * are forwarded as this controller's DataChanged, and ShutDown disposes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Taltezo.UI.Controls;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class MagneticVariationController : BaseController, ISubController
    {
        readonly IMagneticVariationModel _model;
        readonly IMagneticVariationView _view;

        public MagneticVariationController(IMagneticVariationModel model, IMagneticVariationView view)
        {
            _model = model;
            _view = view;

            // Subscribed for the controller's lifetime so that any edit in the view is re-raised
            // as DataChanged.
            _view.DataChanged += OnViewDataChanged;
        }

        public event EventHandler DataChanged;
      
        public string Identifier
        {
            get { return "Processing.NavData.General"; }
        }

        public UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (_model.Load(storageContainer, externals))
            {
                _view.MagneticVarInterfaceList = _model.MagneticVarInterfaceList;
                _view.MagneticVarSourceList = _model.MagneticVarSourceList;
                _view.MagneticHeadingList = _model.MagneticVarHeadingList;

                _view.MagneticVar = _model.MagneticVar.Value;

                // Each stored key is matched to its list entry. First throws if a list has no
                // entry with that key, so the model's lists must contain the stored values.
                var mvif = _model.MagneticVarInterfaceList.First(x => x.Key == _model.MagneticVarInterface.Value);
                var mvs = _model.MagneticVarSourceList.First(x => x.Key == _model.MagneticVarSource.Value);
                var mvh = _model.MagneticVarHeadingList.First(x => x.Key == _model.MagneticVarHeading.Value);

                _view.MagneticVarInterface = mvif;
                _view.MagneticVarSource = mvs;
                _view.MagneticVarHeading = mvh;

                // return the view
                return _view as CaldeviaUserControl;
            }

            // On a failed load this message is left for the caller and no view is returned.
            ErrorStatusMessage = "Not able to load Magnetic variation view";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // With no container, nothing is copied into the model and the save reports failure.
            if (storageContainer == null)
                return false;

            _model.MagneticVar.Value = _view.MagneticVar;
            // Only the keys of the selected entries are stored in the model.
            _model.MagneticVarInterface.Value = _view.MagneticVarInterface.Key;
            _model.MagneticVarSource.Value = _view.MagneticVarSource.Key;
            _model.MagneticVarHeading.Value = _view.MagneticVarHeading.Key;

            var result = _model.Save(storageContainer);
            if (!result.IsSuccess)
            {
                // All failure messages are shown in the view, one per line, and the save reports
                // false. A successful save clears earlier errors instead.
                _view.SetErrors(String.Join(Environment.NewLine, result.Messages.Select(x => x.Message).ToArray()));
                return false;
            }
            else 
            {
                _view.ClearErrors();
                return true;
            }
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
            if (_view != null)
                _view.Dispose();
        }

        void OnViewDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        public Services.Utils.TaltezoProduct Product
        {
            // The product is ignored by this controller.
            set {}
        }
    }
}

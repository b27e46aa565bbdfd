/*
 * Links the statistics logging panel to its model. PrepareForView loads the parameters and the
 * motion input interfaces, fills the view's limits and builds the list of interfaces that can be
 * chosen for logging. PrepareForSave copies changed values back, rewrites which interface is
 * logged and saves both parts. Product is accepted and ignored, and view edits are forwarded as
 * DataChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller
{
    public class StatisticsController : BaseController, ISubController
    {
        #region Private Fields

        private IStatisticsModel _model;
        IStatisticsView _view;

        #endregion Private Fields

        #region Public Constructors

        public StatisticsController(IStatisticsView view, IStatisticsModel model)
        {
            _view = view;
            _model = model;

            _view.DataChanged += OnViewDataChanged;        
        }

        #endregion Public Constructors

        #region Public Events

        public event EventHandler DataChanged;
        
        #endregion Public Events

        #region Public Properties

        public string Identifier { get { return "Logging.Statistics"; } }

        public Taltezo.Services.Utils.TaltezoProduct Product
        {
            // The setter discards the value; nothing in this controller depends on the product.
            set { }
        }

        #endregion Public Properties

        #region Public Methods

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, Model.DataEntity.ConfigurationPanelSpecification> panels)
        {

            // Both the parameter load and the InputInterfaces load must succeed; either failure
            // sets the same error message and returns null.
            if (!_model.Load(storageContainer))
            {
                ErrorStatusMessage = "Statistics: Loading parameters failed.";
                return null;
            }

            if (externals.ContainsKey("InputInterfaces") && _model.LoadMotionInterfaces(externals["InputInterfaces"]))
            {
                _view.StatisticsEnabled.InitialValue = _model.Enabled;
                _view.MaxFileLength.InitialValue = _model.MaxFileLength;
                _view.MaxHistoryLength.InitialValue = _model.MaxHistoryLength;
                _view.MaxPeriodLength.InitialValue = _model.MaxPeriodLength;

                // Only enabled interfaces are offered, keyed by context name with the interface
                // name as display text; ToDictionary throws ArgumentException if two enabled
                // interfaces share a context name.
                Dictionary<string, string> contextsToDisplay = _model
                    .MotionInterfaces
                    .Where(mi => mi.Enabled)
                    .ToDictionary(o => o.ContextName, o => o.InterfaceName);

                // None is added as an extra choice for logging no interface; Add throws if an
                // enabled interface already uses the context name None.
                contextsToDisplay.Add("None", "None");
                _view.MotionInterfaces = contextsToDisplay;

                // The first interface marked for logging is selected, searching all interfaces
                // including disabled ones; with none marked the selection is None.
                var logged = _model.MotionInterfaces.FirstOrDefault(o => o.LogInterface);

                _view.LoggedInterface.InitialValue = logged != null ? logged.ContextName : "None";

                return _view as CaldeviaUserControl;
            }
            else
            {
                ErrorStatusMessage = "Statistics: Loading parameters failed.";
                return null;
            }
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, Controller.Subcontroller.Implementation.SaveReason reason)
        {
            // Without a container nothing is copied or saved, and false is returned.
            if (storageContainer == null)
            {
                return false;
            }

            // Each scalar field is copied only when it was edited, and its dirty flag is reset at
            // once.
            if (_view.StatisticsEnabled.IsDirty)
            {
                _model.Enabled = _view.StatisticsEnabled.Value;
                _view.StatisticsEnabled.ResetDirtyFlag();
            }

            if (_view.MaxFileLength.IsDirty)
            {
                _model.MaxFileLength = _view.MaxFileLength.Value;
                _view.MaxFileLength.ResetDirtyFlag();
            }

            if (_view.MaxHistoryLength.IsDirty)
            {
                _model.MaxHistoryLength = _view.MaxHistoryLength.Value;
                _view.MaxHistoryLength.ResetDirtyFlag();
            }

            if (_view.MaxPeriodLength.IsDirty)
            {
                _model.MaxPeriodLength = _view.MaxPeriodLength.Value;
                _view.MaxPeriodLength.ResetDirtyFlag();
            }

            if (_view.LoggedInterface.IsDirty)
            {
                // Interfaces whose context name matches the selection, ignoring case, get
                // LogInterface true and all others false, so choosing None normally leaves every
                // flag false.
                foreach (var mi in _model.MotionInterfaces)
                {
                    if (string.Equals(mi.ContextName, _view.LoggedInterface.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        mi.LogInterface = true;
                    }
                    else
                    {
                        mi.LogInterface = false;
                    }
                }

                // The flags are saved to the InputInterfaces external. If that external is missing
                // or the save fails, false is returned before the dirty flag is reset and before
                // the statistics parameters are saved, so the logged interface stays dirty for the
                // next save.
                if (!externals.ContainsKey("InputInterfaces") || !_model.SaveMotionInterfaces(externals["InputInterfaces"]))
                {
                    return false;
                }

                _view.LoggedInterface.ResetDirtyFlag();
            }
            
            // The statistics parameters are saved last, including any scalar changes copied above.
            return _model.Save(storageContainer);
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
        
        #endregion Public Methods

        #region Private Methods

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            var evnt = DataChanged;
            if (evnt != null)
            {
                evnt(this, e);
            }
        }

        #endregion Private Methods
    }
}

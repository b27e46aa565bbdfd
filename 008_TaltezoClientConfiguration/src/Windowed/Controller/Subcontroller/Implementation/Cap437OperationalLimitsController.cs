/*
 * Connects a CAP437 operational-limits model to its view. The constructor subscribes to the view's
 * edit events and to the model's validation events. Each edited cell is written into the matching
 * row of the model's limits as a string. Validation failures from the model are passed back to the
 * view, and the view's DataChanged is raised again as this controller's own event. PrepareForView
 * loads the model and fills the view's rows before handing the view out, and PrepareForSave passes
 * the storage to the model.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Utils;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class Cap437OperationalLimitsController : BaseController, ISubController
    {
        #region Privates

        private readonly ICap437OperationalLimitsModel _model;
        private readonly ICap437OperationalLimitsView _view;

        #endregion

        public Cap437OperationalLimitsController(ICap437OperationalLimitsModel model, ICap437OperationalLimitsView view)
        {
            _model = model;
            _view = view;

            // These handlers are attached once, here, and nothing in this class detaches them;
            // ShutDown only disposes the view.
            _view.DataChanged += OnViewDataChanged;
            _view.OperationLimitDataChanged += OnOperationLimitDataChanged;
            _model.OperationLimitValidationHandler += OnOperationLimitValidation;
        }

        /// <summary>
        /// Emits event to inform view that a validation error has occured. 
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">The event handling arguments</param>
        private void OnOperationLimitValidation(object sender, OperationLimitValidationArgs e)
        {
            _view.ValidationErrorRecieved(e);
        }

        /// <summary>
        /// Handles a change in the pitch, roll, inclination or heave rate on a row by row basis
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">The event handling arguments</param>
        private void OnOperationLimitDataChanged(object sender, Windowed.View.Subview.Interface.OperationLimitDataChangedArgs e)
        {
            // The cell index picks the field: 2 is pitch, 3 roll, 4 inclination and 5 heave rate.
            // Any other index, such as 0 or 1, throws, so only these columns may raise the event.
            // RowIndex indexes Limits.Value directly, so it has to follow the row order the view
            // was filled with.
            switch (e.CellIndex)
            {
                // The model keeps each limit as text, built from the new number with the "0.00"
                // pattern.
                case 2: _model.Limits.Value[e.RowIndex].Pitch = ENFormat.DoubleToString(e.NewValue, "0.00"); break;
                case 3: _model.Limits.Value[e.RowIndex].Roll = ENFormat.DoubleToString(e.NewValue, "0.00"); break;
                case 4: _model.Limits.Value[e.RowIndex].Inclination = ENFormat.DoubleToString(e.NewValue, "0.00"); break;
                case 5: _model.Limits.Value[e.RowIndex].HeaveRate = ENFormat.DoubleToString(e.NewValue, "0.00"); break;
                default: throw new ArgumentOutOfRangeException("CellIndex", "The cell is not within available range for editing");

            }
        }

        #region Implementation of ISubController

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "OpLimits.CAP437"; }
        }

        /// <summary>
        /// Rows are added only after a successful load. On failure the message goes to the
        /// registered error writer, if one is set, and null is returned. The cast also gives null
        /// if the view is not a CaldeviaUserControl.
        /// </summary>
        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (_model.Load(storageContainer, externals))
            {
                _view.AddRows(_model.Limits);
                return _view as CaldeviaUserControl;
            }

            ErrorStatusMessage = "Not able to load CAP437 operational limits";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // A null container returns false without calling the model. The save reason is not
            // used.
            if (storageContainer == null)
                return false;
            return _model.Save(storageContainer, externals);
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

        /// <summary>
        /// Raised again with this controller as sender, so listeners see the controller and not the
        /// view.
        /// </summary>
        private void OnViewDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        /// <summary>
        /// The setter is empty, so an assigned product is dropped.
        /// </summary>
        public TaltezoProduct Product { set { } }

        #endregion
    }
}

/*
 * Connects the GNSS attitude processing panel to its model. For a product without attitude support
 * it returns a not-available panel with a message instead. Loading copies the model's max and
 * average roll/pitch limits and GLONASS option into the view as initial values. Saving copies back
 * only the fields the view marks dirty, clears their flags and asks the model to save. Product
 * must be set before PrepareForView or PrepareForSave, because both use it to test for support.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class GnssAttitudeProcessingController : BaseController, ISubController
    {
        private TaltezoProduct _product;
        private IGnssAttitudeProcessingModel _model;
        private IGnssAttitudeProcessingView _view;
        /// <summary>
        /// Created once in the constructor and reused whenever the product lacks support. ShutDown
        /// disposes it together with the main view.
        /// </summary>
        private readonly NotAvailableView _notAvailableView;

        public GnssAttitudeProcessingController(IGnssAttitudeProcessingModel model, IGnssAttitudeProcessingView view)
            : base()
        {
            Model = model;
            View = view;

            _notAvailableView = new NotAvailableView();
        }

        /// <summary>
        /// Set-once: while a model is held, later assignments are ignored.
        /// </summary>
        protected IGnssAttitudeProcessingModel Model
        {
            get { return _model; }
            set { if (_model == null) _model = value; }
        }

        protected IGnssAttitudeProcessingView View
        {
            get { return _view; }
            // Only the first non-null assignment takes effect, so the three view events are
            // subscribed once even if the setter is called again.
            set
            {
                if (_view == null)
                {
                    _view = value;

                    _view.MaxRollPitchAngleValidationRequest += OnViewMaxRollPitchAngleValidationRequest;
                    _view.AverageRollPitchAngleValidationRequest += OnViewAverageRollPitchAngleValidationRequest;
                    _view.DataChanged += OnViewDataChanged;
                }
            }
        }

        /// <summary>
        /// In both outcomes OriginalValue is set to the model's current average. The range is
        /// inclusive: 0 and 45 pass, while -0.1, 45.1 and NaN fail.
        /// </summary>
        private void OnViewAverageRollPitchAngleValidationRequest(object sender, ValidationEventArgs<double> e)
        {
            if (double.IsNaN(e.Value) || e.Value < 0 || e.Value > 45)
            {
                e.Message = "Average roll/pitch has to be in the interval [0,45] degrees";
                e.OriginalValue = Model.AveragePitchRollAngles;
                e.ValidationResult = false;
            }
            else
            {
                e.OriginalValue = Model.AveragePitchRollAngles;
                e.ValidationResult = true;
            }
        }

        /// <summary>
        /// Validate max roll/pitch angle specified in view
        /// </summary>
        /// <param name="sender">Event sender, ignored</param>
        /// <param name="e">Contains value and validation results</param>
        private void OnViewMaxRollPitchAngleValidationRequest(object sender, ValidationEventArgs<double> e)
        {
            // Same range rule as the average check, with the model's current maximum as
            // OriginalValue.
            if (double.IsNaN(e.Value) || e.Value < 0 || e.Value > 45)
            {
                e.Message = "Max roll/pitch has to be in the interval [0,45] degrees";
                e.OriginalValue = Model.MaxPitchRollAngles;
                e.ValidationResult = false;
            }
            else
            {
                e.OriginalValue = Model.MaxPitchRollAngles;
                e.ValidationResult = true;
            }
        }

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            this.OnDataChanged(e);
        }

        /// <summary>
        /// Raises view changes again with this controller as sender.
        /// </summary>
        protected void OnDataChanged(EventArgs e)
        {
            if (this.DataChanged != null)
            {
                this.DataChanged(this, e);
            }
        }

        #region Implementation of ISubController

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "Sensors.GNSS.AttitudeProcessing"; }
        }

        public TaltezoProduct Product
        {
            private get { return _product; }
            set { _product = value; }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {            
            if (Model.SupportsAttitudeProcessing(Product))
            {

                // If LoadData fails the view is still returned, but its initial values are not
                // refreshed from the model.
                if (Model.LoadData(storageContainer, externals))
                {                
                    View.MaxPitchRollAngles.InitialValue = Model.MaxPitchRollAngles;
                    View.AveragePitchRollAngles.InitialValue = Model.AveragePitchRollAngles;
                    View.GlonassOption.InitialValue = Model.GlonassOption;

                }

                return View as CaldeviaUserControl;
           }
            else
            {
                _notAvailableView.Message = "Attitude processing is not supported for " + TaltezoProductUtils.ToString(Product);
                return _notAvailableView;
            }
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // For an unsupported product nothing is saved and true is returned.
            if (Model.SupportsAttitudeProcessing(Product))
            {
                // A field goes to the model only when it is dirty, and its flag is then reset, so
                // a later save without edits leaves those model values as they are.
                if (View.MaxPitchRollAngles.IsDirty)
                {
                    Model.MaxPitchRollAngles = View.MaxPitchRollAngles.Value;

                    View.MaxPitchRollAngles.ResetDirtyFlag();
                }

                if (View.AveragePitchRollAngles.IsDirty)
                {
                    Model.AveragePitchRollAngles = View.AveragePitchRollAngles.Value;

                    View.AveragePitchRollAngles.ResetDirtyFlag();
                }
                if (View.GlonassOption.IsDirty)
                {
                    Model.GlonassOption = View.GlonassOption.Value;

                    View.GlonassOption.ResetDirtyFlag();
                }
                return Model.SaveData(storageContainer);
            }            
            return true;
        }

        public void ShowView()
        {
            View.ShowView();
        }

        public void HideView()
        {
            View.HideView();
        }

        public void ShutDown()
        {
            View.Dispose();
            _notAvailableView.Dispose();
        }

        #endregion
    }
}

/*
 * Binds the gyro's magnetic variation, a value and a direction, between the model and its view.
 * Product must be set before PrepareForView and PrepareForSave, because it is passed to the
 * model's Load and Save. A load needs a storage container and a successful model load; otherwise
 * the panel sets an error message and returns null.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Panel for the magnetic variation that a gyro's heading is corrected with.
    /// </summary>
    public class GyroController : BaseController, ISubController
    {
        private readonly IGyroModel _model;
        private readonly IGyroView _view;

        public event EventHandler DataChanged;

        public GyroController(IGyroModel model, IGyroView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
        }

        public string Identifier
        {
            get { return "Sensors.Gyro"; }
        }

        /// <summary>
        /// Write-only from outside; it is kept only to pass to the model's Load and Save.
        /// </summary>
        public TaltezoProduct Product { private get; set; }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null && _model.Load(storageContainer, Product))
            {
                _view.MagneticVariation = _model.VariationValue;
                _view.MagneticDirection = _model.VariationDirection;
                return _view as CaldeviaUserControl;
            }
            ErrorStatusMessage = "Gyro: Loading parameters failed.";
            return null;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // Without a container nothing is copied from the view, so the model keeps its previous
            // values.
            if (storageContainer == null)
                return false;

            _model.VariationValue = _view.MagneticVariation;
            _model.VariationDirection = _view.MagneticDirection;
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

        public override bool CheckForErrors(out string message)
        {
            // A NaN variation in the model is the only error checked; otherwise message is empty.
            message = Double.IsNaN(_model.VariationValue) ? "Magnetic variation is invalid" : string.Empty;
            // True means an error was found, so a valid variation returns false with an empty
            // message.
            return message.Length > 0;
        }

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            // Forwards view edits with the controller as sender.
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}

/*
 * Connects an R+ configuration panel to its model. PrepareForView loads the model from a storage
 * container and fills the view's identifier and monitoring-point fields. PrepareForSave copies
 * back only the fields the user changed, then saves. Both methods return early for products that
 * are not R+, where a shared not-available view takes the panel's place. View edits and base-class
 * configuration changes are both forwarded as DataChanged, and a change of vessel shape type in
 * the view rebuilds the shape specification, trying a custom outline from an external source
 * before falling back to a basic shape.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class RPlusController : BaseVesselController, ISubController
    {
        readonly IRPlusView _view;
        readonly IRPlusModel _model;
        /// <summary>
        /// Created once in the constructor and reused for every non-R+ product; ShutDown disposes
        /// it together with View.
        /// </summary>
        readonly NotAvailableView _notAvailableView;

        /// <summary>
        /// The view's events are subscribed here, so shape-type changes and data edits are handled
        /// for the controller's whole lifetime; the base constructor receives the same view and
        /// model.
        /// </summary>
        public RPlusController(IRPlusView view, IRPlusModel model) : base(view, model)
        {
            _view = view;
            _view.VesselShapeTypeChanged += OnVesselShapeTypeChanged;
            _view.DataChanged += OnViewDataChanged;
            _model = model;
            _notAvailableView = new NotAvailableView();
        }

        public event EventHandler DataChanged;

        public string Identifier { get { return "RPlus"; } }

        public ushort HardwareIdentifier { get; set; }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, Model.DataEntity.ConfigurationPanelSpecification> panels)
        {
            if (TaltezoProductUtils.IsRplus(Product))
            {
                // With no storage container nothing is cleared or loaded, and the view is returned
                // showing whatever it already held.
                if (storageContainer != null)
                {
                    // The base data model and view are cleared before loading so nothing from a
                    // previous container survives; a failed load then returns null with
                    // ErrorStatusMessage set.
                    DataModel.Clear();
                    View.Clear();

                    if (!_model.Load(storageContainer))
                    {
                        ErrorStatusMessage = "R+: Loading data failed.";
                        return null;
                    }

                    // A nonzero HardwareIdentifier overrides the stored value and locks the field:
                    // with HardwareIdentifier 5 the field starts at 5 and is read-only, with 0 it
                    // starts at the model's LocalIdentifier and stays editable.
                    _view.LocalIdentifier.InitialValue = (HardwareIdentifier > 0) ? HardwareIdentifier : _model.LocalIdentifier;
                    _view.LocalIdentifierReadOnly = HardwareIdentifier > 0;
                    _view.RemoteIdentifier.InitialValue = _model.RemoteIdentifier;
                    // The selectable points are rebuilt from the externals on every load, and the
                    // model's stored choice is then set as the initial selection.
                    _view.MonitoringPointDataSource = CreateMonitoringPoints(externals);
                    _view.MonitoringPoint.InitialValue = _model.MonitoringPoint;

                    Reload();
                }

                return View as CaldeviaUserControl;
            }
            else
            {
                _notAvailableView.Message = "Only available for DPS R+";
                return _notAvailableView;
            }
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            if (TaltezoProductUtils.IsRplus(Product))
            {
                // Each field reaches the model only when the user changed it, and its dirty flag
                // is reset straight after, so a later save does not copy it again.
                if (_view.LocalIdentifier.IsDirty)
                {
                    _model.LocalIdentifier = _view.LocalIdentifier.Value;
                    _view.LocalIdentifier.ResetDirtyFlag();
                }

                if (_view.RemoteIdentifier.IsDirty)
                {
                    _model.RemoteIdentifier = _view.RemoteIdentifier.Value;
                    _view.RemoteIdentifier.ResetDirtyFlag();
                }

                if (_view.MonitoringPoint.IsDirty)
                {
                    _model.MonitoringPoint = _view.MonitoringPoint.Value;
                    _view.MonitoringPoint.ResetDirtyFlag();
                }

                // The second argument is true only for SaveReason.ForApply; for non-R+ products
                // nothing is saved and true is returned.
                return _model.Save(storageContainer, (reason == SaveReason.ForApply));
            }
            return true;
        }

        public void ShowView()
        {
            // The equipment, monitoring-point and sensor toggles are hidden on this panel before
            // it is shown.
            View.ShowEquipmentVisible = false;
            View.ShowMonitoringPointsVisible = false;
            View.ShowSensorsVisible = false;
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

        protected virtual void OnDataChanged(EventArgs e)
        {
            var handler = DataChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void OnViewDataChanged(object sender, EventArgs e)
        {
            OnDataChanged(e);            
        }

        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);
            // Raising DataChanged after the base handling means every configuration change the
            // base class reports also reaches this controller's listeners.
            OnDataChanged(e);
        }

        void OnVesselShapeTypeChanged(object sender, VesselShapeTypeChangedEventArgs e)
        {
            // Runs only when the shape type or the custom-model flag differs from what the data
            // model holds, so a repeated event carrying the same values changes nothing.
            if ((DataModel.VesselShape.VesselShape != e.VesselShapeType) || (DataModel.VesselShape.UsesCustomVesselModel != e.UseCustomVesselModel))
            {
                IVesselShapeSpecification vesselSpecification = null;

                var removeCustomHull = true;

                if (e.UseCustomVesselModel)
                {
                    // For a custom model the basic shape is set first as a fallback and the custom
                    // hull is kept; e.Result becomes true only if a custom implementation is
                    // built.
                    vesselSpecification = new BasicVesselShapeSpecification(e.VesselShapeType);

                    removeCustomHull = false;

                    string errorMessage;
                    IExternalSource es;

                    if (_model.LoadVesselCustomShape(Product, false, NavEngineIsRemote, out es, out errorMessage))
                    {
                        IVesselShapeSpecification tempSpec = null;
                        IVesselShapeImplementation impl = null;
                        try
                        {
                            // A text-based outline is tried first and an image-based one second;
                            // an exception from either is swallowed and shows only as impl staying
                            // null.
                            tempSpec = new TextBasedVesselShapeSpecification(e.VesselShapeType, es);
                            impl = tempSpec.CreateImplementation();
                        }
                        catch
                        { }

                        if (impl == null)
                        {
                            try
                            {
                                tempSpec = new ImageBasedVesselShapeSpecification(e.VesselShapeType, es);
                                impl = tempSpec.CreateImplementation();
                            }
                            catch
                            { }
                        }

                        if (impl != null)
                        {
                            vesselSpecification = tempSpec;
                            e.Result = true;
                        }
                    }
                    else
                    {
                        // When loading fails the basic fallback stays in place and e.Result is
                        // left unchanged; the message box appears only if the event asks for
                        // errors to be reported.
                        if (e.ReportError)
                        {
                            CaldeviaMessageBox.Show(errorMessage, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                        }
                    }
                }
                else
                {
                    vesselSpecification = new BasicVesselShapeSpecification(e.VesselShapeType);

                    e.Result = true;
                }

                // The view may hand back a different specification through the ref parameter, so
                // the model is assigned before the call and again afterwards if another object
                // came back.
                DataModel.VesselShape = vesselSpecification;
                View.UpdateVesselSpecification(DataModel.LOA, DataModel.Beam, DataModel.Height, ref vesselSpecification);
                if (!ReferenceEquals(DataModel.VesselShape, vesselSpecification))
                {
                    // In this case the local variable specification was a wrapper around
                    // the real one. The wrapper was passed to a method that changed it,
                    // and we save the "real" specification to the model.
                    DataModel.VesselShape = vesselSpecification;
                }

                // A delete of the stored remoteVessel.svm object is requested only for a
                // non-custom shape.
                if (removeCustomHull)
                {
                    var args = new PrismObjectEventArgs("remoteVessel.svm", null);

                    args.AccessMode = PrismObjectEventArgs.Access.Delete;

                    OnPrismObjectRequestEvent(args);
                }

                OnDataChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds key-to-name pairs for the monitoring point selector. Without a MonitoringPoints
        /// external the dictionary is empty. Otherwise GPS comes first and each child container
        /// that loads and is valid takes the next number. With three children where the second is
        /// invalid, the keys are GPS, 1 and 2, and key 2 names the third child.
        /// </summary>
        IDictionary<string, string> CreateMonitoringPoints(IDictionary<string, IStorageContainer> externals)
        {
            Dictionary<string, string> monitoringPoints = new Dictionary<string,string>();

            if (externals.ContainsKey("MonitoringPoints"))
            {
                IStorageContainer mpc = externals["MonitoringPoints"];

                monitoringPoints.Clear();
                monitoringPoints.Add("GPS", "GNSS antenna");

                int index = 1;

                foreach (var container in mpc.ChildContainers)
                {
                    Taltezo.HmiLib.VesselShape.Model.MonitoringPoint.IMonitoringPointModelObject mp = new Taltezo.HmiLib.VesselShape.Model.MonitoringPoint.MonitoringPointModelObject(container.Identifier);
                    
                    // Each point is loaded with an empty sensor dictionary; points that fail to
                    // load or are invalid are skipped without using up a number.
                    if (mp.Load(container, null, new Dictionary<string, Taltezo.HmiLib.VesselShape.Model.MonitoringPoint.ISensorModelObject>(), false) && mp.IsValid)
                    {
                        monitoringPoints.Add(index.ToString(ENFormat.FrameworkCulture), mp.Name);
                        index++;
                    }
                }
            }
            return monitoringPoints;
        }
    }
}

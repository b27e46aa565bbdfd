/*
 * Binds the interrogator panel of a vessel-geometry editor to its model. Geometry containers are
 * loaded into the shared base data model, and each interrogator found there is drawn in the view
 * with its position converted to the user reference system. Edits made in the view are written
 * back into the model with positions converted to the vessel reference system. Add, delete and
 * change events arrive through the base class overrides, and a successful model update goes
 * through OnConfigurationModified, which also raises DataChanged.
 */
using System;
using System.Collections.Generic;

using Taltezo.UI.Controls;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class InterrogatorController : BaseVesselController, ISubController
    {
        public event EventHandler DataChanged;

        /// <summary>
        /// Same object as the model passed to the base constructor, kept here under its
        /// interrogator-specific interface.
        /// </summary>
        IInterrogatorModel _model;

        public InterrogatorController(IInterrogatorModel model, IInterrogatorView view)
            : base(view, model)
        {
            _model = model;
        }

        public string Identifier
        {
            get { return "Sensors.Interrogators"; }
        }

        public override Services.Utils.TaltezoProduct Product
        {
            set
            {
                // Base is set first so that the Product read back on the next line is the value
                // the base now holds, and the model receives that value.
                base.Product = value;
                _model.Product = Product;
            }
        }

        public UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                // The model and view are emptied before reloading so geometry from an earlier
                // container does not remain. This happens even when no vessel geometry is
                // available, which leaves an empty panel.
                DataModel.Clear();
                View.Clear();

                IStorageContainer vessel = null, equipment = null, monitoringPoint = null;
                // Vessel geometry is required for loading. Equipment and monitoring-point geometry
                // are optional, and TryGetValue leaves them null when absent.
                if (externals.ContainsKey("VesselGeometry"))
                {
                    vessel = externals["VesselGeometry"];
                    externals.TryGetValue("EquipmentGeometry", out equipment);
                    externals.TryGetValue("MonitoringPointsGeometry", out monitoringPoint);
                    LoadGeometryFromContainers(vessel, storageContainer, equipment, monitoringPoint);
                    Reload();
                }
            }
            // Returned even when nothing was loaded; the 'as' cast gives null if the view is not a
            // CaldeviaUserControl.
            return View as UI.Controls.CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // A translator built from the current data model is passed with the model's product so
            // the model can convert positions while writing. Externals and reason are not used.
            var vreference = DataModel.CreateDefaultTranslator(Product);
            return _model.SaveInterrogators(storageContainer, vreference, _model.Product);
        }

        protected override void LoadEquipment()
        {
            // Base loading runs first. Only sensor entries that are InterrogatorModelObject are
            // added, and only when the view is an IInterrogatorView.
            base.LoadEquipment();

            PointF3D vreference;
            IInterrogatorView view;
            InterrogatorModelObject imo;

            foreach (var equipmentModelObject in DataModel.SensorList)
            {
                // This converts to the user reference system for display, the reverse of the
                // vessel reference conversion used when edits are stored.
                vreference = PointToUserReferencePointSystem(equipmentModelObject.Location);
                view = View as IInterrogatorView;
                imo = equipmentModelObject as InterrogatorModelObject;

                if (view != null && imo != null)
                    view.AddInterrogator(equipmentModelObject.Id, imo.DPID, imo.Serial, imo.Name, imo.IPAddress, vreference, equipmentModelObject.Direction, CreateTransponderViewObjectArray(imo));
            }
        }

        TransponderViewObject[] CreateTransponderViewObjectArray(InterrogatorModelObject imo)
        {
            List<TransponderViewObject> tvoList = new List<TransponderViewObject>();
            for (int i = 0; i < imo.Transponders.Length; i++)
            {
                // Entries with a negative transponder id are left out, so the returned array can
                // be shorter than imo.Transponders.
                if (imo.Transponders[i].TransponderId >= 0)
                {
                    TransponderViewObject tvo = new TransponderViewObject();
                    tvo.Id = imo.Transponders[i].TransponderId;
                    tvo.RangeMin = imo.Transponders[i].RangeMin;
                    tvo.RangeMax = imo.Transponders[i].RangeMax;

                    tvoList.Add(tvo);
                }
            }

            return tvoList.ToArray();
        }

        protected override void OnEquipmentAdded(object sender, ConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            var vreference = PointToVesselReferencePointSystem(e.Item.Location);

            InterrogatorViewObject ivo = e.Item as InterrogatorViewObject;
            if (ivo != null)
            {
                // Configuration is flagged as modified only when the model accepts the new
                // interrogator.
                if (_model.AddNewInterrogator(ivo.Id, ivo.DPId, ivo.Serial, ivo.Name, ivo.IPAddress, ivo.Direction, vreference))
                    OnConfigurationModified(EventArgs.Empty);
            }
        }
        
        protected override void OnEquipmentDeleted(object sender, ItemIdEventArgs e)
        {
            if (_model.DeleteInterrogator(e.Id))
                OnConfigurationModified(EventArgs.Empty);
        }

        protected override void OnEquipmentChanged(object sender, VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            base.OnEquipmentChanged(sender, e);

            InterrogatorViewObject ivo = null;
            // The cast relies on the EquipmentType tag matching the object's class. Items of other
            // types are not saved here.
            if (e.Item.EquipmentType == EquipmentType.Interrogator)
            {
                ivo = (InterrogatorViewObject)e.Item;
            }

            if (ivo != null)
                _model.SaveInterrogator(ivo.Id, ivo.DPId, ivo.Serial, ivo.Name, ivo.IPAddress, ivo.Direction, PointToVesselReferencePointSystem(ivo.Location), CreateTransponderModelObjectArray(ivo));

            // Raised for every change, including items that only the base handles.
            OnConfigurationModified(EventArgs.Empty);
        }

        TransponderModelObject[] CreateTransponderModelObjectArray(InterrogatorViewObject ivo)
        {
            List<TransponderModelObject> tmoList = new List<TransponderModelObject>();
            for (int i = 0; i < ivo.Transponders.Length; i++)
            {
                if (ivo.Transponders[i].Id >= 0)
                {
                    // Names use the array index, not a running count. For example, valid ids in
                    // slots 0 and 2 give 'Transponder0' and 'Transponder2'.
                    TransponderModelObject tmo = new TransponderModelObject(ivo.Transponders[i].Id, string.Format("{0}{1}", "Transponder", i));
                    tmo.RangeMin = ivo.Transponders[i].RangeMin;
                    tmo.RangeMax = ivo.Transponders[i].RangeMax;

                    tmoList.Add(tmo);
                }
            } 

            return tmoList.ToArray();
        }

        protected override void OnConfigurationModified(EventArgs e)
        {
            base.OnConfigurationModified(e);
            if (DataChanged != null)
                DataChanged(this, e);            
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
        }
    }
}

/*
 * Drives the monitoring point geometry editor. It loads vessel, sensor, equipment and monitoring
 * point data from storage containers into the model, builds the view's sensor and equipment layers
 * and monitoring points, and writes monitoring points back on save. Coordinates move between the
 * model's vessel reference system and the user reference system. The user system uses the
 * reference point supplied through PrismObjectRequestEvent, or the model's own when no subscriber
 * supplies one. View edits update the model and raise ConfigurationModified and DataChanged, while
 * layout and cursor events are answered by filling in their event arguments. The View and
 * DataModel setters wire all of this up, and most loading and saving branches read Product, so it
 * is set before PrepareForView runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.VMS;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Sub-controller that ties one monitoring point view to one monitoring point model and answers
    /// the view's geometry and editing events.
    /// </summary>
    public class MonitoringPointController : BaseController, ISubController
    {
        /// <summary>
        /// Names under which Load creates the two secondary layers and under which the show/hide
        /// handlers look them up again; both places use these constants, so they stay in step.
        /// </summary>
        private const string SENSOR_LAYER_NAME = "SensorLayer";
        private const string EQUIPMENT_LAYER_NAME = "EquipmentLayer";

        #region Fields

        /// <summary>
        /// Shared by all handlers; _view and _model are only assigned through their property
        /// setters, which also subscribe the event handlers.
        /// </summary>
        private IMonitoringPointView _view;
        private IMonitoringPointModel _model;
        private TaltezoProduct _product;

        #endregion

        /// <summary>
        /// Both arguments pass through the View and DataModel setters so the handlers get wired; a
        /// null argument is ignored by those setters and leaves the field null.
        /// </summary>
        public MonitoringPointController(IMonitoringPointView view, IMonitoringPointModel model)
            : base()
        {
            View = view;
            DataModel = model;
        }

        /// <summary>
        /// ConfigurationModified is raised together with DataChanged after the model accepts an
        /// edit; MonitoringPointMagnificationChanged only relays the view's event with this
        /// controller as sender.
        /// </summary>
        public event EventHandler ConfigurationModified;
        public event EventHandler<MonitoringPointMagnificationChangedEventArgs> MonitoringPointMagnificationChanged;

        #region ISubController Members

        /// <summary>
        /// Gets or sets view
        /// </summary>
        public IMonitoringPointView View
        {
            get
            {
                return _view;
            }
            set
            {
                // A null value is ignored and the previous view is kept. Each non-null assignment
                // subscribes every handler below to the new view, and no handler is removed here.
                if (value != null)
                {
                    _view = value;
                    _view.MonitoringPointChanged += new EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>>(OnMonitoringPointChanged);
                    _view.MonitoringPointAdded += new EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>>(OnMonitoringPointAdded);
                    _view.MonitoringPointDeleted += new EventHandler<ItemIdEventArgs>(OnMonitoringPointDeleted);
                    _view.MonitoringPointValidating += new EventHandler<ItemValidationEventArgs<IMonitoringPointViewObject>>(OnMonitoringPointValidating);
                    _view.MonitoringPointMagnificationChanged += new EventHandler<MonitoringPointMagnificationChangedEventArgs>(OnMonitoringPointMagnificationChanged);
                    _view.MonitoringPointAttachmentChanged += new EventHandler<MonitoringPointAttachmentChangedEventArgs>(OnMonitoringPointAttachmentChanged);
                    _view.CursorPositionChanged += new EventHandler<CursorPositionEventArgs>(OnCursorPositionChanged);
                    _view.VesselScreenLayoutRecalculate += new EventHandler<VesselLayoutEventArgs>(OnVesselLayoutRecalculate);
                    _view.ReferencePointScreenLayoutRecalculate += new EventHandler<ReferencePointLayoutEventArgs>(OnReferencePointRecalculate);
                    _view.ShowHideSensors += new EventHandler<ShowHideItemsEventArgs>(OnShowHideSensors);
                    _view.ShowHideEquipment += new EventHandler<ShowHideItemsEventArgs>(OnShowHideEquipment);

                    // The view calls these delegates to convert item boxes between vessel and
                    // screen coordinates; both use VesselSize, so a valid size override on the
                    // view changes their scaling.
                    _view.ConvertItemMetersToPixels = ConvertItemMetersToPixels;
                    _view.ConvertItemPixelsToMeters = ConvertItemPixelsToMeters;
                }
            }
        }

        /// <summary>
        /// Raised both for the controller's own reads in the ReferencePoint getter and for requests
        /// raised by the model, which the DataModel setter forwards here.
        /// </summary>
        public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

        public IMonitoringPointModel DataModel
        {
            get
            {
                return _model;
            }
            set
            {
                if (value != null)
                {
                    _model = value;
                    // The model's requests are re-raised through OnPrismObjectRequestEvent, so
                    // subscribers see this controller as the sender instead of the model.
                    _model.PrismObjectRequestEvent += new EventHandler<PrismObjectEventArgs>(OnDataModelPrismObjectRequestEvent);
                }
            }
        }

        /// <summary>
        /// Load the view contents
        /// </summary>
        public void Load()
        {
            // The ReferencePoint getter raises PrismObjectRequestEvent on every read, so it is
            // read once here for UpdateReferencePoint; the per-item conversions below read it
            // again on each call.
            ReferencePoint referencePoint = ReferencePoint;

            // The view stays hidden while the vessel, layers and items are rebuilt and is shown
            // again only at the end; an exception thrown in between leaves it hidden.
            _view.HideView();

            IVesselShapeSpecification vesselSpecification = _model.VesselShape;
            _view.UpdateVesselSpecification(_model.LOA, _model.Beam, _model.Height, ref vesselSpecification);
            _view.UpdateReferencePoint(referencePoint.Location, referencePoint.Name, referencePoint.Orientation);
            
            // Both layers start with the visibility flags the view already holds, so a toggle made
            // before a reload survives it.
            IConfigurationLayer<IConfigurationScreenObject> sensorLayer = _view.CreateSecondaryLayer(SENSOR_LAYER_NAME);
            sensorLayer.Visible = View.ShowSensors;
            IConfigurationLayer<IConfigurationScreenObject> equipmentLayer = _view.CreateSecondaryLayer(EQUIPMENT_LAYER_NAME);
            equipmentLayer.Visible = View.ShowEquipment;

            // Equipment and the navigation reference point go onto the layers before any sensor or
            // monitoring point is created.
            CreateEquipmentLayer(sensorLayer, equipmentLayer);
            CreateNrpLayer(sensorLayer, equipmentLayer);

            // Sensor view objects are keyed by view name so monitoring points can be linked to
            // them; two sensors with the same name make Dictionary.Add throw ArgumentException and
            // abort the load.
            Dictionary<string, ISensorViewObject> sensors = new Dictionary<string, ISensorViewObject>();

            foreach (ISensorModelObject item in _model.SensorList)
            {
                PointF3D localLocation = PointToUserReferencePointSystem(item.Location);
                ISensorViewObject viewSensor = _view.CreateNewSensor(item.SensorType, item.MruType, item.Id, item.Name, localLocation, item.Size, item.DataSet);
                sensors.Add(viewSensor.Name, viewSensor);
            }

            // Runs after the sensor loop because it needs the finished name dictionary.
            CreateMonitoringPointLayer(sensors);

            _view.ShowView();
        }

        private void CreateMonitoringPointLayer(Dictionary<string, ISensorViewObject> sensors)
        {
            // Creates one view monitoring point per model monitoring point, placed in the user
            // reference system. The sensor link is resolved by name from the dictionary built in
            // Load; a model point without a sensor, or whose sensor name is not in the dictionary,
            // is created with a null sensor.
            ISensorViewObject monitoringPointSensor = null;            
            foreach (IMonitoringPointModelObject item in _model.MonitoringPointList)
            {
                if (item.Sensor != null)
                {
                    if (!sensors.TryGetValue(item.Sensor.Name, out monitoringPointSensor))
                        monitoringPointSensor = null;
                }
                else            
                    monitoringPointSensor = null;                         

                PointF3D localLocation = PointToUserReferencePointSystem(item.Location);
                IMonitoringPointViewObject viewMonitoringPoint = 
                    _view.CreateNewMonitoringPoint(item.MonitoringPointType, item.Id, item.Name, localLocation, item.Size, monitoringPointSensor);
                
                // Measurements are copied only when IsVMS(Product) is true and the model and view
                // attachments are MonitoringPointAttachmentModelObject and
                // MonitoringPointAttachmentViewObject; each copy carries the owning point's id
                // plus the measurement's id, variable, value type, warning and alarm values.
                if (TaltezoProductUtils.IsVMS(Product))
                {
                    MonitoringPointAttachmentViewObject viewAttachment = viewMonitoringPoint.Attachment as MonitoringPointAttachmentViewObject;                                    
                    MonitoringPointAttachmentModelObject attachment = item.Attachment as MonitoringPointAttachmentModelObject;

                    if (attachment != null && viewAttachment != null)
                    {
                        foreach (IMonitoringObservationPointModelObject currentMeasurement in attachment.Measurements)
                        {
                            viewAttachment.AddMeasurement(new MonitoringObservationPointViewObject(item.Id, currentMeasurement.ID, currentMeasurement.Variable, currentMeasurement.ValueType, currentMeasurement.WarningValue, currentMeasurement.AlarmValue));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the model's navigation reference point, if any, on a layer. The branches are
        /// tested in order, so a product for which SupportsIMU is true takes the first even if
        /// IsMrc is also true. The first keeps the stored type and name on the equipment layer, the
        /// second shows it as type CG named "CG" on the equipment layer, and the last shows it as a
        /// GnssAntenna on the sensor layer.
        /// </summary>
        private void CreateNrpLayer(IConfigurationLayer<IConfigurationScreenObject> sensorLayer, IConfigurationLayer<IConfigurationScreenObject> equipmentLayer)
        {
            if (_model.NavigationReferencePoint != null)
            {
                IEquipmentModelObject equipment = _model.NavigationReferencePoint;
                PointF3D localLocation = PointToUserReferencePointSystem(equipment.Location);

                if (TaltezoProductUtils.SupportsIMU(Product))
                {
                    IEquipmentViewObject viewEquipment = EquipmentViewObjectFactory.Instance.CreateEquipment(equipment.EquipmentType, equipment.Id, equipment.Name, localLocation, equipment.Size, equipment.Direction);
                    equipmentLayer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(viewEquipment, false));
                }
                else if (TaltezoProductUtils.IsMrc(Product))
                {
                    IEquipmentViewObject viewEquipment = EquipmentViewObjectFactory.Instance.CreateEquipment(EquipmentType.CG, equipment.Id, "CG", localLocation, equipment.Size, equipment.Direction);
                    equipmentLayer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(viewEquipment, false));
                }
                else
                {
                    // This branch ignores the stored size and uses the fixed SizeF3D(5, 5, 2).
                    IEquipmentViewObject viewEquipment = 
                        EquipmentViewObjectFactory.Instance.CreateEquipment(EquipmentType.GnssAntenna, equipment.Id, equipment.Name, localLocation, new SizeF3D(5, 5, 2), equipment.Direction);
                    sensorLayer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(viewEquipment, false));
                }
            }
        }

        /// <summary>
        /// Turns each model equipment item into a view object in the user reference system and
        /// sends it to the sensor or equipment layer according to its type.
        /// </summary>
        private void CreateEquipmentLayer(IConfigurationLayer<IConfigurationScreenObject> sensorLayer, 
            IConfigurationLayer<IConfigurationScreenObject> equipmentLayer)
        {
            foreach (IEquipmentModelObject equipment in _model.EquipmentList)
            {
                IEquipmentViewObject viewEquipment = null;
                PointF3D localLocation = PointF3D.Empty;

                // Translate reference point to user system
                localLocation = PointToUserReferencePointSystem(equipment.Location);

                viewEquipment = EquipmentViewObjectFactory.Instance.CreateEquipment(equipment.EquipmentType, equipment.Id, equipment.Name, localLocation, equipment.Size, equipment.Direction);
                // A GnssAntenna also contributes its secondary antennas. Each is converted
                // separately, linked to the primary antenna's view object, given its baseline
                // length, heading offset, height difference and BeamMounted flag, and added to the
                // sensor layer ahead of the primary antenna.
                if (equipment.EquipmentType == EquipmentType.GnssAntenna)
                {
                    GnssAntennaModelObject gnssAntenna = equipment as GnssAntennaModelObject;
                    foreach (GnssSecondaryAntennaModelObject secAntenna in gnssAntenna.SecondaryAntennas)
                    {
                        localLocation = PointToUserReferencePointSystem(secAntenna.Location);
                        GnssSecondaryAntennaViewObject viewSecAntenna =
                            new GnssSecondaryAntennaViewObject(localLocation, secAntenna.Id, secAntenna.Name, viewEquipment as GnssAntennaViewObject, secAntenna.BaselineLength, secAntenna.HeadingOffset, secAntenna.HeightDifference);
                        viewSecAntenna.BeamMounted = secAntenna.BeamMounted;
                        sensorLayer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(viewSecAntenna, false));
                    }
                }

                // Mru, GnssAntenna and CPF items go to the sensor layer, so the sensor visibility
                // toggle controls them; every other type goes to the equipment layer.
                if (equipment.EquipmentType == EquipmentType.Mru 
                 || equipment.EquipmentType == EquipmentType.GnssAntenna
                 || equipment.EquipmentType == EquipmentType.CPF)
                {
                    sensorLayer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(viewEquipment, false));
                }
                else
                {
                    equipmentLayer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(viewEquipment, false));
                }
            }
        }

        /// <summary>
        /// Clears the view so that Load rebuilds every layer and item from the current model state.
        /// </summary>
        public void Reload()
        {
            _view.Clear();
            Load();
        }

        #endregion

        #region IController Members

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "MonitoringPoints.Geometry"; }
        }

        public TaltezoProduct Product
        {
            protected get
            {
                return _product;
            }
            // The view receives the product before the field is stored. Load, PrepareForView,
            // PrepareForSave and ShowView all branch on this value, so it is set before they run.
            set
            {
                _view.Product = value;
                _product = value;
            }
        }

        /// <summary>
        /// Loads the model from storage and returns the view as a user control. A null
        /// storageContainer skips all loading and just returns the view. Otherwise the model and
        /// view are cleared and the view receives the panels. If VesselGeometry or SensorGeometry
        /// is absent from externals, the cleared view comes back with no error message. On a load
        /// failure ErrorStatusMessage is set and null is returned, leaving the model partly filled.
        /// </summary>
        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (storageContainer != null)
            {
                _model.Clear();
                _view.Clear();
                
                // Let user interface know about available panels
                _view.InitializeView(panels);

                if (externals.ContainsKey("VesselGeometry") && externals.ContainsKey("SensorGeometry"))
                {
                    IStorageContainer vesselGeometryContainer = externals["VesselGeometry"];
                    IStorageContainer sensorGeometryContainer = externals["SensorGeometry"];

                    // IsMrc products need an MruGeometry container, and their translators are
                    // built for TaltezoProduct.Seapath after the first MRU is loaded. Sensors and
                    // equipment use the default translator, while monitoring points and the
                    // navigation reference point use the NRP translator. Equipment is read from
                    // the vessel geometry container.
                    if (TaltezoProductUtils.IsMrc(Product))
                    {
                        if (externals.ContainsKey("MruGeometry"))
                        {
                            DataModel.LoadVesselGeometry(vesselGeometryContainer, Product, NavEngineIsRemote);
                            IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(TaltezoProduct.Seapath);
                            IStorageContainer mruGeometryContainer = externals["MruGeometry"];
                            DataModel.LoadFirstMru(mruGeometryContainer, translator);

                            IReferencePointTranslator cpfTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.Seapath);
                            DataModel.LoadNavReferencePoint(vesselGeometryContainer, cpfTranslator, Product);
                            
                            bool sensorsSuccess = DataModel.LoadSensors(sensorGeometryContainer, translator, Product);
                            // The || chain stops at the first failure, so when sensors fail,
                            // neither monitoring points nor equipment are loaded.
                            if (!sensorsSuccess ||
                                !DataModel.LoadMonitoringPoints(storageContainer, cpfTranslator, Product) ||
                                !DataModel.LoadEquipment(vesselGeometryContainer, translator, Product))
                            {
                                ErrorStatusMessage = "Monitoring points: Loading parameters failed.";
                                return null;
                            }   
                        }
                        else
                        {
                            ErrorStatusMessage = "Monitoring points: Missing external node containing MRU configuration.";
                            return null;
                        }
                    }
                    else if (TaltezoProductUtils.IsSeapath(Product) || externals.ContainsKey("EquipmentGeometry"))
                    {
                        // IsSeapath products pass a null equipment container to LoadEquipment,
                        // while other products only reach this branch when EquipmentGeometry
                        // exists. In this branch sensors and monitoring points use the NRP
                        // translator, while the navigation reference point and equipment use the
                        // default one.
                        IStorageContainer equipmentGeometryContainer = TaltezoProductUtils.IsSeapath(Product) ? null : externals["EquipmentGeometry"];

                        DataModel.LoadVesselGeometry(vesselGeometryContainer, Product, NavEngineIsRemote);

                        IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(Product);
                        DataModel.LoadNavReferencePoint(vesselGeometryContainer, translator, Product);

                        IReferencePointTranslator nrpTranslator = DataModel.CreateNrpTranslator(Product);
                        bool sensorSuccess = DataModel.LoadSensors(sensorGeometryContainer, nrpTranslator, Product);
                        if (!sensorSuccess ||
                            !DataModel.LoadMonitoringPoints(storageContainer, nrpTranslator, Product) ||
                            !DataModel.LoadEquipment(equipmentGeometryContainer, translator, Product))
                        {
                            ErrorStatusMessage = "Monitoring points: Loading parameters failed.";
                            return null;
                        }
                        // Only this branch copies the statistics flag to the view.
                        this.View.IsStatisticsDisabled = DataModel.IsStatisticsDisabled;
                    }
                    else
                    {
                        ErrorStatusMessage = "Monitoring points: Missing external node containing equipment.";
                        return null;
                    }
                    
                    // Set for both successful branches before Reload rebuilds the view from the
                    // freshly loaded model.
                    this.View.MaxMonitoringPoints = DataModel.MaxMonitoringPoints;

                    Reload();
                }
            }
            // The as cast yields null when the view is not a CaldeviaUserControl.
            return _view as Taltezo.UI.Controls.CaldeviaUserControl;
        }

        /// <summary>
        /// The save reason is not used; this overload only forwards to the two-argument
        /// PrepareForSave.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

        /// <summary>
        /// Writes monitoring points into storageContainer and returns the model's result, or false
        /// when externals is null. Before saving, it reloads the MRU or the navigation reference
        /// point so that the NRP translator is built as in PrepareForView. IsMrc products use
        /// TaltezoProduct.Seapath and all others use Product. externals must hold VesselGeometry,
        /// and for IsMrc products also MruGeometry.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            if (externals != null)
            {
                IStorageContainer vesselGeometryContainer = externals["VesselGeometry"];
                IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(Product);
                IReferencePointTranslator nrpTranslator = null;  
                if (TaltezoProductUtils.IsMrc(Product))
                {
                    IStorageContainer mruGeometryContainer = externals["MruGeometry"];
                    DataModel.LoadFirstMru(mruGeometryContainer, DataModel.CreateDefaultTranslator(TaltezoProduct.Seapath));
                    nrpTranslator = DataModel.CreateNrpTranslator(TaltezoProduct.Seapath);
                }
                else
                {
                    DataModel.LoadNavReferencePoint(vesselGeometryContainer, translator, Product);
                    nrpTranslator = DataModel.CreateNrpTranslator(Product);
                }
                return DataModel.SaveMonitoringPoints(storageContainer, nrpTranslator, Product);
            }
            return false;
        }

        /// <summary>
        /// Show view
        /// </summary>
        public void ShowView()
        {
            _view.ShowView();
            // The equipment visibility control is offered only when the product is neither
            // IsSeapath nor IsMrc; it is set after the view is shown.
            _view.ShowEquipmentVisible = !TaltezoProductUtils.IsSeapath(Product) && !TaltezoProductUtils.IsMrc(Product);
        }

        /// <summary>
        /// Hide view
        /// </summary>
        public void HideView()
        {
            _view.HideView();
        }

        /// <summary>
        /// Shuts down the controller and disposes resources
        /// </summary>
        public void ShutDown()
        {
            // Disposes the view through View.Dispose; nothing else is released here.
            View.Dispose();
        }

        #endregion

        /// <summary>
        /// Handlers run synchronously, so a subscriber can fill e.Data before this returns; the
        /// ReferencePoint getter reads e.Data right after calling this.
        /// </summary>
        protected void OnPrismObjectRequestEvent(PrismObjectEventArgs e)
        {
            if (PrismObjectRequestEvent != null)
            {
                PrismObjectRequestEvent.Invoke(this, e);
            }
        }

        /// <summary>
        /// The layer name matches the one Load creates; a null lookup result leaves the toggle
        /// without effect.
        /// </summary>
        private void OnShowHideEquipment(object sender, ShowHideItemsEventArgs e)
        { 
            IConfigurationLayer<IConfigurationScreenObject> equipmentLayer = _view.GetSecondaryLayer(EQUIPMENT_LAYER_NAME);
            if (equipmentLayer != null)
            {
                equipmentLayer.Visible = e.Show;
            }
        }

        private void OnShowHideSensors(object sender, ShowHideItemsEventArgs e)
        { 
            IConfigurationLayer<IConfigurationScreenObject> sensorLayer = _view.GetSecondaryLayer(SENSOR_LAYER_NAME);
            if (sensorLayer != null)
            {
                sensorLayer.Visible = e.Show;
            }
        }

        /// <summary>
        /// Only a MonitoringPointAttachmentViewObject is handled: its measurements are synchronised
        /// into the model for the owning point and the configuration is reported as modified. Other
        /// attachment types are ignored.
        /// </summary>
        private void OnMonitoringPointAttachmentChanged(object sender, MonitoringPointAttachmentChangedEventArgs e)
        {
            MonitoringPointAttachmentViewObject attachment = e.Attachment as MonitoringPointAttachmentViewObject;
            if (attachment != null)
            {
                UpdateMonitoringObservationPoints(e.OwningMonitoringPointId, attachment.Measurements);
                OnConfigurationModified(EventArgs.Empty);
                OnMonitoringObservationPointChanged(e);
            }
        }

        private void OnMonitoringPointMagnificationChanged(object sender, MonitoringPointMagnificationChangedEventArgs e)
        {
            OnMonitoringPointMagnificationChanged(e);
        }

        private void OnMonitoringPointValidating(object sender, ItemValidationEventArgs<IMonitoringPointViewObject> e)
        {
            IMonitoringPointModelObject monitoringPoint = _model.MonitoringPointById(e.Item.Id);
            // The clone is taken before any check, so a rejected edit can hand back a copy with
            // the previous location while e.Item keeps what the user entered.
            IMonitoringPointViewObject viewObject = e.Item.Clone() as IMonitoringPointViewObject;
            if (monitoringPoint != null)
            {
                // Axes are checked in X, Y, Z order and only the first failing axis is reported.
                // An axis fails when it is NaN or its magnitude exceeds 500 in the user reference
                // system; for example, X = -500 passes while X = 500.5 fails. On failure ValidItem
                // gets the model's stored location converted back into the user system.
                if (float.IsNaN(e.Item.Location.X) || Math.Abs(e.Item.Location.X) > 500)
                {
                    e.Cancel = true;
                    e.ErrorMessage = "X coordinate out of range.";
                    viewObject.Location = PointToUserReferencePointSystem(monitoringPoint.Location);
                    e.ValidItem = viewObject;
                }
                else if (float.IsNaN(e.Item.Location.Y) || Math.Abs(e.Item.Location.Y) > 500)
                {
                    e.Cancel = true;
                    e.ErrorMessage = "Y coordinate out of range.";
                    viewObject.Location = PointToUserReferencePointSystem(monitoringPoint.Location);
                    e.ValidItem = viewObject;
                }
                else if (float.IsNaN(e.Item.Location.Z) || Math.Abs(e.Item.Location.Z) > 500)
                {
                    e.Cancel = true;
                    e.ErrorMessage = "Z coordinate out of range.";
                    viewObject.Location = PointToUserReferencePointSystem(monitoringPoint.Location);
                    e.ValidItem = viewObject;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            else
            {
                // An id the model does not know is rejected, and the unchanged item is returned as
                // ValidItem.
                e.Cancel = true;
                e.ErrorMessage = "Given monitoring point doesn't exist.";
                e.ValidItem = e.Item;
            }
        }

        /// <summary>
        /// Delete monitoring point from model
        /// </summary>
        private void OnMonitoringPointDeleted(object sender, ItemIdEventArgs e)
        {
            // The id is released in the shared MonitoringPointViewObjectFactory, and the change
            // reported, only when the model actually deleted the point; an unknown id does
            // nothing.
            if (_model.DeleteMonitoringPoint(e.Id))
            {
                MonitoringPointViewObjectFactory.Instance.FreeMonitoringPointId(e.Id);
                OnConfigurationModified(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Update monitoring point in model
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMonitoringPointChanged(object sender, ConfigurationItemEventArgs<IMonitoringPointViewObject> e)
        {
            // The view location is in the user reference system and is converted to vessel
            // coordinates before the model update. The sensor is looked up by id in the model, so
            // a view sensor the model does not know becomes null. The modified events fire only
            // when UpdateMonitoringPoint returns true.
            ISensorModelObject sensor = e.Item.Sensor == null ? null : _model.SensorByID(e.Item.Sensor.Id);
            PointF3D vesselLocation = PointToVesselReferencePointSystem(e.Item.Location);
            if (_model.UpdateMonitoringPoint(e.Item.Id, vesselLocation, e.Item.Name, sensor))
            {
                OnConfigurationModified(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Add monitoring point to model
        /// </summary>
        private void OnMonitoringPointAdded(object sender, ConfigurationItemEventArgs<IMonitoringPointViewObject> e)
        {
            ISensorModelObject sensor = e.Item.Sensor == null ? null : _model.SensorByID(e.Item.Sensor.Id);
            PointF3D vesselLocation = PointToVesselReferencePointSystem(e.Item.Location);
            // Uses the same conversion and sensor lookup as OnMonitoringPointChanged; the model
            // also receives Product when creating the point, and the events fire only when it
            // returns true.
            if (_model.AddNewMonitoringPoint(e.Item.Id, vesselLocation, e.Item.Name, sensor, Product))
            {
                OnConfigurationModified(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills e.ReferencePoint with the screen position of the reference point. The point is
        /// first shifted by the drawing origin and the model offset, then mapped into the vessel
        /// bounds the view supplies, using VesselSize as the model size and the default
        /// orientation.
        /// </summary>
        private void OnReferencePointRecalculate(object sender, ReferencePointLayoutEventArgs e)
        {
            SizeF3D vesselSize = VesselSize;
            ReferencePoint adjustedReferencePoint = AdjustReferencePointToVesselDrawing(ReferencePoint, e.VesselModelOrigo);
            PointF3D referencePoint = ConfigurationCalculation.VesselToScreen(e.VesselBounds.Location, RefPointOrientation.Default, adjustedReferencePoint.Location, vesselSize, e.VesselBounds.Size);
            e.ReferencePoint = referencePoint;
        }

        /// <summary>
        /// Fits the hull and everything drawn around it into the client area. ComputeVesselBoundary
        /// covers the hull plus the reference point, equipment and monitoring points, so it can be
        /// larger than the hull. That box is fitted to e.ClientBounds, and the hull's own screen
        /// size and offset are derived from the fit.
        /// </summary>
        private void OnVesselLayoutRecalculate(object sender, VesselLayoutEventArgs e)
        {
            SizeF3D vesselSize = VesselSize;
            
            BoxF vesselGeometry = ComputeVesselBoundary(e.VesselModelOrigo);
            SizeF3D vesselGeometrySize = vesselGeometry.Size;

            BoxF transformedVesselGeometryVisibleClientBoundary = ConfigurationCalculation.VesselBoundsToScreenBounds(vesselGeometrySize, e.ClientBounds);

            PointF3D floatBoundaryOrigin = vesselGeometry.Location;
            // The boundary grows from rectangles anchored at the origin, so each coordinate of its
            // location is zero or negative; the absolute value is how far the hull's origin lies
            // inside the boundary box.
            PointF3D absoluteBoundaryOrigin = new PointF3D(Math.Abs(floatBoundaryOrigin.X), Math.Abs(vesselGeometry.Location.Y), Math.Abs(vesselGeometry.Location.Z));
            SizeF3D newSize = new SizeF3D();
            // Each axis scales the hull by the ratio of fitted screen size to boundary size.
            // Example: a hull of length 100 whose equipment reaches x = -25 has a boundary of
            // length 125, and with a fitted screen length of 500 the hull becomes 100 * 500 / 125
            // = 400.
            newSize.Length = vesselSize.Length * transformedVesselGeometryVisibleClientBoundary.Size.Length / vesselGeometrySize.Length;
            newSize.Width = vesselSize.Width * transformedVesselGeometryVisibleClientBoundary.Size.Width / vesselGeometrySize.Width;
            newSize.Height = vesselSize.Height * transformedVesselGeometryVisibleClientBoundary.Size.Height / vesselGeometrySize.Height;

            // Scale location
            PointF3D screenLocation = ConfigurationCalculation.VesselToScreen(PointF3D.Default, RefPointOrientation.Default, absoluteBoundaryOrigin, vesselSize, newSize);
            // Offset location
            screenLocation = screenLocation + transformedVesselGeometryVisibleClientBoundary.Location;
            e.VesselBounds = new BoxF(screenLocation, newSize);
        }

        /// <summary>
        /// Replaces the screen cursor position in the arguments with the vessel position relative
        /// to the screen reference point. Each axis is converted by
        /// UnitConversion.DistanceToCurrentUnit and narrowed to float, and the view reads the
        /// converted value back from the arguments.
        /// </summary>
        private void OnCursorPositionChanged(object sender, CursorPositionEventArgs e)
        {
            SizeF3D vesselSize = VesselSize;

            PointF3D virtualPosition = ConfigurationCalculation.ScreenToVessel(e.ReferencePoint.Location, e.ReferencePoint.Orientation, e.CursorPosition, vesselSize, e.VesselSize);
            e.CursorPosition = new PointF3D(
                Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(virtualPosition.X)),
                Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(virtualPosition.Y)),
                Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(virtualPosition.Z)));
        }

        private void OnDataModelPrismObjectRequestEvent(object sender, PrismObjectEventArgs e)
        {
            OnPrismObjectRequestEvent(e);
        }

        /// <summary>
        /// Brings a monitoring point's model attachment in line with the measurements shown in the
        /// view. When the point has no MonitoringPointAttachmentModelObject, a new one is created
        /// and passed to AddAttachment. Model measurements whose ID matches no view measurement are
        /// deleted, then every view measurement goes to UpdateMeasurement. Example: model IDs 1, 2,
        /// 3 and view IDs 2, 4 delete 1 and 3 and update 2 and 4.
        /// </summary>
        private void UpdateMonitoringObservationPoints(int monitoringPointId, ICollection<IMonitoringObservationPointViewObject> measurements)
        {
            IMonitoringPointModelObject monitoringPointModel = _model.MonitoringPointById(monitoringPointId);
            MonitoringPointAttachmentModelObject attachment = monitoringPointModel.Attachment as MonitoringPointAttachmentModelObject;
            if (attachment == null)
            {
                attachment = new MonitoringPointAttachmentModelObject(monitoringPointModel);
                monitoringPointModel.AddAttachment(attachment);
            }

            // The list starts as a copy of the model measurements, so deleting from the attachment
            // does not alter the list being walked; matched entries are removed, which leaves only
            // the measurements absent from the view.
            List<IMonitoringObservationPointModelObject> deleteList = new List<IMonitoringObservationPointModelObject>(attachment.Measurements);
            for (int i = 0; i < deleteList.Count; i++)
            {
                IMonitoringObservationPointModelObject modelObject = deleteList[i];
                foreach (IMonitoringObservationPointViewObject viewObject in measurements)
                {
                    if (viewObject.ID == modelObject.ID)
                    {
                        // Stepping i back after RemoveAt makes the next pass look at the element
                        // that moved into slot i.
                        deleteList.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
            foreach (IMonitoringObservationPointModelObject modelObject in deleteList)
            {
                attachment.DeleteMeasurement(modelObject.ID);
            }


            foreach (IMonitoringObservationPointViewObject viewObject in measurements)
            {
                attachment.UpdateMeasurement(viewObject.ID, viewObject.Variable, viewObject.ValueType, viewObject.WarningValue, viewObject.AlarmValue);
            }
        }

        /// <summary>
        /// Both events are raised with the same arguments and this controller as sender,
        /// ConfigurationModified first.
        /// </summary>
        private void OnConfigurationModified(EventArgs e)
        {
            if (ConfigurationModified != null)
            {
                ConfigurationModified.Invoke(this, e);
            }
            
            if (DataChanged != null)
            {
                DataChanged.Invoke(this, e);
            }
        }

        private void OnMonitoringObservationPointChanged(MonitoringPointAttachmentChangedEventArgs e)
        {
        }

        /// <summary>
        /// Re-raises the view's magnification change with this controller as sender.
        /// </summary>
        private void OnMonitoringPointMagnificationChanged(MonitoringPointMagnificationChangedEventArgs e)
        {
            if (MonitoringPointMagnificationChanged != null)
            {
                MonitoringPointMagnificationChanged.Invoke(this, e);
            }            
        }

        /// <summary>
        /// Model size used by every vessel/screen conversion: the view's override when it is
        /// present and IsValid, otherwise the model's LOA, Beam and Height. Example: a valid
        /// override LOA of 120 wins over a model LOA of 100 for all scaling.
        /// </summary>
        private SizeF3D VesselSize
        {
            get
            {
                if (_view.VesselSizeOverride != null && _view.VesselSizeOverride.IsValid)
                {
                    return new SizeF3D(_view.VesselSizeOverride.LOA, _view.VesselSizeOverride.Beam, _view.VesselSizeOverride.Depth);
                }
                return new SizeF3D(_model.LOA, _model.Beam, _model.Height);
            }
        }

        /// <summary>
        /// The user reference point. It starts as the model's reference point and asks
        /// PrismObjectRequestEvent subscribers for "ReferencePoint" in read mode. A ReferencePoint
        /// placed in e.Data wins; otherwise the model's is returned.
        /// </summary>
        protected ReferencePoint ReferencePoint
        {
            get
            {
                ReferencePoint result = DataModel.ReferencePoint;
                PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("ReferencePoint", null);
                eventArgs.AccessMode = PrismObjectEventArgs.Access.Read;
                OnPrismObjectRequestEvent(eventArgs);
                ReferencePoint screenReferencePoint = eventArgs.Data as ReferencePoint;
                if(screenReferencePoint != null)
                {
                    result = screenReferencePoint;
                }
                return result;
            }
        }

        /// <summary>
        /// Computes a box in vessel coordinates that covers the hull and everything placed on it.
        /// Instead of a 3D box, two rectangles are grown: XY from length and width, and XZ from
        /// length and height, both starting at the origin. The reference point adds a fixed 3 x 3 x
        /// 3 box at its adjusted location.
        /// </summary>
        private BoxF ComputeVesselBoundary(PointF3D vesselModelOrigo)
        {
            SizeF3D vesselSize = VesselSize;
            ReferencePoint adjustedReferencePoint = AdjustReferencePointToVesselDrawing(_model.ReferencePoint, vesselModelOrigo);

            RectangleF xyPlaneRectangle = new RectangleF(0, 0, vesselSize.Length, vesselSize.Width);
            RectangleF xzPlaneRectangle = new RectangleF(0, 0, vesselSize.Length, vesselSize.Height);

            BoxF referencePointBoundary = new BoxF(adjustedReferencePoint.Location, new SizeF3D(3, 3, 3));
            xyPlaneRectangle = RectangleUnion(xyPlaneRectangle, referencePointBoundary.XYPlane);
            xzPlaneRectangle = RectangleUnion(xzPlaneRectangle, referencePointBoundary.XZPlane);

            // The navigation reference point is added to a copy, so the model's equipment list is
            // not changed; in both loops, items with invalid locations are skipped.
            List<IEquipmentModelObject> equipment = new List<IEquipmentModelObject>(_model.EquipmentList);
            IEquipmentModelObject nrp = _model.NavigationReferencePoint;
            if(nrp != null)
            {
                equipment.Add(nrp);
            }
            foreach (IEquipmentModelObject equipmentItem in equipment)
            {
                PointF3D location = equipmentItem.Location;
                if (location.IsValid)
                {
                    BoxF equipmentBoundary = new BoxF(equipmentItem.Bounds);
                    // Item bounds are offset by the adjusted reference point location, so they are
                    // treated as relative to the reference point, while the hull rectangles start
                    // at the origin.
                    equipmentBoundary.Location = equipmentBoundary.Location + adjustedReferencePoint.Location;
                    RectangleF xyPlaneEquipmentRectangle = equipmentBoundary.XYPlane;
                    RectangleF xzPlaneEquipmentRectangle = equipmentBoundary.XZPlane;

                    xyPlaneRectangle = RectangleUnion(xyPlaneRectangle, xyPlaneEquipmentRectangle);
                    xzPlaneRectangle = RectangleUnion(xzPlaneRectangle, xzPlaneEquipmentRectangle);
                }
            }            

            foreach (IMonitoringPointModelObject monitoringPointItem in _model.MonitoringPointList)
            {
                if (monitoringPointItem.Location.IsValid)
                {
                    BoxF monitoringPointBoundary = new BoxF(monitoringPointItem.Bounds);
                    monitoringPointBoundary.Location = monitoringPointBoundary.Location + adjustedReferencePoint.Location;
                    RectangleF xyPlaneMotionRectangle = monitoringPointBoundary.XYPlane;
                    RectangleF xzPlaneMotionRectangle = monitoringPointBoundary.XZPlane;

                    xyPlaneRectangle = RectangleUnion(xyPlaneRectangle, xyPlaneMotionRectangle);
                    xzPlaneRectangle = RectangleUnion(xzPlaneRectangle, xzPlaneMotionRectangle);
                }
            }

            // X position and length come from the XY rectangle's Left and Width, Y from its Top
            // and Height, and Z from the XZ rectangle's Top and Height; the XZ rectangle's Left
            // and Width are not used.
            return new BoxF(xyPlaneRectangle.Left, xyPlaneRectangle.Top, xzPlaneRectangle.Top, xyPlaneRectangle.Width, xyPlaneRectangle.Height, xzPlaneRectangle.Height);
        }
        /// <summary>
        /// Smallest rectangle holding both inputs, built from the minimum left and top and the
        /// maximum right and bottom. Example: (0, 0, 10, 5) with (-2, 1, 3, 3) gives location (-2,
        /// 0) and size (10 - -2, 5 - 0) = (12, 5).
        /// </summary>
        private static RectangleF RectangleUnion(RectangleF rectangle1, RectangleF rectangle2)
        {
            RectangleF result = new RectangleF();
            result.Location = new PointF(Math.Min(rectangle1.Left, rectangle2.Left), Math.Min(rectangle1.Top, rectangle2.Top));
            result.Size = new SizeF(Math.Max(rectangle1.Right, rectangle2.Right) - result.Left, Math.Max(rectangle1.Bottom, rectangle2.Bottom) - result.Top);
            return result;
        }

        /// <summary>
        /// Inverse of ConvertItemMetersToPixels: the location goes from screen to vessel
        /// coordinates relative to the given screen reference point and its orientation, while the
        /// size is only scaled between screenVesselSize and VesselSize.
        /// </summary>
        private BoxF ConvertItemPixelsToMeters(PointF3D location, SizeF3D size, SizeF3D screenVesselSize, ReferencePoint screenReferencePoint)
        {
            SizeF3D modelVesselSize = VesselSize;
            PointF3D virtualMonitorPosition = ConfigurationCalculation.ScreenToVessel(screenReferencePoint.Location, screenReferencePoint.Orientation, location, modelVesselSize, screenVesselSize);
            SizeF3D virtualMonitoringPointSize = ConfigurationCalculation.ScreenToVessel(size, modelVesselSize, screenVesselSize);
            BoxF result = new BoxF(PointF3D.Empty, SizeF3D.Empty);
            result.Location = virtualMonitorPosition;
            result.Size = virtualMonitoringPointSize;
            return result;
        }

        /// <summary>
        /// Maps an item's vessel location onto the screen relative to the given screen reference
        /// point and orientation, and scales its size from VesselSize to screenVesselSize; the view
        /// supplies the current screen vessel size and reference point.
        /// </summary>
        private BoxF ConvertItemMetersToPixels(PointF3D location, SizeF3D size, SizeF3D screenVesselSize, ReferencePoint screenReferencePoint)
        {
            SizeF3D modelVesselSize = VesselSize;
            PointF3D screenMonitoringPointPosition = ConfigurationCalculation.VesselToScreen(screenReferencePoint.Location, screenReferencePoint.Orientation, location, modelVesselSize, screenVesselSize);
            SizeF3D screenMonitoringPointSize = ConfigurationCalculation.VesselToScreen(size, modelVesselSize, screenVesselSize);
            BoxF result = new BoxF(PointF3D.Empty, SizeF3D.Empty);
            result.Location = screenMonitoringPointPosition;
            result.Size = screenMonitoringPointSize;

            return result;
        }

        /// <summary>
        /// Returns a copy, leaving the caller's reference point unchanged, with its location
        /// shifted by the drawing origin and the model's vessel offset; an invalid offset is
        /// replaced by PointF3D.Default. Example: location (10, 0, 0), origin (2, 1, 0) and valid
        /// offset (0, 0, -3) give (12, 1, -3).
        /// </summary>
        private ReferencePoint AdjustReferencePointToVesselDrawing(ReferencePoint referencePoint, PointF3D vesselDrawingOrigo)
        {
            PointF3D vesselWorldOffset = _model.VesselModelOffset.IsValid ? _model.VesselModelOffset : PointF3D.Default;
            ReferencePoint result = new ReferencePoint(referencePoint);
            result.Location = result.Location + vesselDrawingOrigo + vesselWorldOffset;
            return result;
        }

        /// <summary>
        /// Converts a vessel-system point into the user reference system. It subtracts the arm from
        /// the model reference point to the user one, then negates X when the user X axis is
        /// Negative and negates Y or Z when that axis is Postive. Example: model reference (0, 0,
        /// 0) and user reference (10, 2, 0), with X not Negative and Y and Z Postive, turn (15, 3,
        /// -1) into (5, 1, -1) and then (5, -1, 1).
        /// </summary>
        protected virtual PointF3D PointToUserReferencePointSystem(PointF3D candidate)
        {
            ReferencePoint referencePoint = ReferencePoint;

            // When the user reference point equals the model's, the point is returned as is,
            // without any axis flipping.
            if (!referencePoint.Equals(DataModel.ReferencePoint))
            {
                PointF3D arm = CalculateTranslationArm(DataModel.ReferencePoint.Location, referencePoint.Location);
                PointF3D tmp = new PointF3D(candidate.X - arm.X, candidate.Y - arm.Y, candidate.Z - arm.Z);

                return new PointF3D(
                    referencePoint.Orientation.X == AxisOrientation.Negative ? -tmp.X : tmp.X,
                    referencePoint.Orientation.Y == AxisOrientation.Postive ? -tmp.Y : tmp.Y,
                    referencePoint.Orientation.Z == AxisOrientation.Postive ? -tmp.Z : tmp.Z
                    );
            }
            else
            {
                return candidate;
            }
        }

        /// <summary>
        /// Inverse of PointToUserReferencePointSystem: the axes are flipped first and the arm is
        /// added afterwards. Continuing that example, (5, -1, 1) flips to (5, 1, -1), and adding
        /// (10, 2, 0) gives back (15, 3, -1).
        /// </summary>
        protected virtual PointF3D PointToVesselReferencePointSystem(PointF3D candidate)
        {
            ReferencePoint referencePoint = ReferencePoint;

            if (!referencePoint.Equals(DataModel.ReferencePoint))
            {
                PointF3D arm = CalculateTranslationArm(DataModel.ReferencePoint.Location, referencePoint.Location);
                PointF3D tmpSpun = new PointF3D(
                    referencePoint.Orientation.X == AxisOrientation.Negative ? -candidate.X : candidate.X,
                    referencePoint.Orientation.Y == AxisOrientation.Postive ? -candidate.Y : candidate.Y,
                    referencePoint.Orientation.Z == AxisOrientation.Postive ? -candidate.Z : candidate.Z
                    );

                return new PointF3D(tmpSpun.X + arm.X, tmpSpun.Y + arm.Y, tmpSpun.Z + arm.Z);
            }
            else
            {
                return candidate;
            }
        }

        /// <summary>
        /// Vector from the model reference point to the user reference point, e.g. user (10, 2, 0)
        /// minus model (0, 0, 0) gives (10, 2, 0).
        /// </summary>
        private static PointF3D CalculateTranslationArm(PointF3D defaultArm, PointF3D userArm)
        {
            return userArm - defaultArm;
        }
    }
}

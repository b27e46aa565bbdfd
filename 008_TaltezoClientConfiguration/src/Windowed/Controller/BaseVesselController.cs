/*
 * Turns the vessel configuration model into layered screen objects, and turns view edits back into
 * model changes. A derived controller loads geometry from storage containers into the model with
 * LoadGeometryFromContainers and then calls Load (or Reload) to fill the view's layers. After
 * that, the view drives the work through the events subscribed in the View setter: edits change
 * the model and raise ConfigurationModified, while layout events ask for metre-to-screen
 * conversions. Each conversion goes through the reference point, which is first requested through
 * PrismObjectRequestEvent and falls back to the model's own point. Points move between the model's
 * reference system and the user's reference system through PointToUserReferencePointSystem and
 * PointToVesselReferencePointSystem.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// This class handles all the business logic for the Vessel
    /// </summary>
    public abstract class BaseVesselController : BaseController
    {
        #region Constants
        /// <summary>
        /// The three layer names are the keys passed to GetSecondaryLayer and CreateSecondaryLayer.
        /// The Load methods and the show/hide handlers must use the same names to reach the same
        /// layers.
        /// </summary>
        private const string SENSOR_LAYER_NAME = "SensorLayer";
        private const string EQUIPMENT_LAYER_NAME = "EquipmentLayer";
        private const string MONITORING_POINT_LAYER_NAME = "MonitoringPointLayer";
        #endregion

        #region Members
        /// <summary>
        /// Set only through DataModel, which ignores null; most handlers dereference it without a
        /// check.
        /// </summary>
        private IBaseVesselModel _model;
        /// <summary>
        /// Set only through View, which ignores null and subscribes every view handler on
        /// assignment.
        /// </summary>
        private IBaseVesselView _view;
        /// <summary>
        /// Product currently in effect; the loaders, translators and the nav reference point marker
        /// choice depend on it.
        /// </summary>
        private TaltezoProduct _product;
        #endregion Members

        #region Constructors

        /// <summary>
        /// A class which carries all the business logic for the Vesslegeometry.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        public BaseVesselController (IBaseVesselView view, IBaseVesselModel model)
        {
            // View is assigned before DataModel. Passing null for either leaves that field unset,
            // because both setters ignore null.
            View = view;
            DataModel = model;
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// Event to tell upwards that PrismObject is requested to be 
        /// set or to be read
        /// </summary>
        public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;
        #endregion

        #region Properties

        /// <summary>
        /// The getter is protected, so only derived controllers read it.
        /// </summary>
        public virtual TaltezoProduct Product
        {
            protected get { return _product; }
            set
            {
                // The value is pushed to the view only when it differs, which requires the view to
                // have been assigned already.
                if (value != _product)
                {
                    _product = value;
                    _view.Product = value;
                }
            }
        }

        /// <summary>
        /// Is occurring when the position/size of equipment, etc is modified
        /// </summary>
        public event EventHandler ConfigurationModified;

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        /// <value>The view.</value>
        public IBaseVesselView View
        {
            get { return _view; }
            set
            {
                // A null view is ignored and the previous view is kept. Handlers stay attached to
                // a previously assigned view, and assigning the same view again attaches each
                // handler a second time.
                if (value != null)
                {
                    _view = value;

                    _view.EquipmentChanged += OnEquipmentChanged;
                    _view.EquipmentAdded += OnEquipmentAdded;
                    _view.EquipmentDeleted += OnEquipmentDeleted;

                    _view.VesselValidating += OnVesselValidating;
                    _view.VesselShapeChanged += OnVesselShapeChanged;
                    _view.VesselDefinitionChanged += OnVesselDefinitionChanged;
                    _view.VesselScreenLayoutRecalculate += OnVesselLayoutRecalculate;

                    _view.ReferencePointScreenLayoutRecalculate += OnReferencePointRecalculate;
                    _view.ReferencePointValidating += OnReferencePointValidating;
                    _view.ReferencePointChanged += OnReferencePointChanged;

                    _view.NavReferencePointLayoutRecalculate += OnNavRefLayoutRecalculate;

                    _view.CursorPositionChanged += OnCursorPositionChanged;

                    _view.ShowHideEquipment += OnShowHideEquipment;
                    _view.ShowHideMonitoringPoints += OnShowHideMonitoringPoints;
                    _view.ShowHideSensors += OnShowHideSensors;

                    // The view calls these two converters back when it needs an item's box in
                    // pixels or in metres; both scale against the current VesselSize.
                    _view.ConvertItemMetersToPixels = ConvertItemMetersToPixels;
                    _view.ConvertItemPixelsToMeters = ConvertItemPixelsToMeters;
                }
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public IBaseVesselModel DataModel
        {
            get { return _model; }
            set
            {
                // A null model is ignored. Otherwise the model's PrismObjectRequestEvent is
                // forwarded outward through this controller's own event.
                if (value != null)
                {
                    _model = value;

                    /// <remarks>Forwarding events from the model to the controller.</remarks>
                    _model.PrismObjectRequestEvent += OnDataModelPrismObjectRequestEvent;
                }
            }
        }

        #endregion Properties

        #region Functions
        /// <summary>
        /// Load the data to the data holders
        /// </summary>
        public virtual void Load()
        {
            // Read once into a local, because every read of ReferencePoint raises a
            // PrismObjectRequestEvent.
            ReferencePoint referencePoint = ReferencePoint;
            IVesselShapeSpecification vesselShape = _model.VesselShape;

            // The view may replace vesselShape through the ref argument; any replacement stays in
            // this local and is not written back to the model here.
            _view.UpdateVesselSpecification(_model.LOA, _model.Beam, _model.Height, ref vesselShape);
            _view.UpdateReferencePoint(referencePoint.Location, referencePoint.Name, referencePoint.Orientation);

            // The equipment and nav reference point loaders both create the sensor and equipment
            // layers if missing. The later loaders then reuse those layers and add more items to
            // them.
            LoadEquipment();
            LoadNavigationReferencePoint();
            LoadSensors();
            LoadMonitoringPoints();
            // The drawing offset is given to the view only after all layers are filled.
            _view.VesselDrawingOffset = _model.VesselModelOffset;
        }

        /// <summary>
        /// Clears the screen objects and then loads them again from the model
        /// </summary>
        public void Reload()
        {
            // Load reuses existing layers through RetrieveOrCreateLayer and only adds items, so
            // View.Clear is what empties the view before refilling.
            View.Clear();
            Load();
        }

        protected virtual bool LoadGeometryFromContainers(IStorageContainer vesselGeometry, IStorageContainer sensorGeometry, IStorageContainer equipmentGeometry, IStorageContainer monitoringPointGeometry)
        {
            // Equipment always uses this default translator. Sensors and monitoring points use it
            // only when no vessel geometry container is given.
            IReferencePointTranslator translator = DataModel.CreateDefaultTranslator(Product);
            IReferencePointTranslator sensorTranslator = translator;

            // Both the view and the model are emptied first, so the loads below do not add to
            // earlier content. If every container is null, the result is true with an empty model.
            View.Clear();
            DataModel.Clear();

            // &= evaluates its right side even after a failure, so every loader for a non-null
            // container runs and the result is false if any of them returned false.
            bool success = true;
            if (vesselGeometry != null)
            {
                success &= DataModel.LoadVesselGeometry(vesselGeometry, Product, NavEngineIsRemote);
                success &= DataModel.LoadNavReferencePoint(vesselGeometry, translator, Product);
                // The nav reference point translator is created only after the nav reference point
                // has been loaded from the same vessel container. Sensors and monitoring points
                // are then placed relative to it.
                sensorTranslator = DataModel.CreateNrpTranslator(Product);
            }
            if (sensorGeometry != null)
            {
                success &= DataModel.LoadSensors(sensorGeometry, sensorTranslator);
            }
            if (equipmentGeometry != null)
            {
                success &= DataModel.LoadEquipment(equipmentGeometry, translator, Product);
            }
            if (monitoringPointGeometry != null)
            {
                success &= DataModel.LoadMonitoringPoints(monitoringPointGeometry, sensorTranslator, Product);
            }

            return success;
        }

        /// <summary>
        /// Loads as LoadGeometryFromContainers does, then the sensors' status (enabled, port set up) from
        /// the sensor status container.
        /// </summary>
        protected virtual bool LoadGeometryAndStatusFromContainers(IStorageContainer vesselGeometry, IStorageContainer sensorGeometry, IStorageContainer sensorStatus, IStorageContainer equipmentGeometry, IStorageContainer monitoringPointGeometry)
        {
            // Geometry loading clears the model first, so the sensor status must be applied after
            // it; the other order would lose the status.
            bool success = LoadGeometryFromContainers(vesselGeometry, sensorGeometry, equipmentGeometry, monitoringPointGeometry);
            if (sensorStatus != null)
            {
                success &= DataModel.LoadSensorStatus(sensorStatus);
            }
            return success;
        }

        /// <summary>
        /// The view's override dimensions win when present and valid; otherwise the model's LOA,
        /// Beam and Height are used. With no model, SizeF3D.Default is returned.
        /// </summary>
        private SizeF3D VesselSize
        {
            get 
            {
                if (_model != null)
                {
                    if (_view.VesselSizeOverride != null && _view.VesselSizeOverride.IsValid)
                    {
                        return new SizeF3D(_view.VesselSizeOverride.LOA, _view.VesselSizeOverride.Beam, _view.VesselSizeOverride.Depth);
                    }
                    else
                    {
                        return new SizeF3D(_model.LOA, _model.Beam, _model.Height);
                    }
                }
                return SizeF3D.Default;
            }
        }

        /// <summary>
        /// A handler of PrismObjectRequestEvent may put a ReferencePoint into args.Data, and that
        /// point replaces the model's. With no handler, null data or data of another type, the
        /// model's point is returned.
        /// </summary>
        protected virtual ReferencePoint ReferencePoint
        {
            get
            {
                ReferencePoint refPoint = DataModel.ReferencePoint;
                PrismObjectEventArgs args = new PrismObjectEventArgs("ReferencePoint", null);
                // Read mode tells the handler to supply a value, not to store one.
                args.AccessMode = PrismObjectEventArgs.Access.Read;
                OnPrismObjectRequestEvent(args);

                ReferencePoint referencePoint = args.Data as ReferencePoint;
                if (referencePoint != null)
                {
                    refPoint = referencePoint;
                }
                return refPoint;
            }
        }

        #region Delegate implementations

        #region View events
        /// <summary>
        /// ConfigurationModified is raised only when the model reports that it deleted the id.
        /// </summary>
        protected virtual void OnEquipmentDeleted(object sender, ItemIdEventArgs e)
        {
            if (_model.DeleteEquipment(e.Id))
            {
                OnConfigurationModified(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The view gives the location in the user's reference system; it is converted to the
        /// model's system before it is stored.
        /// </summary>
        protected virtual void OnEquipmentAdded(object sender, ConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            PointF3D location = PointToVesselReferencePointSystem(e.Item.Location);
            // The model must also implement IVesselEditorModel, or this cast throws
            // InvalidCastException.
            if (((IVesselEditorModel)_model).AddNewEquipment(Product, e.Item.Id, e.Item.EquipmentType, location, e.Item.Size, e.Item.Direction, e.Item.Name))
            {
                OnConfigurationModified(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Equipment without a name is rejected by setting VerifiedItem to null, and the model is
        /// not touched. When the model update returns false, VerifiedItem is left as it was.
        /// </summary>
        protected virtual void OnEquipmentChanged(object sender, VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            PointF3D location = PointToVesselReferencePointSystem(e.Item.Location);
            if (!string.IsNullOrEmpty(e.Item.Name))
            {
                if (_model.UpdateEquipment(e.Item.Id, location, e.Item.Size, e.Item.Direction, e.Item.Name))
                {
                    // update verified item
                    IEquipmentModelObject equipmentModelObject = _model.EquipmentById(e.Item.Id);

                    IEquipmentViewObject verifiedItem = (IEquipmentViewObject)e.Item.Clone();
                    verifiedItem.Location = PointToUserReferencePointSystem(equipmentModelObject.Location);
                    verifiedItem.Size = equipmentModelObject.Size;
                    verifiedItem.Direction = equipmentModelObject.Direction;
                    e.VerifiedItem = verifiedItem;

                    OnConfigurationModified(EventArgs.Empty);
                }
            }
            else
            {
                e.VerifiedItem = null;
            }
        }

        /// <summary>
        /// Empty here; being virtual, a derived controller's override is what runs when the view
        /// validates the reference point.
        /// </summary>
        protected virtual void OnReferencePointValidating(object sender, ReferencePointValidationEventArgs e)
        {
        }

        protected virtual void OnReferencePointChanged(object sender, ReferencePointEventArgs e)
        {
            // Sets Location on whichever ReferencePoint instance the getter returns, either the
            // supplied one or the model's own. The getter is then read again so the view shows the
            // current name and orientation.
            ReferencePoint.Location = e.ReferencePoint;
            ReferencePoint referencePoint = ReferencePoint;
            _view.UpdateReferencePoint(referencePoint.Location, referencePoint.Name, referencePoint.Orientation);
            OnConfigurationModified(EventArgs.Empty);
        }

        /// <summary>
        /// Empty here; a derived controller's override is what runs when the view validates the
        /// vessel.
        /// </summary>
        protected virtual void OnVesselValidating(object sender, VesselValidationEventArgs e)
        {
        }

        /// <summary>
        /// Stores the shape and dimensions only; no view update is pushed back here, unlike the
        /// definition handler below.
        /// </summary>
        protected virtual void OnVesselShapeChanged(object sender, VesselShapeChangedEventArgs e)
        {
            _model.VesselShape = e.VesselShapeSpecification;
            _model.LOA = e.LOA;
            _model.Beam = e.Beam;
            _model.Height = e.Height;

            OnConfigurationModified(EventArgs.Empty);
        }

        /// <summary>
        /// The event's Depth becomes the model's Height. The nav reference point arrives in the
        /// user's system and is stored in the model's system.
        /// </summary>
        protected virtual void OnVesselDefinitionChanged(object sender, VesselDefinitionEventArgs e)
        {
            _model.LOA = e.LOA;
            _model.Beam = e.Beam;
            _model.Height = e.Depth;

            if (_model.NavReferencePoint != null)
            {
                _model.NavReferencePoint.Location = PointToVesselReferencePointSystem(e.NavigationReferencePoint);
            }

            // The view is refreshed after the model update, so the vessel, reference point and nav
            // reference point come from the values just stored.
            ReferencePoint referencePoint = ReferencePoint;
            IVesselShapeSpecification vesselShape = _model.VesselShape;
            
            _view.UpdateVesselSpecification(_model.LOA, _model.Beam, _model.Height, ref vesselShape);
            _view.UpdateReferencePoint(referencePoint.Location, referencePoint.Name, referencePoint.Orientation);

            if (_model.NavReferencePoint != null)
            {
                // Converted back into the user's system for display, the reverse of the conversion
                // done when storing it.
                PointF3D point = PointToUserReferencePointSystem(_model.NavReferencePoint.Location);
                _view.UpdateNavigationReferencePoint(_model.NavReferencePoint.Id, _model.NavReferencePoint.Name,
                    _model.NavReferencePoint.EquipmentType, point, _model.NavReferencePoint.Size);
            }
            OnConfigurationModified(EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the ReferencePoint getter and by the forwarded model requests; with no
        /// subscriber, the args come back untouched.
        /// </summary>
        protected void OnPrismObjectRequestEvent(PrismObjectEventArgs e)
        {
            if (PrismObjectRequestEvent != null)
            {
                PrismObjectRequestEvent(this, e);
            }
        }

        /// <summary>
        /// Uses the reference point and screen vessel size carried in the event, not the
        /// controller's own. The nav reference point's location and size are scaled from vessel
        /// metres to screen units in place.
        /// </summary>
        private void OnNavRefLayoutRecalculate(object sender, ItemScreenAccessEventArgs e)
        {
            SizeF3D vesselSize = VesselSize;

            SizeF3D sensorVesselSize = e.VesselSize;
            ReferencePoint referencePoint = e.ReferencePoint;

            /* Convert screen arguments to represent the vessel coordinates */
            e.ScreenArguments.Location = ConfigurationCalculation.VesselToScreen(
                referencePoint.Location, referencePoint.Orientation,
                e.ScreenArguments.Location, vesselSize, sensorVesselSize);
            e.ScreenArguments.Size = ConfigurationCalculation.VesselToScreen(
                e.ScreenArguments.Size, vesselSize, sensorVesselSize);
        }

        /// <summary>
        /// Screen position of the reference point. The model point is first shifted by the drawing
        /// origin and the model offset, then mapped into the vessel bounds the view gives. With no
        /// model, PointF3D.Default is returned.
        /// </summary>
        private void OnReferencePointRecalculate(object sender, ReferencePointLayoutEventArgs e)
        {
            if (_model != null)
            {
                SizeF3D modelVesselSize = VesselSize;
                ReferencePoint modelRefPoint = AdjustReferencePointToVesselDrawing(ReferencePoint,e.VesselModelOrigo);

                e.ReferencePoint = CalculateScreenReferencePoint(e.VesselBounds.Location, modelRefPoint, modelVesselSize, e.VesselBounds.Size);
            }
            else
            {
                e.ReferencePoint = PointF3D.Default;
            }
        }

        /// <summary>
        /// Fits the whole drawing boundary, which may extend past the hull because of equipment or
        /// the reference point, into the client area. It then returns the screen box covering only
        /// the hull.
        /// </summary>
        private void OnVesselLayoutRecalculate(object sender, VesselLayoutEventArgs e)
        {
            SizeF3D modelVesselSize = VesselSize;
            BoxF modelVesselBounds = ComputeVesselBoundary(e.VesselModelOrigo);
            // The boundary always starts from the hull rectangle at the origin, so each component
            // of this size is at least the matching hull dimension when a model is present.
            SizeF3D modelSize = modelVesselBounds.Size;

            // Screen rectangle for the full boundary, from the library's fit of the boundary size
            // into the client bounds.
            BoxF screenModelVesselBounds = ConfigurationCalculation.VesselBoundsToScreenBounds(modelSize, e.ClientBounds);
            PointF3D modelLocation = modelVesselBounds.Location;
            // The boundary's minimum corner is never positive, because the unions start at the
            // origin. Its absolute value is therefore how far the hull origin sits inside the
            // boundary.
            PointF3D screenModelLocation = new PointF3D(Math.Abs(modelLocation.X), Math.Abs(modelVesselBounds.Location.Y), Math.Abs(modelVesselBounds.Location.Z));
            SizeF3D screenModelSize = new SizeF3D();

            // Scales each hull dimension by the screen-to-boundary ratio. For example, hull length
            // 100, boundary length 120 and screen boundary length 600 give a screen hull length of
            // 500.
            screenModelSize.Length = modelVesselSize.Length * screenModelVesselBounds.Size.Length / modelSize.Length;
            screenModelSize.Width = modelVesselSize.Width * screenModelVesselBounds.Size.Width / modelSize.Width;
            screenModelSize.Height = modelVesselSize.Height * screenModelVesselBounds.Size.Height / modelSize.Height;

            // The hull origin offset is mapped to screen units relative to the boundary's screen
            // rectangle, then moved by that rectangle's location.
            PointF3D screenModelPoint = ConfigurationCalculation.VesselToScreen(PointF3D.Default, RefPointOrientation.Default, screenModelLocation,
                modelVesselSize, screenModelSize);
            screenModelPoint += screenModelVesselBounds.Location;

            e.VesselBounds = new BoxF(screenModelPoint, screenModelSize);
        }

        /// <summary>
        /// The cursor arrives in screen units relative to the event's reference point. It is mapped
        /// to vessel metres, and then each axis is converted to the current distance unit as a
        /// float.
        /// </summary>
        private void OnCursorPositionChanged(object sender, CursorPositionEventArgs e)
        {
            SizeF3D modelVesselSize = VesselSize;

            PointF3D point = ConfigurationCalculation.ScreenToVessel(e.ReferencePoint.Location, e.ReferencePoint.Orientation,
                e.CursorPosition, modelVesselSize, e.VesselSize);
            e.CursorPosition = new PointF3D(
                Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(point.X)),
                Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(point.Y)),
                Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(point.Z)));
        }
        #endregion View events

        #region Model events

        /// <summary>
        /// Handling the PrismObjectRequest from the model and forwarding it
        /// to the entrance of the application || parent model
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataModelPrismObjectRequestEvent(object sender, PrismObjectEventArgs e)
        {
            // Model requests go out through the same event as this controller's own requests, so
            // one outer handler serves both.
            OnPrismObjectRequestEvent(e);
        }

        /// <summary>
        /// Raises the <see cref="Taltezo.ClientConfiguration.Windowed.Controller.BaseVesselController.ConfigurationModified"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnConfigurationModified(EventArgs e)
        {
            // With no subscriber, nothing happens; every successful edit handler funnels through
            // here.
            if (ConfigurationModified != null)
            {
                ConfigurationModified(this, e);
            }
        }
        #endregion Model events

        /** Computation of the boundary of the vessel outline.
         * 
         * If the combination of Reference point position and LOA, Beam and Height is so scrambled that the Reference point
         * location is not within the vessel outline, this Vessel boundary will fall off the vessel outline.
         * 
         * Note that Depth in this context is the Height dimension of the vessel shape, not the default Nav Ref Pt location.
         * 
         * This Implementation: add invariant axel point at the reference point location
         * Size = 3, 3, 3
         * 
         */
        private BoxF ComputeVesselBoundary(PointF3D vesselModelOrigo)
        {
            // With no model, an empty box is returned; every union below requires _model.
            if (_model != null)
            {
                SizeF3D vesselSize = VesselSize;
                // Uses the model's reference point directly rather than the requested one, shifted
                // into drawing coordinates.
                ReferencePoint referencePoint = AdjustReferencePointToVesselDrawing(DataModel.ReferencePoint, vesselModelOrigo);
                
                // The plan rectangle spans length by beam and the elevation rectangle spans length
                // by height. Both start at the origin, and both grow through the same X extents,
                // so the plan's X range is used for the final box.
                RectangleF modelPlanBoundary = new RectangleF(0, 0, vesselSize.Length, vesselSize.Width);
                RectangleF modelElevationBoundary = new RectangleF(0, 0, vesselSize.Length, vesselSize.Height);

                // The 3 by 3 by 3 box at the reference point keeps that point inside the boundary
                // even when it lies outside the hull.
                BoxF axelBox = new BoxF(referencePoint.Location, new SizeF3D(3, 3, 3));
                modelPlanBoundary = RectangleUnion(modelPlanBoundary, axelBox.XYPlane);
                modelElevationBoundary = RectangleUnion(modelElevationBoundary, axelBox.XZPlane);

                // Only categories whose show flag is set widen the boundary, so hidden layers do
                // not shrink the hull on screen.
                if (View.ShowEquipment)
                {
                    // Copied into a new list so that adding the nav reference point does not touch
                    // the model's own equipment list.
                    List<IEquipmentModelObject> equipmentList = new List<IEquipmentModelObject>(_model.EquipmentList);
                    IEquipmentModelObject navigationReferencePoint = _model.NavReferencePoint;
                    if (navigationReferencePoint != null)
                    {
                        equipmentList.Add(navigationReferencePoint);
                    }

                    foreach (IEquipmentModelObject item in equipmentList)
                    {
                        PointF3D location = item.Location;
                        // Items with an invalid location or size are skipped and do not affect the
                        // boundary.
                        if (!location.IsValid)
                            continue;
                        SizeF3D size = item.Size;
                        if (!size.IsValid)
                            continue;

                        /// Translarion from local to global system
                        BoxF equipmentBoundary = new BoxF(item.Bounds);
                        // Item bounds are relative to the reference point, so adding its drawing
                        // location moves them into the same frame as the hull rectangles.
                        equipmentBoundary.Location += referencePoint.Location;

                        RectangleF equipmentPlanBoundary = equipmentBoundary.XYPlane;
                        RectangleF equipmentElevationBoundary = equipmentBoundary.XZPlane;

                        modelPlanBoundary = RectangleUnion(modelPlanBoundary, equipmentPlanBoundary);
                        modelElevationBoundary = RectangleUnion(modelElevationBoundary, equipmentElevationBoundary);
                    }
                }

                // Sensors are skipped on an invalid location or an invalid size, the same checks
                // used for equipment.
                if (View.ShowSensors)
                {
                    foreach (IEquipmentModelObject sensor in DataModel.SensorList)
                    {
                        PointF3D location = sensor.Location;
                        if (!location.IsValid)
                            continue;
                        if (!sensor.Size.IsValid)
                            continue;
                        /// Translarion from local to global system
                        BoxF sensorBoundary = new BoxF(sensor.Bounds);
                        sensorBoundary.Location += referencePoint.Location;


                        RectangleF sensorPlanBoundary = sensorBoundary.XYPlane;
                        RectangleF sensorElevationBoundary = sensorBoundary.XZPlane;

                        modelPlanBoundary = RectangleUnion(modelPlanBoundary, sensorPlanBoundary);
                        modelElevationBoundary = RectangleUnion(modelElevationBoundary, sensorElevationBoundary);
                    }
                }

                // Monitoring points are checked only for a valid location; their size is not
                // checked.
                if (View.ShowMonitoringPoints)
                {
                    foreach (IMonitoringPointModelObject monitoringPoint in _model.MonitoringPointList)
                    {
                        if (!monitoringPoint.Location.IsValid)
                            continue;
                        /// Translarion from local to global system
                        BoxF monitoringPointBoundary = new BoxF(monitoringPoint.Bounds);
                        monitoringPointBoundary.Location += referencePoint.Location;

                        RectangleF monitoringPointPlanBoundary = monitoringPointBoundary.XYPlane;
                        RectangleF monitoringPointElevationBoundary = monitoringPointBoundary.XZPlane;

                        modelPlanBoundary = RectangleUnion(modelPlanBoundary, monitoringPointPlanBoundary);
                        modelElevationBoundary = RectangleUnion(modelElevationBoundary, monitoringPointElevationBoundary);
                    }
                }

                // The reference point passed on is already shifted into drawing coordinates, and
                // the returned box is used as given. Empty boxes are ignored.
                BoxF otherBoundary = ComputeOtherBoundary(referencePoint);
                if (!otherBoundary.IsEmpty)
                {
                    RectangleF otherPlanBoundary = otherBoundary.XYPlane;
                    RectangleF otherElevationBoundary = otherBoundary.XZPlane;
                    modelPlanBoundary = RectangleUnion(modelPlanBoundary, otherPlanBoundary);
                    modelElevationBoundary = RectangleUnion(modelElevationBoundary, otherElevationBoundary);
                }

                // X and length come from the plan rectangle's Left and Width, Y and width from its
                // Top and Height, and Z and height from the elevation rectangle's Top and Height.
                return new BoxF(modelPlanBoundary.Left, modelPlanBoundary.Top, modelElevationBoundary.Top,
                    modelPlanBoundary.Width, modelPlanBoundary.Height, modelElevationBoundary.Height);
            }

            return BoxF.Empty;
        }

        /// <summary>
        /// Base version adds nothing; an override may return an extra region to include in the
        /// boundary.
        /// </summary>
        protected virtual BoxF ComputeOtherBoundary(ReferencePoint referencePoint)
        {
            return BoxF.Empty;
        }

        /// <summary>
        /// Maps the location of the reference point to screen coordinates.
        /// </summary>
        /// <param name="screenVesselLocation"></param>
        /// <param name="referencePoint"></param>
        /// <param name="vesselSize"></param>
        /// <param name="screenVesselSize"></param>
        /// <returns>Screen location of the reference point</returns>
        private static PointF3D CalculateScreenReferencePoint(PointF3D screenVesselLocation, ReferencePoint referencePoint, SizeF3D vesselSize, SizeF3D screenVesselSize)
        {
            /// [0, 0, 0] in model coordinates maps to screenVesselLocation in screen coordinates
            return ConfigurationCalculation.VesselToScreen(screenVesselLocation, RefPointOrientation.Default,
                referencePoint.Location, vesselSize, screenVesselSize);
        }

        /// <summary>
        /// Inverse of ConvertItemMetersToPixels. The screen location is taken relative to the given
        /// screen reference point and its orientation, and the size is scaled from the screen
        /// vessel size back to VesselSize.
        /// </summary>
        private BoxF ConvertItemPixelsToMeters(PointF3D location, SizeF3D size, SizeF3D vesselSize, ReferencePoint referencePoint)
        {
            SizeF3D modelVesselSize = VesselSize;
            BoxF box = new BoxF(PointF3D.Empty, SizeF3D.Empty);

            box.Location = ConfigurationCalculation.ScreenToVessel(referencePoint.Location, referencePoint.Orientation, location, modelVesselSize, vesselSize);
            box.Size = ConfigurationCalculation.ScreenToVessel(size, modelVesselSize, vesselSize);
            return box;
        }

        /// <summary>
        /// Scales an item's location and size from the current VesselSize to the given screen
        /// vessel size, relative to the screen reference point and its orientation.
        /// </summary>
        private BoxF ConvertItemMetersToPixels(PointF3D location, SizeF3D size, SizeF3D screenVesselSize, ReferencePoint screenReferencePoint)
        {
            SizeF3D vesselSize = VesselSize;
            BoxF box = new BoxF(PointF3D.Empty, SizeF3D.Empty);

            box.Location = ConfigurationCalculation.VesselToScreen(screenReferencePoint.Location, screenReferencePoint.Orientation, location, vesselSize, screenVesselSize);
            box.Size = ConfigurationCalculation.VesselToScreen(size, vesselSize, screenVesselSize);
            return box;
        }

        /// <summary>
        /// Smallest rectangle covering both inputs. For example, (0,0,10,5) and (-2,1,3,3) give
        /// left -2, top 0, right 10 and bottom 5, which is (-2,0,12,5). A zero-size rectangle still
        /// widens the result to include its location.
        /// </summary>
        protected static RectangleF RectangleUnion(RectangleF rectangle1, RectangleF rectangle2)
        {
            RectangleF rectangle = new RectangleF();
            rectangle.Location = new PointF(
                    Math.Min(rectangle1.Left, rectangle2.Left),
                    Math.Min(rectangle1.Top, rectangle2.Top));
            rectangle.Size = new SizeF(
                    Math.Max(rectangle1.Right, rectangle2.Right) - rectangle.Left,
                    Math.Max(rectangle1.Bottom, rectangle2.Bottom) - rectangle.Top);
            return rectangle;
        }
        #endregion Delegate implementations

        public void SetControlProperties(string controlName, Point location, bool visible)
        {
            // The view is used through its ISubView interface; when no view has been assigned, the
            // call does nothing.
            ISubView subView = View;
            if (subView != null)
            {
                subView.SetControlProperties(controlName, location, visible);
            }
        }

        /// <summary>
        /// Builds a new ReferencePoint from the argument and sets only the new instance's Location,
        /// so the argument's Location is not assigned. Example: location (10,0,2), origin (5,5,0)
        /// and offset (0,0,1) give (15,5,3). An invalid model offset falls back to
        /// PointF3D.Default.
        /// </summary>
        private ReferencePoint AdjustReferencePointToVesselDrawing(ReferencePoint referencePoint, PointF3D vesselDrawingOrigo)
        {
            PointF3D modelOffset = _model.VesselModelOffset.IsValid ? _model.VesselModelOffset : PointF3D.Default;
            ReferencePoint modelRefPoint = new ReferencePoint(referencePoint);
            modelRefPoint.Location = modelRefPoint.Location + vesselDrawingOrigo + modelOffset;
            return modelRefPoint;
        }

        /// <summary>
        /// Model system to user system. When the two reference points are equal, the point is
        /// returned unchanged. Otherwise the arm is subtracted, X is negated when its axis is
        /// Negative, and Y and Z are negated when theirs are Postive. Example: model point (0,0,0),
        /// user point (10,2,0) with Y Postive, and candidate (15,5,1) give (5,-3,1).
        /// </summary>
        protected virtual PointF3D PointToUserReferencePointSystem(PointF3D candidate)
        {
            ReferencePoint userReferencePoint = ReferencePoint;
            if (!userReferencePoint.Equals(DataModel.ReferencePoint))
            {
                PointF3D distance = CalculateTranslationArm(DataModel.ReferencePoint.Location, userReferencePoint.Location);
                PointF3D location = new PointF3D(candidate.X - distance.X, candidate.Y - distance.Y, candidate.Z - distance.Z);
                RefPointOrientation orient = userReferencePoint.Orientation;

                return new PointF3D(
                    (orient.X == AxisOrientation.Negative) ? -location.X : location.X,
                    (userReferencePoint.Orientation.Y == AxisOrientation.Postive) ? -location.Y : location.Y,
                    (userReferencePoint.Orientation.Z == AxisOrientation.Postive) ? -location.Z : location.Z);
            }
            else
            {
                return candidate;
            }
        }

        /// <summary>
        /// User system to model system, the inverse of the method above: axes are flipped first,
        /// then the arm is added. Continuing the example, (5,-3,1) with Y Postive gives (5,3,1),
        /// and adding the arm gives (15,5,1).
        /// </summary>
        protected virtual PointF3D PointToVesselReferencePointSystem(PointF3D candidate)
        {
            ReferencePoint userReferencePoint = ReferencePoint;
            if (!userReferencePoint.Equals(DataModel.ReferencePoint))
            {
                PointF3D translationArm = CalculateTranslationArm(DataModel.ReferencePoint.Location, userReferencePoint.Location);
                PointF3D userLocation = new PointF3D(
                    (userReferencePoint.Orientation.X == AxisOrientation.Negative) ? -candidate.X : candidate.X,
                    (userReferencePoint.Orientation.Y == AxisOrientation.Postive) ? -candidate.Y : candidate.Y,
                    (userReferencePoint.Orientation.Z == AxisOrientation.Postive) ? -candidate.Z : candidate.Z);

                return new PointF3D(
                    userLocation.X + translationArm.X,
                    userLocation.Y + translationArm.Y,
                    userLocation.Z + translationArm.Z);
            }
            else
            {
                return candidate;
            }
        }

        /// <summary>
        /// Offset from the model's reference point to the user's. For example, user (10,2,0) minus
        /// model (0,0,0) gives (10,2,0).
        /// </summary>
        private static PointF3D CalculateTranslationArm(PointF3D defaultArm, PointF3D userArm)
        {
            return userArm - defaultArm;
        }

        #region Layer/Shape handling

        /// <summary>
        /// Reuses an existing layer with this name and creates one only when missing, so repeated
        /// loads share one layer per name.
        /// </summary>
        private IConfigurationLayer<IConfigurationScreenObject> RetrieveOrCreateLayer(string layerName)
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = View.GetSecondaryLayer(layerName);
            if (layer == null)
            {
                layer = View.CreateSecondaryLayer(layerName);
            }
            return layer;
        }

        /// <summary>
        /// Both the sensor and equipment layers are prepared here because equipment items go into
        /// either one, and each layer's visibility follows the view's current flag.
        /// </summary>
        protected virtual void LoadEquipment()
        {
            IConfigurationLayer<IConfigurationScreenObject> layerSensor = RetrieveOrCreateLayer(SENSOR_LAYER_NAME);
            layerSensor.Visible = View.ShowSensors;
            IConfigurationLayer<IConfigurationScreenObject> layerEquipment = RetrieveOrCreateLayer(EQUIPMENT_LAYER_NAME);
            layerEquipment.Visible = View.ShowEquipment;

            foreach (IEquipmentModelObject item in _model.EquipmentList)
            {
                // The base filter returns false, so nothing is skipped unless a derived controller
                // overrides it.
                if (FilterEquipmentItem(item.EquipmentType))
                {
                    continue;
                }
                IEquipmentViewObject equipmentViewObject = null;
                PointF3D location = PointF3D.Empty;
                
                // Model locations are stored in the model's reference system and displayed in the
                // user's.
                location = PointToUserReferencePointSystem(item.Location);

                equipmentViewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(
                    item.EquipmentType, item.Id, item.Name, location, item.Size, item.Direction);
                // GNSS antenna items are expected to be GnssAntennaModelObject instances;
                // otherwise the cast gives null and the loop throws. Secondary antennas are added
                // to the sensor layer before their primary and are linked to the primary view
                // object.
                if (item.EquipmentType == EquipmentType.GnssAntenna)
                {
                    GnssAntennaModelObject gnssModelObject = item as GnssAntennaModelObject;
                    foreach (GnssSecondaryAntennaModelObject secondaryAntenna in gnssModelObject.SecondaryAntennas)
                    {
                        location = PointToUserReferencePointSystem(secondaryAntenna.Location);
                        GnssSecondaryAntennaViewObject gnssSecondaryAntenna = new GnssSecondaryAntennaViewObject(
                            location, secondaryAntenna.Id, secondaryAntenna.Name, equipmentViewObject as GnssAntennaViewObject, 
                            secondaryAntenna.BaselineLength, secondaryAntenna.HeadingOffset, secondaryAntenna.HeightDifference);
                        gnssSecondaryAntenna.BeamMounted = secondaryAntenna.BeamMounted;
                        layerSensor.AddItem(EquipmentScreenObjectFactory.CreateEquipment(gnssSecondaryAntenna, false));
                    }
                }
                // Satcom, GnssAntenna and Sveipesone items go on the sensor layer; every other
                // type goes on the equipment layer.
                if((item.EquipmentType == EquipmentType.Satcom || item.EquipmentType == EquipmentType.GnssAntenna
                    || item.EquipmentType == EquipmentType.Sveipesone))
                {
                    layerSensor.AddItem(EquipmentScreenObjectFactory.CreateEquipment(equipmentViewObject, false));
                }
                else
                {
                    layerEquipment.AddItem(EquipmentScreenObjectFactory.CreateEquipment(equipmentViewObject, false));
                }
            }
        }

        /// <summary>
        /// The view's nav reference point is always updated. The extra marker depends on the
        /// product: with IMU support it keeps its own type on the equipment layer; for MRC it is a
        /// GnssAntenna labelled "CG" on the equipment layer; otherwise it is a GnssAntenna with a
        /// fixed 5,5,2 size on the sensor layer.
        /// </summary>
        protected virtual void LoadNavigationReferencePoint()
        {
            IConfigurationLayer<IConfigurationScreenObject> layerSensor = RetrieveOrCreateLayer(SENSOR_LAYER_NAME);
            layerSensor.Visible = View.ShowSensors;
            IConfigurationLayer<IConfigurationScreenObject> layerEquipment = RetrieveOrCreateLayer(EQUIPMENT_LAYER_NAME);
            layerEquipment.Visible = View.ShowEquipment;

            if (_model.NavReferencePoint != null)
            {
                IEquipmentModelObject item = _model.NavReferencePoint;

                PointF3D navLocation = PointToUserReferencePointSystem(item.Location);
                View.UpdateNavigationReferencePoint(item.Id, item.Name, item.EquipmentType, navLocation, item.Size);

                if (TaltezoProductUtils.SupportsIMU(Product))
                {
                    IEquipmentViewObject equipmentViewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(
                        item.EquipmentType, item.Id, item.Name, navLocation, item.Size, item.Direction);
                    layerEquipment.AddItem(EquipmentScreenObjectFactory.CreateEquipment(equipmentViewObject, false));
                }
                else if (TaltezoProductUtils.IsMrc(Product))
                {
                    IEquipmentViewObject equipmentViewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(
                        EquipmentType.GnssAntenna, item.Id, "CG", navLocation, item.Size, item.Direction);
                    layerEquipment.AddItem(EquipmentScreenObjectFactory.CreateEquipment(equipmentViewObject, false));
                }
                else
                {
                    IEquipmentViewObject equipmentViewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(
                        EquipmentType.GnssAntenna, item.Id, item.Name, navLocation, new SizeF3D(5, 5, 2), item.Direction);
                    layerSensor.AddItem(EquipmentScreenObjectFactory.CreateEquipment(equipmentViewObject, false));
                }
            }
        }

        /// <summary>
        /// Every monitoring point is shown as MonitoringPointType.MonitoringPoint with no linked
        /// sensor view object, at its location converted into the user's system.
        /// </summary>
        protected virtual void LoadMonitoringPoints()
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = RetrieveOrCreateLayer(MONITORING_POINT_LAYER_NAME);
            layer.Visible = View.ShowMonitoringPoints;

            foreach (IMonitoringPointModelObject item in _model.MonitoringPointList)
            {
                PointF3D location = PointToUserReferencePointSystem(item.Location);

                IMonitoringPointViewObject monitoringPointViewObject = MonitoringPointViewObjectFactory.Instance.CreateMonitoringPoint(
                    MonitoringPointType.MonitoringPoint, item.Id, item.Name, location, item.Size, (ISensorViewObject)null);
                layer.AddItem(MonitoringPointScreenObjectFactory.CreateMonitoringPoint(monitoringPointViewObject, false));
            }
        }

        /// <summary>
        /// Unlike LoadEquipment, every unfiltered sensor, including GNSS secondary antennas, goes
        /// on the sensor layer.
        /// </summary>
        protected virtual void LoadSensors()
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = RetrieveOrCreateLayer(SENSOR_LAYER_NAME);
            layer.Visible = View.ShowSensors;

            foreach (IEquipmentModelObject item in _model.SensorList)
            {
                if (FilterEquipmentItem(item.EquipmentType))
                {
                    continue;
                }
                IEquipmentViewObject equipmentViewObject = null;
                PointF3D location = PointF3D.Empty;
                
                location = PointToUserReferencePointSystem(item.Location);

                equipmentViewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(
                    item.EquipmentType, item.Id, item.Name, location, item.Size, item.Direction);
                if (item.EquipmentType == EquipmentType.GnssAntenna)
                {
                    // Same requirement as in LoadEquipment: a GnssAntenna sensor must be a
                    // GnssAntennaModelObject for the secondary antenna loop to run.
                    GnssAntennaModelObject gnssModelObject = item as GnssAntennaModelObject;
                    foreach (GnssSecondaryAntennaModelObject secondaryAntenna in gnssModelObject.SecondaryAntennas)
                    {
                        location = PointToUserReferencePointSystem(secondaryAntenna.Location);
                        GnssSecondaryAntennaViewObject gnssSecondaryAntenna = new GnssSecondaryAntennaViewObject(
                            location, secondaryAntenna.Id, secondaryAntenna.Name, equipmentViewObject as GnssAntennaViewObject, 
                            secondaryAntenna.BaselineLength, secondaryAntenna.HeadingOffset, secondaryAntenna.HeightDifference);
                        gnssSecondaryAntenna.BeamMounted = secondaryAntenna.BeamMounted;
                        layer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(gnssSecondaryAntenna, false));
                    }
                }
                layer.AddItem(EquipmentScreenObjectFactory.CreateEquipment(equipmentViewObject, false));
            }
        }

        /// <summary>
        /// Hook for derived controllers; returning true hides that equipment type from both the
        /// equipment and sensor loads.
        /// </summary>
        protected virtual bool FilterEquipmentItem(EquipmentType type)
        {
            return false;
        }

        /// <summary>
        /// Only toggles an existing layer; before the Load methods have created it, the event has
        /// no effect. The view's show flags read in ComputeVesselBoundary are not changed here.
        /// </summary>
        private void OnShowHideEquipment(object sender, ShowHideItemsEventArgs e)
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = _view.GetSecondaryLayer(EQUIPMENT_LAYER_NAME);
            if (layer != null)
            {
                layer.Visible = e.Show;
            }
        }

        /// <summary>
        /// Same pattern for the sensor layer, which also holds GNSS, Satcom and Sveipesone
        /// equipment and the nav reference point marker for products that neither support IMU nor
        /// are MRC.
        /// </summary>
        private void OnShowHideSensors(object sender, ShowHideItemsEventArgs e)
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = _view.GetSecondaryLayer(SENSOR_LAYER_NAME);
            if (layer != null)
            {
                layer.Visible = e.Show;
            }
        }

        /// <summary>
        /// Same pattern for the monitoring point layer, which is created only by
        /// LoadMonitoringPoints.
        /// </summary>
        private void OnShowHideMonitoringPoints(object sender, ShowHideItemsEventArgs e)
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = _view.GetSecondaryLayer(MONITORING_POINT_LAYER_NAME);
            if (layer != null)
            {
                layer.Visible = e.Show;
            }
        }
        #endregion

        #endregion
    }
}

/*
 * Fills a vessel model with dimensions, shape, reference point, proximity limit and equipment,
 * read either from a configuration server or from a target, and then pushes that data into the
 * view. The controller also answers the view's layout events. For a given pixels-per-meter
 * relation, it writes vessel bounds, reference point, proximity limit and cache bounds into the
 * event arguments, computed from the model. Assigning View attaches these handlers and the
 * meters-to-pixels converter, which is why the constructor sets View first. After the first
 * successful load, Initialized becomes true and VesselInitialized is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;

using Taltezo.Services;
using Taltezo.Services.Utils;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.Network;

namespace Taltezo.HmiLib.VesselShape.Controller
{
    public class CustomVesselController
    {
        private ICustomVesselView _view;
        private ICustomVesselModel _model;
        private bool _modelLoaded;
        private bool _initialized;

        /// <summary>
        /// NaN means no limit was set before the model loaded. A value set earlier is held here and
        /// copied into the model after a successful load.
        /// </summary>
        private float _proximityLimit = float.NaN;

        public event EventHandler VesselInitialized;

        public CustomVesselController(ICustomVesselView view, ICustomVesselModel model)
        {
            View = view;
            Model = model;
            _initialized = false;
        }


        /// <summary>
        /// Gets the view that the controller use.
        /// </summary>
        protected ICustomVesselView View
        {
            get { return _view; }
            set
            {
                _view = value;

                // From here on, the view obtains its layout values by raising these events and
                // calling the conversion delegate, and this controller fills them in.
                _view.VesselScreenLayoutRecalculate += new EventHandler<RecalculateVesselBoundsEventArgs>(OnVesselScreenLayoutRecalculate);
                _view.ReferencePointScreenLayoutRecalculate += new EventHandler<ReferencePointLayoutEventArgs>(OnReferencePointRecalculate);
                _view.ProximityLimitRecalculate += new EventHandler<RecalculateProximityLimitEventArgs>(OnProximityLimitRecalculate);
                _view.VesselCacheLayoutRecalculate += new EventHandler<RecalculateVesselBoundsEventArgs>(OnVesselCacheLayoutRecalculate);
                _view.ConvertItemMetersToPixels = new ConfigurationDelegates.PixelConversion(ConvertItemMetersToPixelsForwarder);
            }
        }

        /// <summary>
        /// Gets the model that the controller use.
        /// </summary>
        protected ICustomVesselModel Model
        {
            get { return _model; }
            set { _model = value; }
        }


        /// <summary>
        /// Gets a value indicating whether the configuration client has initialized.
        /// </summary>
        public bool Initialized
        {
            get { return _initialized; }
            private set
            {
                // Only a change from false to true is acted on, so VesselInitialized is raised at
                // most once per controller. Setting false does nothing.
                if (value && _initialized != value)
                {
                    _initialized = value;
                    OnVesselInitialized(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the collision radius around the vessel.
        /// </summary>
        public float ProximityLimit
        {
            get
            {
                // Before a successful load, the limit lives in _proximityLimit. Afterwards, the
                // model holds it.
                if (_modelLoaded)
                {
                    return Model.ProximityLimit;
                }
                else
                {
                    return _proximityLimit;
                }
            }
            set
            {
                if (_modelLoaded)
                {
                    // The view is redrawn only when a loaded model's limit actually changes.
                    if (Model.ProximityLimit != value)
                    {
                        Model.ProximityLimit = value;
                        View.UpdateProximityLimit(Model.ProximityLimit);
                    }
                }
                else
                {
                    _proximityLimit = value;
                }
            }
        }

        /// <summary>
        /// Load configuration information from vessel's PICD.
        /// </summary>
        /// <param name="product">Indicates if the Controller should retrieve Navigator or DAP configurations.</param>
        /// <param name="ipAddress">Vessel's ip address.</param>
        /// <param name="port">Vessel's port number.</param>
        /// <returns>True if load in process successful.</returns>
        public bool LoadFromServer(TaltezoProduct product, string ipAddress, ushort port)
        {
            // Reset first, so that a failed reload leaves the controller treating the model as not
            // loaded. ProximityLimit then reads and writes the local field again.
            _modelLoaded = false;

            IPAddress ipAddr = IPAddressUtil.Parse(ipAddress);

            PicdConnectionInfo picdInfo = new PicdConnectionInfo(ipAddr, port);
            // If Init fails, no context is read, _modelLoaded stays false and the method returns
            // false.
            if (ConfigWrapper.Instance.Init(picdInfo))
            {
                ConfigContext vesselContext = RetrieveVesselContext(ConfigWrapper.Instance);

                if (vesselContext != null)
                {
                    bool vesselResult = false;
                    bool equipmentResult = false;

                    // Fetch equipment list
                    ConfigContext equipmentContext = RetrieveEquipmentContext(ConfigWrapper.Instance, vesselContext);
                    if (equipmentContext != null)
                    {
                        // Equipment is required. If the Equipment context is missing,
                        // equipmentResult stays false and the whole load fails even when the
                        // vessel itself loads.
                        equipmentResult = Model.LoadEquipmentObjects(equipmentContext, product);
                    }

                    // Fetch vessel geometry
                    ConfigContext geometryContext = RetrieveVesselGeometry(ConfigWrapper.Instance, vesselContext);

                    if (geometryContext != null)
                    {
                        vesselResult = Model.LoadVessel(geometryContext, ipAddress);
                    }
                    else
                    {
                        // Without a Geometry sub-context, the vessel is loaded from the Vessel
                        // context itself.
                        vesselResult = Model.LoadVessel(vesselContext, ipAddress);
                    }
                    _modelLoaded = (vesselResult && equipmentResult);
                }
            }
            // Close runs whether or not Init succeeded and whether or not any context was found.
            ConfigWrapper.Instance.Close();

            if (_modelLoaded)
            {
                // A limit set before loading overrides the value the model just loaded.
                if (!float.IsNaN(_proximityLimit))
                {
                    Model.ProximityLimit = _proximityLimit;
                }
                // Load fills the view before Initialized raises VesselInitialized, so handlers of
                // that event see a populated view.
                Load();
                Initialized = true;
            }

            return _modelLoaded;
        }

        /// <summary>
        /// Load configuration information from a target configuration interface.
        /// </summary>
        /// <param name="product">Indicates if the Controller should retrieve Navigator or DAP configurations.</param>
        /// <param name="ipAddress">Vessel's ip address.</param>
        /// <param name="target">Target to use when fetching objects.</param>
        /// <returns>True if load in process successful.</returns>
        public bool LoadFromTarget(TaltezoProduct product, string ipAddress, Taltezo.HmiLib.Models.DataEntities.ITarget target)
        {
            bool vesselResult = false;
            bool equipmentResult = false;

            // Follows the same rule as LoadFromServer: both equipment and vessel must load for the
            // model to count as loaded. Here both are read from the target directly.
            equipmentResult = this.Model.LoadEquipmentObjects(target, product);
            vesselResult = Model.LoadVessel(target, ipAddress);

            _modelLoaded = (vesselResult && equipmentResult);

            if (_modelLoaded)
            {
                if (!float.IsNaN(_proximityLimit))
                {
                    Model.ProximityLimit = _proximityLimit;
                }
                Load();
                Initialized = true;
            }

            return _modelLoaded;
        }

        // CR 2692
        public void Clear()
        {
            View.Clear();
        }

        #region Private methods -- begin

        /// <summary>
        /// Finds the Vessel context under the configuration root. The Geometry and Equipment
        /// lookups then search beneath this context.
        /// </summary>
        private static ConfigContext RetrieveVesselContext(Config configuration)
        {
            var rootContext = configuration.RootContext;
            return configuration.GetContextByName("Vessel", rootContext);
        }

        private static ConfigContext RetrieveVesselGeometry(Config configuration, ConfigContext vesselContext)
        {
            return configuration.GetContextByName("Geometry", vesselContext);
        }

        private static ConfigContext RetrieveEquipmentContext(Config configuration, ConfigContext vesselContext)
        {
            return configuration.GetContextByName("Equipment", vesselContext);
        }

        /// <summary>
        /// Rebuilds the view from the model: clear, then vessel size and shape, reference point,
        /// proximity limit, and finally one screen object per equipment item. It is called only
        /// after a successful load, because it reads the model's reference point and equipment
        /// list.
        /// </summary>
        protected void Load()
        {
            View.Clear();

            // Update vessel specification
            View.UpdateVesselSpecification(Model.LOA, Model.Beam, Model.Height, Model.VesselShape);

            // Update reference point
            View.UpdateReferencePoint(Model.ReferencePoint.Location);

            // Update proximity limit.
            View.UpdateProximityLimit(Model.ProximityLimit);

            // Update equipments.
            IEquipmentViewObject viewObject;
            foreach (IEquipmentModelObject modelObject in _model.EquipmentList)
            {
                // Each model item is turned into a view object by the factory and then wrapped in
                // a screen object before it is added to the view.
                viewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(
                    modelObject.EquipmentType,
                    modelObject.Id,
                    modelObject.Name,
                    modelObject.Location,
                    modelObject.Size,
                    modelObject.Direction
                );

                // Objects are initially loaded with mouse over set to false.
                this.View.AddEquipmentObject(EquipmentScreenObjectFactory.CreateEquipment(viewObject, false));
            }
        }

        protected void OnVesselInitialized(EventArgs e)
        {
            if (VesselInitialized != null)
            {
                VesselInitialized(this, e);
            }
        }

        private BoxF ConvertItemMetersToPixelsForwarder(PointF3D location, SizeF3D size)
        {
            // Maps the view's 2D vessel size onto a 3D size: screen width becomes vessel length,
            // screen height becomes beam, and height is zero.
            SizeF3D converted = new SizeF3D()
            {
                Length = View.VesselSize.Width,
                Width = View.VesselSize.Height,
                Height = 0.0f
            };
            return ConvertItemMetersToPixels(location, size, converted, View.ReferencePoint);
        }

        private BoxF ConvertItemMetersToPixels(PointF3D location, SizeF3D size, SizeF3D screenVesselSize, PointF3D screenReferencePoint)
        {
            // Scales from the vessel shape's world size to the screen vessel size. The location is
            // placed relative to the screen reference point with the default orientation, while
            // the size is only scaled.
            SizeF3D worldVesselSize = Model.VesselShape.VesselWorldSize;
            BoxF item = new BoxF(PointF3D.Empty, SizeF3D.Empty)
            {
                Location = ConfigurationCalculation.VesselToScreen(screenReferencePoint, RefPointOrientation.Default, location, worldVesselSize, screenVesselSize),
                Size = ConfigurationCalculation.VesselToScreen(size, worldVesselSize, screenVesselSize)
            };

            return item;
        }

        /// <summary>
        /// Computes, in meters, the box enclosing the hull, the proximity margin and every
        /// equipment item whose location and size are valid. The hull starts at the origin as LOA
        /// by Beam in the XY plane and LOA by Height in the XZ plane.
        /// </summary>
        private BoxF ComputeVesselBoundary(PointF3D vesselModelOrigo)
        {
            PointF3D quantity = new PointF3D(0.0f, 0.0f, 0.0f);

            if (_model != null)
            {
                // Adjust reference point with respect to vessel model origo
                ReferencePoint referencePoint = AdjustReferencePointToVesselDrawing(Model.ReferencePoint, vesselModelOrigo);
                SizeF3D vesselSize = new SizeF3D(Model.LOA, Model.Beam, Model.Height);
                RectangleF baseXYPlane = new RectangleF(0.0f, 0.0f, vesselSize.Length, vesselSize.Width);
                RectangleF baseXZPlane = new RectangleF(0.0f, 0.0f, vesselSize.Length, vesselSize.Height);

                // adjust value with respect collision radius
                if (Model.ProximityLimit > 0.0f)
                {
                    // Inflate grows every side by the limit. For example, LOA 100, Beam 20 and
                    // limit 5 turn the XY plane into (-5, -5) with size 110 by 30.
                    baseXYPlane.Inflate(Model.ProximityLimit, Model.ProximityLimit);
                    baseXZPlane.Inflate(Model.ProximityLimit, Model.ProximityLimit);

                    quantity.X += Model.ProximityLimit;
                    quantity.Y += Model.ProximityLimit;
                    quantity.Z += Model.ProximityLimit;
                }


                List<IEquipmentModelObject> everything = new List<IEquipmentModelObject>(Model.EquipmentList);

                // Includes the equipments.
                foreach (IEquipmentModelObject currentItem in everything)
                {
                    if (currentItem.Location.IsValid && currentItem.Size.IsValid)
                    {
                        BoxF box = new BoxF(currentItem.Bounds);
                        // Equipment bounds are relative to the reference point, so they are
                        // shifted by the adjusted reference location before the union is taken.
                        box.Location += referencePoint.Location;

                        RectangleF xyItem = box.XYPlane;
                        RectangleF xzItem = box.XZPlane;

                        RectangleF xyTemp = baseXYPlane;
                        RectangleF xzTemp = baseXZPlane;

                        baseXYPlane = RectangleUnion(baseXYPlane, xyItem);
                        baseXZPlane = RectangleUnion(baseXZPlane, xzItem);

                        PointF deltaXYPlane = RectangleDelta(xyTemp, baseXYPlane);
                        PointF deltaXZPlane = RectangleDelta(xzTemp, baseXZPlane);

                        quantity.X = quantity.X + deltaXYPlane.X;
                        quantity.Y = quantity.Y + deltaXYPlane.Y;
                        quantity.Z = quantity.Z + deltaXZPlane.Y;
                    }
                }

                // The X and Y origin and the length and width come from the XY plane. Z comes from
                // the XZ plane's Top, and the height from its Height.
                return new BoxF(baseXYPlane.Left, baseXYPlane.Top, baseXZPlane.Top, baseXYPlane.Width, baseXYPlane.Height, baseXZPlane.Height);
            }

            // With no model, the boundary is BoxF.Empty.
            return BoxF.Empty;
        }

        protected static RectangleF RectangleUnion(RectangleF rectangle1, RectangleF rectangle2)
        {
            RectangleF result = new RectangleF();
            // Builds the smallest rectangle covering both inputs. For example, (0, 0, 10, 10) and
            // (5, -2, 10, 4) give a left-top of (0, -2), a right of 15 and a bottom of 10, so the
            // result is (0, -2, 15, 12).
            result.Location = new PointF(Math.Min(rectangle1.Left, rectangle2.Left), Math.Min(rectangle1.Top, rectangle2.Top));
            result.Size = new SizeF(
            Math.Max(rectangle1.Right, rectangle2.Right) - result.Left,
            Math.Max(rectangle1.Bottom, rectangle2.Bottom) - result.Top);
            return result;
        }

        protected static PointF RectangleDelta(RectangleF rectangle1, RectangleF rectangle2)
        {
            // Returns how far the second rectangle's left-top corner lies from the first's. A
            // negative value means the second rectangle extends further left or up.
            return new PointF(rectangle2.Left - rectangle1.Left, rectangle2.Top - rectangle1.Top);
        }

        private void OnVesselScreenLayoutRecalculate(object sender, RecalculateVesselBoundsEventArgs e)
        {
            PointF3D origo = new Taltezo.HmiLib.VesselShape.Common.PointF3D(0.0f, 0.0f, 0.0f);
            // Covers the hull only, at the origin, scaled per axis: LOA by the length relation,
            // Beam by the width relation and Height by the height relation. For example, LOA 100
            // at 2 pixels per meter gives a length of 200.
            SizeF3D vesselSize = new SizeF3D(this.Model.LOA * e.PixelMeterRelation.Length, this.Model.Beam * e.PixelMeterRelation.Width, this.Model.Height * e.PixelMeterRelation.Height);
            e.VesselBounds = new BoxF(origo, vesselSize);
        }

        private void OnReferencePointRecalculate(object sender, ReferencePointLayoutEventArgs e)
        {
            if (_model == null)
            {
                // Without a model, the view gets PointF3D.Default as the reference point.
                e.ReferencePoint = PointF3D.Default;
                return;
            }

            SizeF3D worldVesselSize = Model.VesselShape.VesselWorldSize;
            ReferencePoint vesselRef = AdjustReferencePointToVesselDrawing(Model.ReferencePoint, e.VesselModelOrigo);
            // Converts the reference point, shifted into drawing coordinates, to screen space
            // inside the bounds the view supplied, using the reference point's own orientation and
            // the vessel shape's world size.
            PointF3D referencePoint = ConfigurationCalculation.VesselToScreen(e.VesselBounds.Location, vesselRef.Orientation, vesselRef.Location, worldVesselSize, e.VesselBounds.Size);

            e.ReferencePoint = referencePoint;
        }

        private void OnProximityLimitRecalculate(object sender, RecalculateProximityLimitEventArgs e)
        {
            // Only the length relation is used, so the limit becomes a single pixel distance. For
            // example, 5 m at 3 pixels per meter gives 15.
            e.ProximityLimit = Model.ProximityLimit * e.PixelMeterRelation.Length;
        }

        private void OnVesselCacheLayoutRecalculate(object sender, RecalculateVesselBoundsEventArgs e)
        {
            // Unlike the screen layout handler, the cache bounds include the proximity margin and
            // the equipment. Both location and size are scaled per axis.
            BoxF box = ComputeVesselBoundary(e.VesselModelOrigo);
            PointF3D location = new PointF3D(box.Location.X * e.PixelMeterRelation.Length, box.Location.Y * e.PixelMeterRelation.Width, box.Location.Z * e.PixelMeterRelation.Height);
            SizeF3D size = new SizeF3D(box.Size.Length * e.PixelMeterRelation.Length, box.Size.Width * e.PixelMeterRelation.Width, box.Size.Height * e.PixelMeterRelation.Height);

            e.VesselBounds = new BoxF(location, size);
        }

        private ReferencePoint AdjustReferencePointToVesselDrawing(ReferencePoint referencePoint, PointF3D vesselDrawingOrigo)
        {
            ReferencePoint result = new ReferencePoint(referencePoint);
            // Works on a new ReferencePoint built from the model's one. Its location is shifted by
            // the drawing origin plus the model's VesselModelOffset.
            result.Location = result.Location + vesselDrawingOrigo + this._model.VesselModelOffset;
            return result;
        }

        #endregion Private methods -- end
    }
}

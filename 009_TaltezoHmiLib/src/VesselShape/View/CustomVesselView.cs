/*
 * Draws a vessel outline and its equipment items through a top-view projection, either straight
 * onto the caller's Graphics or from a prebuilt bitmap. Layout numbers come from outside: each
 * recalculation raises events whose handlers fill in screen bounds, the reference point and the
 * proximity limit on the event args, and the results are written back onto the vessel shape.
 * UpdateVesselSpecification creates the shape, and nearly everything else does nothing while it is
 * null. Most setters that change what is drawn end by calling UpdateBitmapCache, which rebuilds
 * the bitmap when UseCache is on, so a later Paint reflects the change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;

namespace Taltezo.HmiLib.VesselShape.View
{
    public class CustomVesselView : ICustomVesselView, IDisposable
    {
        /// <summary>
        /// Equipment keyed by its Id; an item whose Id is already present is not added again.
        /// </summary>
        private readonly Dictionary<int, IEquipmentScreenObject> _equipment;
        private IVesselShapeImplementation _vesselImplementation;

        private readonly IVesselProjection _vesselProjection;

        /// <summary>
        /// Starts at 1:1:1 and is passed into every layout event so handlers can scale metres to
        /// pixels.
        /// </summary>
        private SizeF3D _pixelToMeterRelation;

        /// <summary>
        /// Offset, the negated cache-layout location, used to translate drawing into the bitmap and
        /// to place the bitmap back when painting.
        /// </summary>
        private PointF3D _bitmapVesselLocation;
        private Bitmap _bitmapCache;
        private bool _useBitmapCache;
        private bool _disposed;

        #region C'Tor
        public CustomVesselView()
        {
            _equipment = new Dictionary<int, IEquipmentScreenObject>();

            // Only a top projection is used, which is why VesselBounds asks the shape for its Top
            // region.
            _vesselProjection = new VesselTopProjection();
            _pixelToMeterRelation = new SizeF3D(1f, 1f, 1f);
        }

        ~CustomVesselView()
        {
            // Passes false so the bitmap, shape and equipment are not touched from the finalizer.
            Dispose(false);
        }
        #endregion

        #region Events

        public event EventHandler<RecalculateVesselBoundsEventArgs> VesselScreenLayoutRecalculate;

        public event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;

        public event EventHandler<RecalculateProximityLimitEventArgs> ProximityLimitRecalculate;

        public event EventHandler<RecalculateVesselBoundsEventArgs> VesselCacheLayoutRecalculate;
        #endregion

        #region ICustomVesselView Members

        /// <summary>
        /// Gets the boundaries of the Vessel in pixel coordinates of the Vessel's image.
        /// </summary>
        /// <value>The vessel image bounds.</value>
        public PointF[] VesselBounds
        {
            // Returns a clone so callers can change the points without altering the shape's
            // region.
            get { return (PointF[]) VesselShape.Region(ViewMode.Top).Clone(); }
        }

        /// <summary>
        /// Gets the size of the Vessel in meters.
        /// </summary>
        /// <value>The size of the Vessel.</value>
        public SizeF VesselSize
        {
            get
            {
                if(VesselShape != null)
                {
                    return VesselShape.VesselScreenBounds.Size.XYPlane;
                }

                return SizeF.Empty;
            }

            protected set
            {
                if(VesselShape != null)
                {
                    // Places the bounds at the origin with zero depth, then rebuilds the bitmap
                    // without refreshing the shape's own cache.
                    VesselShape.VesselScreenBounds = new BoxF(0f, 0f, 0f, value.Width, value.Height, 0f);
                    UpdateBitmapCache(false);
                }
            }
        }

        /// <summary>
        /// Gets the reference point.
        /// </summary>
        /// <value>The reference point.</value>
        public PointF3D ReferencePoint { get; protected set; }

        /// <summary>
        /// Gets or sets the pixel to meter relation.
        /// </summary>
        /// <value>The pixel to meter relation.</value>
        public SizeF3D PixelToMeterRelation
        {
            get { return _pixelToMeterRelation; }
            set
            {
                // Only a real change triggers the full relayout, so setting the same value again
                // raises no events.
                if(_pixelToMeterRelation != value)
                {
                    _pixelToMeterRelation = value;
                    RecalculateVesselOnScreen();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the cache.
        /// </summary>
        /// <value><c>true</c> if use cache; otherwise, <c>false</c>.</value>
        public bool UseCache
        {
            get { return _useBitmapCache; }
            set
            {
                if(_useBitmapCache != value)
                {
                    _useBitmapCache = value;

                    // Turning the cache on rebuilds it including the shape's cache; turning it off
                    // leaves the old bitmap alone, and Paint then ignores it.
                    if(_useBitmapCache)
                    {
                        UpdateBitmapCache(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the item meters to pixels.
        /// </summary>
        /// <value>The item meters to pixels.</value>
        public ConfigurationDelegates.PixelConversion ConvertItemMetersToPixels
        {
            protected get; set;
        }

        public Color VesselForegroundColour
        {
            get
            {
                if(VesselShape != null)
                {
                    return VesselShape.ForegroundColour;
                }

                return Color.Black;
            }
            set
            {
                // A changed colour needs the bitmap redrawn; an unchanged value or a missing shape
                // does nothing.
                if(VesselShape != null && VesselShape.ForegroundColour != value)
                {
                    VesselShape.ForegroundColour = value;
                    UpdateBitmapCache(false);
                }
            }
        }

        public Color VesselBackgroundColour
        {
            get
            {
                if(VesselShape != null)
                {
                    return VesselShape.BackgroundColour;
                }

                return Color.Black;
            }
            set
            {
                if(VesselShape != null && VesselShape.BackgroundColour != value)
                {
                    VesselShape.BackgroundColour = value;
                    UpdateBitmapCache(false);
                }
            }
        }

        public bool PaintLostIndicator
        {
            // Reports true when there is no shape.
            get { return (VesselShape == null || VesselShape.PaintLostIndicator); }
            set
            {
                if(VesselShape != null && VesselShape.PaintLostIndicator != value)
                {
                    VesselShape.PaintLostIndicator = value;
                    UpdateBitmapCache(false);
                }
            }
        }

        public PointF AnchorPoint
        {
            get
            {
                if(VesselShape != null)
                {
                    return VesselShape.AnchorPoint.XYPlane;
                }

                return PointF.Empty;
            }
        }

        public PointF3D VesselModelOrigo
        {
            get{
            	if (VesselShape!=null)
		        {
		            return VesselShape.VesselOrigo;
		        }
                return PointF3D.Empty;
            }
        }

        /// <summary>
        /// Paints the vessel, using the specified graphics context.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        public void Paint(Graphics g)
        {
            if(VesselShape != null)
            {
                if(UseCache)
                {
                    // A bitmap may be missing when the cache was enabled before a shape existed,
                    // so it is built on first paint.
                    if(_bitmapCache == null)
                    {
                        UpdateBitmapCache(true);
                    }

                    Point location = Point.Round(_bitmapVesselLocation.XYPlane);

                    // Drawn at the negated offset, so the bitmap's top-left corner lands on the
                    // cache-layout location. Example: a location of (-10, -5) gives an offset of
                    // (10, 5) and the image is drawn at (-10, -5).
                    g.DrawImageUnscaled(_bitmapCache, -location.X, -location.Y);
                }
                else
                {
                    // Without a cache the vessel is drawn first and the equipment after it, so
                    // items appear on top of the hull.
                    PaintVessel(g);
                    PaintEquipment(g);
                }
            }
        }

        /// <summary>
        /// Adds a configuration screen item.
        /// </summary>
        /// <param name="equipment">The configuration screen item.</param>
        public void AddEquipmentObject(IEquipmentScreenObject equipment)
        {
            if(!_equipment.ContainsKey(equipment.Id))
            {
                // The conversion delegate is handed over only here; setting
                // ConvertItemMetersToPixels later does not pass the new value to items already in
                // the collection.
                equipment.ConvertMetersToPixels = ConvertItemMetersToPixels;
                
                // The item's own cache is turned off because this view draws it, either directly
                // or into its own bitmap.
                equipment.UseCache = false;
                _equipment.Add(equipment.Id, equipment);

                UpdateBitmapCache(false);
            }
        }

        /// <summary>
        /// Updates the vessel specification.
        /// </summary>
        /// <param name="loa">The loa.</param>
        /// <param name="beam">The beam.</param>
        /// <param name="depth">The depth.</param>
        /// <param name="vesselShape">The vessel shape.</param>
        public void UpdateVesselSpecification(float loa, float beam, float depth,
                                              IVesselShapeSpecification vesselShape)
        {
            try
            {
                // A specification that throws VesselSpecificationException is replaced by a basic
                // shape, so a shape always exists after this call.
                _vesselImplementation = vesselShape.CreateImplementation();
            }
            catch(VesselSpecificationException)
            {
                BasicVesselShapeSpecification shape = new BasicVesselShapeSpecification();
                _vesselImplementation = shape.CreateImplementation();
            }

            // The given length, beam and depth are used only when the implementation does not set
            // its own world size.
            if(!_vesselImplementation.DefinesVesselWorldSize)
            {
                VesselShape.VesselWorldSize = new SizeF3D(loa, beam, depth);
            }

            VesselShape.UseCache = true;
            VesselShape.Opacity = 0.5f;

            // Raises the layout events for the new shape and rebuilds the bitmap.
            RecalculateVesselOnScreen();
        }

        /// <summary>
        /// Updates the reference point.
        /// </summary>
        /// <param name="referencePoint">The reference point.</param>
        public void UpdateReferencePoint(PointF3D referencePoint)
        {
            // Unlike the other update methods there is no null check here; handlers get the
            // current screen bounds and origin and write the result into the args.
            ReferencePointLayoutEventArgs eventArgs = new ReferencePointLayoutEventArgs(VesselShape.VesselScreenBounds, VesselShape.VesselOrigo);
            OnReferencePointScreenLayoutRecalculate(eventArgs);

            ReferencePoint = eventArgs.ReferencePoint;
        }

        public void UpdateProximityLimit(float proximityLimit)
        {
            if(VesselShape != null)
            {
                // Handlers compute the limit from the pixel-to-metre relation; the value they set
                // on the args is what the shape receives.
                RecalculateProximityLimitEventArgs args = new RecalculateProximityLimitEventArgs(PixelToMeterRelation);
                OnProximityLimitRecalculate(args);
                VesselShape.ProximityLimit = args.ProximityLimit;
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Frees the bitmap, shape and equipment and marks the view disposed, so a later
            // Dispose call does nothing more.
            Dispose(true);

            _equipment.Clear();
           
            _vesselImplementation = null;

            // With the shape now null this only releases the bitmap, and only when UseCache is on.
            UpdateBitmapCache(true);
        }


        #endregion

        #region properties
        protected IVesselProjection VesselProjection
        {
            get { return _vesselProjection; }
        }

        protected IVesselShapeImplementation VesselShape
        {
            get { return _vesselImplementation; }
        }

        protected ICollection<IEquipmentScreenObject> EquipmentCollection
        {
            get { return _equipment.Values; }
        }
        #endregion

        #region Paint helpers
        /// <summary>
        /// Paints the vessel on the specified graphics context.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        protected void PaintVessel(Graphics g)
        {
            // These hints are set on the caller's Graphics before the container begins, so they
            // stay in effect after this method returns.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (VesselShape != null && VesselProjection != null)
            {
                // The container keeps transform and clip changes made by the projection from
                // reaching the caller's Graphics.
                GraphicsContainer graphicsContainer = g.BeginContainer();

                if(VesselShape != null)
                {
                    VesselProjection.DrawVessel(VesselShape, g);
                }

                g.EndContainer(graphicsContainer);
            }
        }

        protected void PaintEquipment(Graphics g)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            GraphicsContainer graphicsContainer = g.BeginContainer();

            // Copied into a list because the dictionary's value collection cannot be sorted in
            // place.
            List<IEquipmentScreenObject> sortedItems =
                new List<IEquipmentScreenObject>(EquipmentCollection);

            // Items whose locations the depth comparer ranks as equal may be drawn in either
            // order. Items are drawn in the comparer's order, so later ones overlap earlier ones.
            sortedItems.Sort(delegate(IEquipmentScreenObject a, IEquipmentScreenObject b)
                {
                    // Ordering uses only item locations and the projection's depth comparer.
                    return VesselProjection.ViewDepthComparer.Compare(a.Location, b.Location);
                });

            foreach(IEquipmentScreenObject item in sortedItems)
            {
                // Drawing follows the sorted order, so later items overlap earlier ones.
                VesselProjection.DrawConfigurationScreenItem(item, g);
            }

            g.EndContainer(graphicsContainer);
        }

        #endregion

        #region Events helpers

        protected void OnVesselScreenLayoutRecalculate(RecalculateVesselBoundsEventArgs e)
        {
            // Each raiser invokes handlers only when at least one is attached; with none, callers
            // read back whatever the args hold from construction.
            if(VesselScreenLayoutRecalculate != null)
            {
                VesselScreenLayoutRecalculate(this, e);
            }
        }

        protected void OnReferencePointScreenLayoutRecalculate(ReferencePointLayoutEventArgs e)
        {
            if(ReferencePointScreenLayoutRecalculate != null)
            {
                ReferencePointScreenLayoutRecalculate(this, e);
            }
        }

        protected void OnProximityLimitRecalculate(RecalculateProximityLimitEventArgs e)
        {
            if(ProximityLimitRecalculate != null)
            {
                ProximityLimitRecalculate(this, e);
            }
        }

        protected void OnVesselCacheLayoutRecalculate(RecalculateVesselBoundsEventArgs e)
        {
            if (VesselCacheLayoutRecalculate != null)
            {
                VesselCacheLayoutRecalculate(this, e);
            }
        }
        #endregion

        #region Update helpers

        /// <summary>
        /// Updates the bitmap cache.
        /// </summary>
        private void UpdateBitmapCache(bool updateVesselShape)
        {
            // Refreshes shape and item caches even when UseCache is off; only the bitmap rebuild
            // depends on UseCache.
            if(VesselShape != null)
            {
                if(updateVesselShape)
                {
                    // Skipped when only colours, items or layout changed and the shape's own cache
                    // is still valid.
                    VesselShape.UpdateCache();
                }

                foreach(IEquipmentScreenObject item in EquipmentCollection)
                {
                    item.UpdateCache();
                }

                if(UseCache)
                {
                    if(_bitmapCache != null)
                    {
                        _bitmapCache.Dispose();
                    }

                    // A separate cache-layout event lets handlers give bounds for the bitmap that
                    // may differ from the on-screen bounds.
                    RecalculateVesselBoundsEventArgs eventArgs =
                        new RecalculateVesselBoundsEventArgs(PixelToMeterRelation, VesselShape.VesselOrigo);
                    OnVesselCacheLayoutRecalculate(eventArgs);

                    // Width is Length minus Location.X and height is Width minus Location.Y.
                    // Example: location (-10, -5), length 100 and width 40 give 110 by 45.
                    SizeF size = new SizeF(eventArgs.VesselBounds.Size.Length - eventArgs.VesselBounds.Location.X,
                                           eventArgs.VesselBounds.Size.Width - eventArgs.VesselBounds.Location.Y);

                    // Negating the location moves the bounds' corner to the bitmap origin; the Z
                    // value is kept but not used for the 2D translation.
                    _bitmapVesselLocation = new PointF3D(-eventArgs.VesselBounds.Location.X,
                                                         -eventArgs.VesselBounds.Location.Y,
                                                         -eventArgs.VesselBounds.Location.Z);

                    Size size1 = Size.Round(size);

                    // One extra pixel each way keeps a rounded edge from being cut off, so the
                    // example above yields a 111 by 46 bitmap.
                    _bitmapCache = new Bitmap(size1.Width + 1, size1.Height + 1);

                    using(Graphics g = Graphics.FromImage(_bitmapCache))
                    {
                        using(Matrix transform = new Matrix())
                        {
                            // Shifts drawing by the offset so content at the bounds' location
                            // lands at pixel (0, 0) of the bitmap.
                            transform.Translate(_bitmapVesselLocation.X, _bitmapVesselLocation.Y);

                            g.Transform = transform;
                            // Vessel then equipment, the same order as uncached painting, so both
                            // paths give the same stacking.
                            PaintVessel(g);
                            PaintEquipment(g);
                        }
                    }
                }
            }
            else if(UseCache && _bitmapCache != null)
            {
                // With no shape there is nothing to cache, so the bitmap is released and cleared
                // and Paint does not draw it.
                _bitmapCache.Dispose();
                _bitmapCache = null;
            }
        }

        /// <summary>
        /// Recalculates the Vessel on the screen.
        /// </summary>
        private void RecalculateVesselOnScreen()
        {
            if(VesselShape != null)
            {
                // Order matters: screen bounds are stored first because the reference-point event
                // reads them, then the proximity limit, and the bitmap is rebuilt last from the
                // updated shape.
                RecalculateVesselBoundsEventArgs eventArgs =
                    new RecalculateVesselBoundsEventArgs(PixelToMeterRelation, VesselShape.VesselOrigo);
                OnVesselScreenLayoutRecalculate(eventArgs);
                VesselShape.VesselScreenBounds = eventArgs.VesselBounds;

                ReferencePointLayoutEventArgs referencePointEventArgs =
                    new ReferencePointLayoutEventArgs(VesselShape.VesselScreenBounds, VesselShape.VesselOrigo);
                OnReferencePointScreenLayoutRecalculate(referencePointEventArgs);

                ReferencePoint = referencePointEventArgs.ReferencePoint;

                RecalculateProximityLimitEventArgs proximityEventArgs =
                    new RecalculateProximityLimitEventArgs(PixelToMeterRelation);
                OnProximityLimitRecalculate(proximityEventArgs);
                
                VesselShape.ProximityLimit = proximityEventArgs.ProximityLimit;

                UpdateBitmapCache(false);
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because everything it could release has already been
            // released here.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // The flag makes repeated calls, including Dispose after Clear, do nothing.
            if(!_disposed)
            {
                if(disposing)
                {
                    // Managed objects are released only on the disposing path; the finalizer path
                    // only sets the flag.
                    if(_bitmapCache != null)
                    {
                        _bitmapCache.Dispose();
                    }

                    if (_vesselImplementation != null)
                    {
                        _vesselImplementation.Dispose();
                    }

                    foreach(IEquipmentScreenObject o in EquipmentCollection)
                    {
                        o.Dispose();
                    }
                }

                _disposed = true;
            }
        }
        #endregion
    }
}

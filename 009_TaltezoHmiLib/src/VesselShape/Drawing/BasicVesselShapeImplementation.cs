using System;
using System.Drawing;
using System.Net;
using System.Drawing.Drawing2D;

using Taltezo.UI.Drawing;
using Taltezo.Services.Calculations;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
	/// <summary>
	/// A generic implementation of IVesselShape to be used with the BasicVesselShapeView, and an update base for other vessel shape implementations.
	/// </summary>
	public class BasicVesselShapeImplementation : IVesselShapeImplementation, IVesselSizeOverride
	{
		#region Fields

		protected const float PROXIMITY_CIRCLE_STEP = 15f;

		/// <summary>
		/// Margin in pixels around the drawing inside each cached bitmap. UpdateCache pads by twice
		/// this, and DrawTopView and DrawSideView shift back by it.
		/// </summary>
		private const int CACHE_BORDER = 2;

		private Bitmap _vesselTopBitmap;
		private Bitmap _vesselSideBitmap;
		private float _opacity = 0.4f;
		private BoxF _vesselScreenBounds;
		private SizeF3D _vesselWorldSize;
		private float _proximityLimit;
		private IVesselShapeSpecification _specification;
		private bool _disposed;

		// Graphics
		private Color _backgroundColour;
		private Color _foregroundColour;
		private Brush _backgroundBrush;
		private Pen _foregroundPen;
		private PointF3D _anchorPoint;

		// Polygons in screen coordinates
		private PointF[] _topPolygon;
		private PointF[] _sidePolygon;
		private PointF[] _proximityPolygon;

		// Transient graphics properties
		private bool _paintLostIndicator;

		#endregion Fields

		public event EventHandler Disposed;
		
		public event EventHandler<VesselShapeOpacityChangedEventArgs> VesselShapeOpacityChanged;

		#region Constructors and Destructor

		/// <summary>
		/// The specification must not be null. Assigning VesselWorldSize here calls the virtual
		/// ProcessVesselWorldSize before any derived constructor body runs. Bounds go straight to
		/// the field, so no cache is built yet.
		/// </summary>
		public BasicVesselShapeImplementation(IVesselShapeSpecification specification)
		{
			_vesselScreenBounds = new BoxF(PointF3D.Empty, SizeF3D.Empty);
			_specification = specification;
			VesselWorldSize = specification.VesselWorldSize;

			UseCache = true;
			_backgroundColour = CaldeviaColours.DarkBackground;
			_foregroundColour = CaldeviaColours.DarkDarkLine;
			_anchorPoint = PointF3D.Default;
		}

		/// <summary>
		/// Dispose(false) frees no managed objects but still raises Disposed, on the finalizer
		/// thread.
		/// </summary>
		~BasicVesselShapeImplementation()
		{
			Dispose(false);
		}

		#endregion Constructors and Destructor

		#region IVesselShapeImplementation Members

		public BoxF VesselScreenBounds
		{
			get
			{
				return _vesselScreenBounds;
			}

			set
			{
				// Equal bounds are ignored; a change rebuilds polygons and bitmaps.
				if (!_vesselScreenBounds.Equals(value))
				{
					_vesselScreenBounds = value;
					UpdateCache(true);
				}
			}
		}

		/// <summary>
		/// (Accessed from VesselShapeView)
		/// Always false for elliptic vessel shape implementations.
		/// </summary>
		public virtual bool DefinesVesselWorldSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Alters the vessel world-size.
		/// </summary>
		public SizeF3D VesselWorldSize
		{
			get
			{
				return _vesselWorldSize;
			}

			set
			{
				// store the vesselsize in the vesselspec first to signal the change to vesselshapeview etc
				if ((_specification != null) && (_specification.VesselWorldSize != value))
				{
					// The specification is shared with every clone, so this size reaches all
					// copies, and it gets the unprocessed value. Changing the size does not
					// rebuild polygons or bitmaps.
					_specification.VesselWorldSize = value;
				}

				// allow the user overridable method to process the new size as it chooses
				_vesselWorldSize = ProcessVesselWorldSize(value);
			}
		}

		/// <summary>
		/// The checksum calculater over the vessel shape spec as one byte array.
		/// </summary>
		public virtual UInt16 CheckSum
		{
			get
			{
				return 0;
			}
		}
	
		public PointF3D Location
		{
			get
			{
				return _vesselScreenBounds.Location;
			}
		}

		public IVesselShapeSpecification Specification
		{
			get { return _specification; }
		}

		/// <summary>
		/// The vesselshape opacity
		/// </summary>
		public virtual float Opacity
		{
			get
			{
				return _opacity;
			}

			set
			{
				// The alpha is baked into the background brush, so the brush is dropped and
				// rebuilt. Polygons are kept because the geometry is unchanged. Raising the event
				// only on a real change is what ends the propagation between copies.
				if (_opacity != value)
				{
					_opacity = value;
					if (_backgroundBrush != null)
					{
						_backgroundBrush.Dispose();
						_backgroundBrush = null;
					}
					UpdateCache(false);
					OnVesselOpacityChanged(new VesselShapeOpacityChangedEventArgs(_opacity));
				}
			}
		}

		/// <summary>
		/// Gets or sets flag which indicates if cache should be used draw to bitmap and stream the bitmaps instead.
		/// </summary>
		public bool UseCache { get; set; }

		public float ProximityLimit
		{
			get
			{
				return _proximityLimit;
			}

			set
			{
				// Negative limits are silently ignored. A change invalidates the polygons because
				// the cached bitmap bounds are offset by the limit.
				if ((_proximityLimit != value) && value >= 0)
				{
					_proximityLimit = value;
					UpdateCache(true);
				}
			}
		}

		public Color ForegroundColour
		{
			get
			{
				return _foregroundColour;
			}
			set
			{
				if (this._foregroundColour != value)
				{
					_foregroundColour = value;
					if (_foregroundPen != null)
					{
						_foregroundPen.Dispose();
						_foregroundPen = null;
					}
					UpdateCache(false);
				}
			}
		}

		public Color BackgroundColour
		{
			get
			{
				return _backgroundColour;
			}
			set
			{
				if (this._backgroundColour != value)
				{
					_backgroundColour = value;
					if (_backgroundBrush != null)
					{
						_backgroundBrush.Dispose();
						_backgroundBrush = null;
					}
					UpdateCache(false);
				}
			}
		}

		/// <summary>
		/// (Accessed from VesselShapeView and VesselIcon)
		/// Calculated anchor point of the vessel.
		/// Used by VesselIcon to position the icon at a certain anchor point in the vesselshape.
		/// </summary>
		public PointF3D AnchorPoint
		{
			get
			{
				return _anchorPoint;
			}

			protected set
			{
				if (_anchorPoint != value)
				{
					_anchorPoint = value;
				}
			}
		}

		/// <summary>
		/// (Accessed from VesselShapeView and PropagatedTarget)
		/// World coordinate offset from origo of the graphics to the vessel's real origo.
		/// In world coordinates this is from the geometric center of the shape to its antenna position
		/// projected to the shape's horisontal plane.
		/// Physically this is where the horisontal plane and the vertical line intersect,
		/// breaking that line in top and bottom portions.
		/// Basically this is what the old (before mid 2007) VesselOrigoPosition was.
		/// </summary>
		public virtual PointF3D VesselOrigo
		{
			get
			{
				// Example: Width 20 and Height 8 give (0, 10, 8).
				return new PointF3D(0, VesselWorldSize.Width / 2, VesselWorldSize.Height);
			}
		}

		public bool PaintLostIndicator
		{
			get
			{
				return _paintLostIndicator;
			}
			set
			{
				if (_paintLostIndicator != value)
				{
					_paintLostIndicator = value;
					UpdateCache(false);
				}
			}
		}

		/// <summary>
		/// (Accessed from VesselShapeView)
		/// Paint the vessel shape in the specified view mode (top/side).
		/// </summary>
		public void Paint(ViewMode viewMode, Graphics g)
		{
			// With the cache, the prebuilt bitmap is copied onto g. Without it, the shape is drawn
			// straight onto g on each call, with no clearing and with bounds starting at the
			// origin rather than offset by the proximity limit.
			if (UseCache)
			{
				if (viewMode == ViewMode.Top)
				{
					DrawTopView(g);
				}
				else
				{
					DrawSideView(g);
				}
			}
			else
			{
				if (viewMode == ViewMode.Top)
				{
					DrawVesselTopToBitmap(g);
				}
				else
				{
					DrawVesselSideToBitmap(g);
				}
			}
		}

		/// <summary>
		/// (Accessed from VesselShapeView)
		/// Serialize the vessel shape, i.e. store its implementation parameters on HDD etc. if applicable.
		/// </summary>
		/// <param name="serverAddress">Address to transfer script to, proper is not empty.</param>
		/// <returns>Success.</returns>
		public virtual bool Serialize(IPAddress serverAddress)
		{
			return true;
		}

		/// <summary>
		/// (Accessed from VesselShapeView)
		/// Serialize the vessel shape to a file.
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public virtual bool Serialize(string filePath)
		{
			return true;
		}
		
		/// <summary>
		/// Returns the cached array itself, not a copy; changing its points alters what is painted
		/// later.
		/// </summary>
		public PointF[] Region(ViewMode viewMode)
		{
			if (viewMode == ViewMode.Top)
			{
				return VesselRegionTop;
			}
			else
			{
				return VesselRegionSide;
			}		
		}

		public virtual void UpdateCache()
		{
			UpdateCache(true);
		}

		/// <summary>
		/// Creates a clone implementation. The caller is respondsible
		/// for disposal of the clone implementation, however.
		/// </summary>
		/// <returns>Asscociated clone, with same content as this.</returns>
		public virtual object Clone()
		{
			// Only bounds, world size and proximity limit are copied. Opacity (0.4), colours,
			// UseCache and PaintLostIndicator start at their defaults. Each setter that sees a
			// changed value rebuilds the clone's cache.
			BasicVesselShapeImplementation result = new BasicVesselShapeImplementation(_specification);

			result.VesselScreenBounds = new BoxF(_vesselScreenBounds);
			result.VesselWorldSize = new SizeF3D(_vesselWorldSize);
			result.ProximityLimit = ProximityLimit;

			return result;
		}

		#endregion // IVesselShapeImplementation Members

		#region Protected Instance properties

		protected Brush BackgroundBrush
		{
			get
			{
				// Opacity must lie in 0..1, otherwise Color.FromArgb throws when the brush is
				// built. Example: 0.4 gives alpha 102.
				if (_backgroundBrush == null)
				{
					// Calculate alpha as a percent of FF using rounding
					int alpha = (int)Math.Round(255 * _opacity);
					_backgroundBrush = new SolidBrush(Color.FromArgb(alpha, _backgroundColour));
				}

				return _backgroundBrush;
			}
		}

		protected Pen ForegroundPen
		{
			get
			{
				if (_foregroundPen == null)
				{
					_foregroundPen = new Pen(_foregroundColour);
				}

				return _foregroundPen;
			}
		}

		/// <summary>
		/// Bounds of the bitmap with background colour and no transparancy.
		/// </summary>
		protected RectangleF VesselSideBitmapBounds
		{
			get
			{
				SizeF celesticalSize = VesselScreenBounds.Size.XZPlane;
				PointF locationStreaming = new PointF(0, 0);
				// When caching, the vessel is offset inside the bitmap by the proximity limit so
				// the hatched zone fits on its top and left. Example: limit 10 and XZ size 100×40
				// give (10, 10, 100, 40).
				if (UseCache)
				{
					locationStreaming = new PointF(ProximityLimit, ProximityLimit);
				}
				return new RectangleF(locationStreaming, celesticalSize);
			}
		}

		/// <summary>
		/// Bounds of the bitmap with transparant colour (apperant thru the drawn bitmap).
		/// </summary>
		protected RectangleF ProximitySideBounds
		{
			get
			{
				// Empty when there is no proximity limit. Example: limit 10 and a 100×40 vessel
				// give 120×60, placed at (0, 0) when caching and at (-10, -10) otherwise.
				if (ProximityLimit > 0)
				{
					SizeF originalSize = VesselSideBitmapBounds.Size;
					float border = 2 * ProximityLimit;
					SizeF proximitySize = new SizeF(originalSize.Width + border, originalSize.Height + border);
					PointF locationStreaming = new PointF(-ProximityLimit, -ProximityLimit);
					if (UseCache)
					{
						locationStreaming = new PointF(0, 0);
					}
					return new RectangleF(locationStreaming, proximitySize);
				}
				else
				{
					return RectangleF.Empty;
				}
			}
		}

		/// <summary>
		/// Bounds of the bitmap with background colour and no transparancy.
		/// </summary>
		protected RectangleF VesselTopBitmapBounds
		{
			get
			{
				SizeF celesticalSize = VesselScreenBounds.Size.XYPlane;
				PointF locationStreaming = new PointF(0, 0);
				if (UseCache)
				{
					locationStreaming = new PointF(ProximityLimit, ProximityLimit);
				}
				return new RectangleF(locationStreaming, celesticalSize);
			}
		}

		/// <summary>
		/// Bounds of the bitmap with transparant colour (apperant thru the drawn bitmap).
		/// </summary>
		protected RectangleF ProximityTopBounds
		{
			get
			{
				if (ProximityLimit > 0)
				{
					SizeF originalSize = VesselTopBitmapBounds.Size;
					float border = 2 * ProximityLimit;
					SizeF proximitySize = new SizeF(originalSize.Width + border, originalSize.Height + border);
					PointF locationStreaming = new PointF(-ProximityLimit, -ProximityLimit);
					if (UseCache)
					{
						locationStreaming = new PointF(0, 0);
					}
					return new RectangleF(locationStreaming, proximitySize);
				}
				else
				{
					return RectangleF.Empty;
				}
			}
		}

		/// <summary>
		/// Returns the region representing a vessel in top view. Translated to ScreenBounds.
		/// </summary>
		protected virtual PointF[] VesselRegionTop
		{
			get
			{
				// Built once and kept until UpdateCache(true) clears it, which happens only while
				// UseCache is true. A shape that cannot be created gives an empty array, which the
				// draw methods skip.
				if (_topPolygon == null)
				{
					using (VesselShape.Common.VesselShape vessel = new VesselShape.Common.VesselShape())
					{
						RectangleF topBounds = VesselTopBitmapBounds;
						RectangleF sideBounds = VesselSideBitmapBounds;

						if (vessel.CreateFromType(Specification.VesselShape, topBounds.Width, topBounds.Height, sideBounds.Height))
						{
							using (Matrix t = new Matrix())
							{
								_topPolygon = (PointF[])vessel.TopView.Points.Clone();

								SizeF3D dummySize;
								PointF3D translation = FindVesselTranslationToGraphicsCoordinates(_topPolygon, null, out dummySize);

								// Together the two appended translations put the polygon's minimum
								// corner at the bounds' location.
								t.Translate(topBounds.X, topBounds.Y, MatrixOrder.Append);
								t.Translate(translation.X, translation.Y, MatrixOrder.Append);
								t.TransformPoints(_topPolygon);
							}
						}
						else
						{
							_topPolygon = new PointF[0];
						}
					}
				}

				return _topPolygon;
			}
		}

		/// <summary>
		/// Represents the region representing a vessel in side view. Translated to ScreenBounds
		/// </summary>
		protected virtual PointF[] VesselRegionSide
		{
			get
			{
				if (_sidePolygon == null)
				{
					using (VesselShape.Common.VesselShape vessel = new VesselShape.Common.VesselShape())
					{
						RectangleF sideBounds = this.VesselSideBitmapBounds;
						RectangleF topBounds = this.VesselTopBitmapBounds;
						// Length comes from the side bounds' width, beam from the top bounds'
						// height and depth from the side bounds' height.
						if (vessel.CreateFromType(Specification.VesselShape, sideBounds.Width, topBounds.Height, sideBounds.Height))
						{
							using (Matrix t = new Matrix())
							{
								_sidePolygon = (PointF[])vessel.SideView.Points.Clone();
								
								SizeF3D dummySize;
								PointF3D translation = FindVesselTranslationToGraphicsCoordinates(null, _sidePolygon, out dummySize);		// Bounds of side drawing origo in upper left.
								
								t.Translate(sideBounds.X, sideBounds.Y, MatrixOrder.Append);
								// The side polygon's Y values were measured into Z, so Z gives the
								// vertical shift.
								t.Translate(translation.X, translation.Z, MatrixOrder.Append);
								t.TransformPoints(_sidePolygon);
							}
						}
						else
						{
							_sidePolygon = new PointF[0];
						}
					}
				}
				return _sidePolygon;
			}
		}

		protected virtual PointF[] VesselProximityTop
		{
			get
			{
				if (_proximityPolygon == null)
				{
					// The Polygon gets a copy, so the cached top polygon stays as it is whatever
					// Polygon does with its input.
					PointF[] vesselRegion = (PointF[])VesselRegionTop.Clone();
					using (Polygon p = new Polygon(vesselRegion))
					{
						using (Polygon p2 = p.Fatten(ProximityLimit, PROXIMITY_CIRCLE_STEP))
						{
							_proximityPolygon = (PointF[])p2.Points.Clone();
						}
					}
				}
				return _proximityPolygon;
			}
		}
		#endregion

		/// <summary>
		/// Returns the shift that moves the points' minimum corner to the origin, and their extent
		/// in dimensions. Side points feed X and Z, with their Y taken as Z. Example: top X from
		/// -50 to 50 and Y from -10 to 10 give translation X 50, Y 10 and dimensions 100 × 20.
		/// Components that receive no points keep their initial value.
		/// </summary>
		protected static PointF3D FindVesselTranslationToGraphicsCoordinates(PointF[] topCoordinates, PointF[] sideCoordinates, out SizeF3D dimensions)
		{
			PointF3D min = PointF3D.Empty;
			PointF3D max = PointF3D.Empty;

			if (topCoordinates != null)
			{
				foreach (PointF p in topCoordinates)
				{
					// The first point seeds each bound that is still NaN. After that a point can
					// move only one end of a range, so else-if is enough.
					if (Double.IsNaN(max.X))
					{
						max.X = p.X;
					}
					if (Double.IsNaN(min.X))
					{
						min.X = p.X;
					}
					if (Double.IsNaN(max.Y))
					{
						max.Y = p.Y;
					}
					if (Double.IsNaN(min.Y))
					{
						min.Y = p.Y;
					}
					if (max.X < p.X)
					{
						max.X = p.X;
					}
					else if (min.X > p.X)
					{
						min.X = p.X;
					}
					if (max.Y < p.Y)
					{
						max.Y = p.Y;
					}
					else if (min.Y > p.Y)
					{
						min.Y = p.Y;
					}
				}
			}

			if (sideCoordinates != null)
			{
				foreach (PointF p in sideCoordinates)
				{
					if (Double.IsNaN(max.X))
					{
						max.X = p.X;
					}
					if (Double.IsNaN(min.X))
					{
						min.X = p.X;
					}
					if (Double.IsNaN(max.Z))
					{
						max.Z = p.Y;
					}
					if (Double.IsNaN(min.Z))
					{
						min.Z = p.Y;
					}
					if (max.X < p.X)
					{
						max.X = p.X;
					}
					else if (min.X > p.X)
					{
						min.X = p.X;
					}
					if (max.Z < p.Y)
					{
						max.Z = p.Y;
					}
					else if (min.Z > p.Y)
					{
						min.Z = p.Y;
					}
				}
			}
			
			dimensions = new SizeF3D(max.X - min.X, max.Y - min.Y, max.Z - min.Z);
			return new PointF3D(-min.X, -min.Y, -min.Z);
		}

		protected virtual void OnDisposed(EventArgs e)
		{
			if (Disposed != null)
			{
				Disposed(this, e);
			}
		}

		protected virtual void OnVesselOpacityChanged(VesselShapeOpacityChangedEventArgs e)
		{
			if (VesselShapeOpacityChanged != null)
			{
				VesselShapeOpacityChanged(this, e);
			}
		}

		protected virtual void DrawSideView(Graphics gSide)
		{
			if (_vesselSideBitmap != null)
			{
				// Shifts back by the border and the rounded limit, matching the padding in
				// UpdateCache, so the vessel bounds land at the Graphics origin. Example: limit
				// 10.4 draws the bitmap at (-12, -12).
				int b = (int)Math.Round(ProximityLimit);
				Point location = new Point(-(CACHE_BORDER + b), -(CACHE_BORDER + b));
				gSide.DrawImageUnscaled(_vesselSideBitmap, location);
			}
		}

		protected virtual void DrawTopView(Graphics gTop)
		{
			if (_vesselTopBitmap != null)
			{
				int b = (int)Math.Round(ProximityLimit);
				Point location = new Point(-(CACHE_BORDER + b), -(CACHE_BORDER + b));
				gTop.DrawImageUnscaled(_vesselTopBitmap, location);
			}
		}

		protected virtual void DrawVesselTopToBitmap(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			ClearBackground(g);

			RectangleF vesselBounds = VesselTopBitmapBounds;
			PointF[] vesselRegion = VesselRegionTop;
			// Fewer than three points means there is no shape, and the method returns without
			// touching AnchorPoint.
			if (vesselRegion.Length < 3)
			{
				// Not valid if we do not have VesselWorldSize yet or more OR-ed parameters are null.
				return;
			}

			// Order matters: first the hatched ring, then the hull fill covering its inner edge,
			// then the outline, and the lost cross on top.
			DrawTopViewProximityLimit(g, vesselRegion);
			g.FillPolygon(BackgroundBrush, vesselRegion);

			g.DrawPolygon(ForegroundPen, vesselRegion);

			DrawLostIndicator(g);

			// The antenna is defined at point[0] as being positioned at the outer edge of the vessel.
			_anchorPoint.X = vesselRegion[0].X - vesselBounds.Left;
			_anchorPoint.Y = vesselRegion[0].Y - vesselBounds.Top;
		}

		protected virtual void DrawTopViewProximityLimit(Graphics g, PointF[] originalPolygon)
		{
			if (ProximityLimit > 0)
			{
				using (GraphicsPath exclusivePath = new GraphicsPath())
				{
					// Under the path's default alternate fill mode the inner polygon cuts a hole,
					// so only the ring between hull and proximity outline is hatched. The
					// transparent hatch background lets what is underneath show through.
					exclusivePath.AddPolygon(VesselProximityTop);
					exclusivePath.AddPolygon(originalPolygon);
					using (HatchBrush proximityLimitBrush = new HatchBrush(HatchStyle.WideDownwardDiagonal, CaldeviaColours.DarkBackground, Color.Transparent))
					{
						g.FillPath(proximityLimitBrush, exclusivePath);
						g.DrawPath(CaldeviaPens.DarkBackground, exclusivePath);
					}
				}
			}
		}

		protected virtual void DrawVesselSideToBitmap(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			ClearBackground(g);

			RectangleF vesselBounds = VesselSideBitmapBounds;
			PointF[] vesselRegion = VesselRegionSide;
			if (vesselRegion.Length < 3)
			{
				// Not valid if we do not have VesselWorldSize yet.
				return;
			}

			g.FillPolygon(BackgroundBrush, vesselRegion);
			g.DrawPolygon(ForegroundPen, vesselRegion);

			// The antenna is defined at point[0] as being positioned at the outer edge of the vessel.
			_anchorPoint.Z = vesselRegion[0].Y - vesselBounds.Bottom;
		}

		protected virtual void DrawLostIndicator(Graphics g)
		{
			if (PaintLostIndicator)
			{
				// The box is grown by 5 pixels so both diagonals run fully across the shape. Each
				// stroke is drawn only between the first two crossings with the outline, which
				// keeps the cross inside the hull. Nothing is drawn unless both diagonals cross
				// the outline at least twice.
				PointF[] originalVesselRegion = (PointF[])VesselRegionTop.Clone();

				RectangleF bounds = CalculateBounds(originalVesselRegion);
				bounds.Inflate(5, 5);
				PointF p1 = new PointF(bounds.Left, bounds.Top);
				PointF p2 = new PointF(bounds.Right, bounds.Bottom);
				PointF p3 = new PointF(bounds.Right, bounds.Top);
				PointF p4 = new PointF(bounds.Left, bounds.Bottom);

				using (Polygon p = new Polygon(originalVesselRegion))
				{
					PointF[] intersections1 = p.Intersections(p1, p2);
					PointF[] intersections2 = p.Intersections(p3, p4);

					if (intersections1.Length >= 2 && intersections2.Length >= 2)
					{
						using (Pen xPen = new Pen(CaldeviaColours.AlarmColour, 3))
						{
							g.DrawLine(xPen, intersections1[0], intersections1[1]);
							g.DrawLine(xPen, intersections2[0], intersections2[1]);
						}
					}
				}
			}
		}

		protected void ClearBackground(Graphics g)
		{
			// Only bitmaps are cleared; when drawing directly, the target keeps its existing
			// content.
			if (UseCache)
			{
				g.Clear(Color.Transparent);
			}
		}	

		#region Protected virtual methods

		/// <summary>
		/// Also called from the constructor, before a derived class's constructor body runs.
		/// </summary>
		protected virtual SizeF3D ProcessVesselWorldSize(SizeF3D worldSize)
		{
			// Generic implementation does nothing, DEM does a more complex operation.
			return worldSize;
		}

		#endregion

		#region Private methods

		private void UpdateCache(bool invalidatePolygon)
		{
			// Does nothing when UseCache is false. Old bitmaps are disposed before new ones are
			// built. A view with zero width or height keeps a null bitmap and paints nothing.
			if (UseCache)
			{
				if (_vesselTopBitmap != null)
				{
					_vesselTopBitmap.Dispose();
					_vesselTopBitmap = null;
				}
				if (_vesselSideBitmap != null)
				{
					_vesselSideBitmap.Dispose();
					_vesselSideBitmap = null;
				}

				if (invalidatePolygon)
				{
					_topPolygon		 = null;
					_sidePolygon	 = null;
					_proximityPolygon  = null;
				}

				RectangleF bitmapBounds = this.VesselScreenBounds.XYPlane;
				RectangleF sideBitmapBounds = this.VesselScreenBounds.XZPlane;

				// Doubled because the proximity zone extends on both sides, and border is
				// CACHE_BORDER on each side. Example: a 100×40 top view with limit 10.4 gives a
				// 124×64 bitmap.
				int proximityLimit = 2 * (int)Math.Round(this.ProximityLimit);
				const int border = 4;
				
				if (bitmapBounds.Width > 0 && bitmapBounds.Height > 0)
				{
					int width = (int)Math.Round(bitmapBounds.Width) + proximityLimit + border;
					int height = (int)Math.Round(bitmapBounds.Height) + proximityLimit + border;
					this._vesselTopBitmap = new Bitmap(width, height);
					using (Graphics g = Graphics.FromImage(_vesselTopBitmap))
					{
						g.TranslateTransform(CACHE_BORDER, CACHE_BORDER);
						// Drawing the top view sets AnchorPoint X and Y; the side view below then
						// sets Z.
						DrawVesselTopToBitmap(g);
					}
				}

				if (sideBitmapBounds.Width > 0 && sideBitmapBounds.Height > 0)
				{
					int width = (int)Math.Round(sideBitmapBounds.Width) + proximityLimit + border;
					int height = (int)Math.Round(sideBitmapBounds.Height) + proximityLimit + border;
					this._vesselSideBitmap = new Bitmap(width, height);
					using (Graphics g = Graphics.FromImage(_vesselSideBitmap))
					{
						g.TranslateTransform(CACHE_BORDER, CACHE_BORDER);
						DrawVesselSideToBitmap(g);
					}
				}
			}
		}

		/// <summary>
		/// Calculate the bounds of an arbritary polygon
		/// </summary>
		/// <param name="polygon">Angular coordinates given in degrees</param>
		/// <returns>The calculated bounds in degrees</returns>
		protected static RectangleF CalculateBounds(PointF[] polygon)
		{
			// Expects at least one point; with none, the result has negative width and height.
			float minX = float.MaxValue;
			float minY = float.MaxValue;
			float maxX = float.MinValue;
			float maxY = float.MinValue;

			foreach (PointF p in polygon)
			{
				if (p.X < minX)
				{
					minX = p.X;
				}
				if (p.X > maxX)
				{
					maxX = p.X;
				}

				if (p.Y < minY)
				{
					minY = p.Y;
				}
				if (p.Y > maxY)
				{
					maxY = p.Y;
				}
			}

			return RectangleF.FromLTRB(minX, minY, maxX, maxY);
		}

		#endregion // Private methods

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion // IDisposable Members
		
		#region Dispose
		
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls do nothing. Disposed is raised both from Dispose() and from the
			// finalizer.
			if (!_disposed)
			{
				if (disposing)
				{
					// Dispose of bitmaps
					if (_vesselSideBitmap != null)
					{
						_vesselSideBitmap.Dispose();
					}
					if (this._vesselTopBitmap != null)
					{
						_vesselTopBitmap.Dispose();
					}

					if (_backgroundBrush != null)
					{
						_backgroundBrush.Dispose();
					}

					if (_foregroundPen != null)
					{
						_foregroundPen.Dispose();
					}
				}
				_disposed = true;

				this.OnDisposed(EventArgs.Empty);
			}
		}
		
		#endregion Dispose
		
		#region IVesselSizeOverride Members

		public float LOA
		{
			get
			{
				return VesselWorldSize.Length;
			}
		}

		public float Beam
		{
			get
			{
				return VesselWorldSize.Width;
			}
		}
		
		public virtual float Depth
		{
			get
			{
				return VesselWorldSize.Height;
			}
		}

		/// <summary>
		/// If the Vessel Shape is a valid shape and not created from a WCF with only default parameters.
		/// </summary>
		public bool IsValid
		{
			get
			{
				SizeF3D vesselWorldSize = VesselWorldSize;
				// A zero length, width or height counts as invalid.
				return vesselWorldSize.IsValid && vesselWorldSize.Length != 0 && vesselWorldSize.Width != 0 && vesselWorldSize.Height != 0;
			}
		}

		#endregion
	}
}

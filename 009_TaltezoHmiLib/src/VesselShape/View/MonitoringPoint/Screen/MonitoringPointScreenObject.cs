/*
 * Draws a monitoring point as a circle with a crosshair in the side and top views, and adds a
 * two-button toolbar beside it that grows or shrinks the point. The magnification lives on the
 * wrapped view object. Size scales a fixed 20 x 20 x 20 base by it, and changing it raises
 * MagnificationChanged with the object's id. DrawToolBar places the buttons in the item's own
 * coordinates, while PerformToolBarAction and RecomputeToolBarBounds place the same boxes relative
 * to the world Location. The object disposes any attached sensor screen object together with
 * itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen
{
	public class MonitoringPointScreenObject : BaseConfigurationScreenObject, IMonitoringPointScreenObject
	{
        /// <summary>
        /// Alpha for the run-time foreground colour; 112 of 255 keeps the symbol partly
        /// transparent.
        /// </summary>
        private const int FOREGROUND_TRANSPARENCY = 112;

        private static readonly Color FOREGROUND_COLOUR = Color.FromArgb(255, 153, 0);

        private IMonitoringPointViewObject _viewObject;

	    private ISensorScreenObject _sensor;

	    /// <summary>
	    /// Unscaled base size; Size multiplies it by Magnification, while ToolBarItemSize uses it
	    /// as it is.
	    /// </summary>
	    private SizeF3D _size;

        public event EventHandler<MonitoringPointMagnificationChangedEventArgs> MagnificationChanged;


        public MonitoringPointScreenObject(IMonitoringPointViewObject viewObject) : base(viewObject)
        {
            _viewObject = viewObject;
            
            _size = new SizeF3D(20, 20, 20);
        }

        #region IMonitoringPointScreenObject Members

        public MonitoringPointType MonitoringPointType
        {
            get { return InternalViewObject.MonitoringPointType; }            
        }

        /// <summary>
        /// <see cref="IVesselShapeScreenObject.Size" />
        /// </summary>
        public override SizeF3D Size
        {
            get 
            {
                // At magnification 1 the stored size is returned unchanged; otherwise each axis is
                // scaled, e.g. 1.5 gives 30 x 30 x 30.
                if (Magnification == 1.0f)
                {
                    return _size;
                }
                else
                {
                    return new SizeF3D(_size.Length * Magnification, _size.Width * Magnification, _size.Height * Magnification);
                }
            }
            protected set 
			{
				// Set not supported.
			}
        }

        public ISensorScreenObject Sensor
        {
            get { return _sensor; }
            set { _sensor = value; }
        }

        public float Magnification
        {
            get { return _viewObject.Magnification; }
            set
            {
                // The event fires only when the value really changes, and it carries the value
                // read back from the view object.
                if (_viewObject.Magnification != value)
                {
                    _viewObject.Magnification = value;
                    OnMagnificationChanged(new MonitoringPointMagnificationChangedEventArgs(Id, _viewObject.Magnification));
                }
            }
        }

        #endregion

        protected IMonitoringPointViewObject InternalViewObject
        {
            get { return _viewObject; }
        }

        private float ToolBarItemSize
        {
            get
            {
                // Half of the smallest base dimension: 10 with the default 20 x 20 x 20, whatever
                // the magnification.
                return Math.Min(Math.Min(_size.Length / 2f, _size.Width / 2f), _size.Height / 2f);
            }
        }   

        private Color ForegroundColour
        {
            get
            {
                // Design mode uses an opaque orange; at run time the dark line colour is drawn
                // with alpha 112.
                if (DesignMode)
                {
                    return CaldeviaColours.GetColour(FOREGROUND_COLOUR);
                }
                else
                {
                    return CaldeviaColours.GetColour(Color.FromArgb(FOREGROUND_TRANSPARENCY, CaldeviaColours.DarkDarkLine));
                }
            }
        }

        #region IMonitoringPointScreenObject Members

        public void Update(PointF3D location, SizeF3D size, float direction, string name,ISensorScreenObject sensor)
        {
            // The base update runs first, and the sensor is attached afterwards.
            Update(location, size, direction, name);
			Sensor = sensor;
        }
#endregion
		protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
		{
			using (Pen itemPen = new Pen(ForegroundColour))
			{
                gSide.SmoothingMode = SmoothingMode.AntiAlias;
                gSide.TextRenderingHint = TextRenderingHint.AntiAlias;

                RectangleF itemBounds = new RectangleF(-sideSize.Width / 2, 0 - sideSize.Height / 2, sideSize.Width, sideSize.Height);

                RectangleF circleBounds = itemBounds;
                
                // The circle is inset by 30% of the width on every side, e.g. a 20 x 20 box gives
                // an inset of 6 and an 8 x 8 circle.
                float inflation = sideSize.Width * 0.3f;

                circleBounds.Inflate(-inflation, -inflation);

                gSide.DrawEllipse(itemPen, circleBounds);
                
                // Because the bounds are centred on 0,0, these two lines cross at the circle's
                // centre and form the crosshair.
                gSide.DrawLine(itemPen, itemBounds.Left, 0, itemBounds.Right, 0);

                gSide.DrawLine(itemPen, 0, itemBounds.Top, 0, itemBounds.Bottom);

                if (DesignMode)
                {
                    gSide.DrawString(Name, CaldeviaFonts.SmallFont, Brushes.Black, itemBounds.Width / 4, itemBounds.Height / 4);
                }
            }
		}

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            using (Pen itemPen = new Pen(ForegroundColour))
            {
                gTop.SmoothingMode = SmoothingMode.AntiAlias;
                gTop.TextRenderingHint = TextRenderingHint.AntiAlias;

                // Same geometry as the side view, drawn on the top-view bitmap.
                RectangleF itemBounds = new RectangleF(-topSize.Width / 2, -topSize.Height / 2, topSize.Width, topSize.Height);

                RectangleF circleBounds = itemBounds;

                float inflation = topSize.Width * 0.3f;

                circleBounds.Inflate(-inflation, -inflation);

                gTop.DrawEllipse(itemPen, circleBounds);

                gTop.DrawLine(itemPen, itemBounds.Left, 0, itemBounds.Right, 0);

                gTop.DrawLine(itemPen, 0, itemBounds.Top, 0, itemBounds.Bottom);

                if (DesignMode)
                {
                    gTop.DrawString(Name, CaldeviaFonts.SmallFont, Brushes.Black, itemBounds.Width / 4, itemBounds.Height / 4);
                }
            }
        }

        protected override void DrawToolBar(Graphics g, ViewMode viewMode)
        {
            SizeF3D itemSize = Size;

            // Toolbar coordinates are relative to the item centre: the corner sits at the item's
            // far X edge and its lowest Y and Z, using the magnified Size.
            PointF3D upperLeft = new PointF3D(itemSize.Length / 2, (-itemSize.Width / 2), (-itemSize.Height / 2));

            BoxF magnifyBoundsWorld = CalculateMagnifyBounds(upperLeft);
            // The magnify box starts 5 units beyond that edge; the reduce box has the same size
            // and is shifted by one item size in Y and Z.
            BoxF reduceBoundsWorld = CalculateReduceBounds(upperLeft);

            RectangleF magnifyBounds;
            RectangleF reduceBounds;

            // The side view projects onto the XZ plane; any other mode projects onto XY.
            if (viewMode == ViewMode.Side)
            {
                magnifyBounds = magnifyBoundsWorld.XZPlane;
                reduceBounds = reduceBoundsWorld.XZPlane;
            }
            else
            {
                magnifyBounds = magnifyBoundsWorld.XYPlane;
                reduceBounds = reduceBoundsWorld.XYPlane;
            }

            Pen pen = new Pen(CaldeviaColours.GetColour(Color.Turquoise));
            g.DrawRectangle(pen, magnifyBounds.Left, magnifyBounds.Top, magnifyBounds.Width, magnifyBounds.Height);            

            // Inside a 2-unit inset, a horizontal and a vertical line form the plus sign of the
            // magnify button.
            magnifyBounds.Inflate(-2, -2);
            g.DrawLine(pen, magnifyBounds.Left, magnifyBounds.Top + magnifyBounds.Height / 2, magnifyBounds.Right, magnifyBounds.Top + magnifyBounds.Height / 2);
            g.DrawLine(pen, magnifyBounds.Left + magnifyBounds.Width / 2, magnifyBounds.Top, magnifyBounds.Left + magnifyBounds.Width / 2, magnifyBounds.Bottom);

            g.DrawRectangle(pen, reduceBounds.Left, reduceBounds.Top, reduceBounds.Width, reduceBounds.Height);

            // The reduce button gets only a horizontal line, which draws a minus sign.
            reduceBounds.Inflate(-2, -2);
            g.DrawLine(pen, reduceBounds.Left, reduceBounds.Top + magnifyBounds.Height / 2, reduceBounds.Right, reduceBounds.Top + magnifyBounds.Height / 2);

            pen.Dispose();
        }

        public override void PerformToolBarAction(PointF3D mousePoint, MouseButtons button)
        {
            PointF3D itemLocation = Location;

            // Same corner as in DrawToolBar, but in world coordinates offset from Location.
            PointF3D upperLeft = new PointF3D(itemLocation.X + Size.Length / 2, Location.Y - (Size.Width / 2), Location.Z - (Size.Height / 2));
            
            BoxF magnifyBoundsWorld = CalculateMagnifyBounds(upperLeft);
            
            // A NaN Y marks a click in the side view, so the hit test uses the XZ plane; otherwise
            // it uses XY.
            if (double.IsNaN(mousePoint.Y))
            {
                RectangleF magnifyBoundsXZ = magnifyBoundsWorld.XZPlane;
                if (magnifyBoundsXZ.Contains(mousePoint.XZPlane))
                {
                    // A hit on the magnify box raises magnification in 0.5 steps up to 4.0; any
                    // other point lowers it, stopping at 0.5, e.g. 1.0 goes to 0.5 and then no
                    // further.
                    if (Magnification < 4.0f)
                    {
                        Magnification += 0.5f;

                    }
                }
                else
                {
                    if (Magnification > 0.5f)
                    {
                        Magnification -= 0.5f;

                    }
                }
            }
            else
            {
                RectangleF magnifyBoundsXY = magnifyBoundsWorld.XYPlane;
                if (magnifyBoundsXY.Contains(mousePoint.XYPlane))
                {
                    if (Magnification < 4.0f)
                    {
                        Magnification += 0.5f;

                    }
                }
                else
                {
                    if (Magnification > 0.5f)
                    {
                        Magnification -= 0.5f;

                    }
                }
            }
        }

        protected override void RecomputeToolBarBounds(Region3D currentBounds)
        {
            float margin = 5.0f;
            // The region starts 5 units past the item's X edge. It is one item size deep and two
            // item sizes wide and high, which holds the magnify box and the reduce box shifted one
            // item size from it.
            PointF3D upperLeft = new PointF3D(Location.X + Size.Length / 2 + margin, Location.Y - (Size.Width / 2), Location.Z - (Size.Height / 2));
            float itemSize = ToolBarItemSize;
            SizeF3D toolBarSize = new SizeF3D(itemSize, itemSize * 2, itemSize * 2);
            currentBounds.Redefine(upperLeft, toolBarSize);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The sensor is released only on explicit disposal, not when disposing is false.
            if (disposing)
            {
                if (_sensor != null)
                {
                    _sensor.Dispose();
                }
            }
        }

        protected virtual void OnMagnificationChanged(MonitoringPointMagnificationChangedEventArgs e)
        {
            if (MagnificationChanged != null)
            {
                MagnificationChanged(this, e);
            }
        }

        private BoxF CalculateMagnifyBounds(PointF3D upperRight)
        {
            float margin = 5.0f;

            float itemSize = ToolBarItemSize;

            // Example with the default size: itemSize is 10, so the box runs from X + 5 to X + 15
            // and spans 10 in Y and Z from the given corner.
            return new BoxF(upperRight.X + margin, upperRight.Y, upperRight.Z, itemSize, itemSize, itemSize);
        }

        private BoxF CalculateReduceBounds(PointF3D upperRight)
        {
            float margin = 5.0f;   
            float itemSize = ToolBarItemSize;

            // Shifted by one item size in both Y and Z, so in either projection it sits next to
            // the magnify box without overlapping it.
            return new BoxF(upperRight.X + margin, upperRight.Y + itemSize, upperRight.Z + itemSize, itemSize, itemSize, itemSize);
        }
    }       
}

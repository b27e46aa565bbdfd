/*
 * Draws a GNSS antenna in side and top views as a filled ellipse with a circle and cross on top,
 * at three times the view object's size. Colours depend on design mode. Outside design mode the
 * fill is the window background and the cross uses the foreground pen. In design mode the fill is
 * a white brush, created once and disposed with the object, and the cross uses the wind colour
 * pen. Resizing by dragging does nothing.
 */
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class GnssAntennaScreenObject : BaseEquipmentScreenObject
    {
        #region Private declarations

        /// <summary>
        /// Applied to every axis; for example, a length of 0.1 is reported as 0.3.
        /// </summary>
        private const float SIZE_SCALING = 3f;
        private Brush _fillBrush;
     
        #endregion

        #region Construction
        public GnssAntennaScreenObject(GnssAntennaViewObject viewObject) : base(viewObject)
        {
        }
        #endregion

        #region Properties

        public override bool Selectable
        {
            get { return true; }
        }

        protected virtual Pen OutlinePen
        {
            get { return ForegroundPen; }
        }

        protected virtual Brush OutlineBrush
        {
            get { return ForegroundBrush; }
        }

        protected virtual Brush FillBrush
        {
            get
            {
                if (!DesignMode)
                {
                    // This brush is not stored in _fillBrush, so Dispose leaves it alone.
                    return CaldeviaBrushes.WindowBackground;
                }

                if (_fillBrush == null)
                {
                    // Created on the first design-mode request and reused until Dispose.
                    _fillBrush = new SolidBrush(CaldeviaColours.GetColour(Color.White));
                }

                return _fillBrush;
            }
        }

        protected virtual Pen CrossPen
        {
            get
            {
                if (!DesignMode)
                    return ForegroundPen;

                return CaldeviaPens.WindColour;
            }
        }
        public override SizeF3D Size
        {
            get
            {
                SizeF3D sz = ViewObject.Size;
                return new SizeF3D(sz.Length * SIZE_SCALING, sz.Width * SIZE_SCALING, sz.Height * SIZE_SCALING);
            }
            // Ignores assignments; the size always follows the view object.
            protected set
            {
                // do nothing
            }
        }

        #endregion

        #region Overridden methods

        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            var bounds = new RectangleF(0, 0, sideSize.Width, sideSize.Height);
            gSide.FillEllipse(FillBrush, bounds);
            gSide.DrawEllipse(ForegroundPen, bounds);
            float wider = System.Math.Max(bounds.Width, bounds.Height);
            // The circle takes the larger side as its diameter and is moved up by half the
            // difference, so it is centred vertically on the ellipse. For example, bounds of 40 ×
            // 20 give a 40 × 40 circle starting at y = -10.
            var cross = new RectangleF(0, -((wider - bounds.Height) / 2), wider, wider);
            gSide.DrawEllipse(CrossPen, cross);
            float bump = cross.Width * 0.3f;
            // Grows each side by 30% of the width, so the cross lines reach past the circle. For a
            // circle 40 wide the bump is 12 and the cross spans 64.
            cross.Inflate(bump, bump);
            DrawCross(gSide, CrossPen, cross);
        }

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            var bounds = new RectangleF(0, 0, topSize.Width, topSize.Height);
            gTop.FillEllipse(FillBrush, bounds);
            gTop.DrawEllipse(ForegroundPen, bounds);
            // Unlike the side view, the circle here matches the bounds exactly, so it is an
            // ellipse whenever the top view is not square.
            var cross = new RectangleF(0, 0, bounds.Width, bounds.Height);
            gTop.DrawEllipse(CrossPen, cross);
            float bump = cross.Width*0.3f;
            cross.Inflate(bump,bump);
            DrawCross(gTop, CrossPen, cross);
        }

        public override void PerformSizing(PointF3D delta)
        {
            // Empty override, so sizing requests leave this shape unchanged.
            return;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Only the brush created here is disposed here; the base class releases its own
                // resources first.
                if (_fillBrush != null)
                {
                    _fillBrush.Dispose();
                }
            }
        }

        #endregion

        protected static void DrawCross(Graphics g, Pen pen, RectangleF outline)
        {
            // Draws a horizontal line through the vertical middle and a vertical line through the
            // horizontal middle, each spanning the whole outline.
            g.DrawLine(pen, outline.Left, outline.Top + (outline.Height / 2), outline.Right, outline.Top + (outline.Height / 2));
            g.DrawLine(pen, outline.Left + (outline.Width / 2), outline.Top, outline.Left + (outline.Width / 2), outline.Bottom);
        }
    }
}

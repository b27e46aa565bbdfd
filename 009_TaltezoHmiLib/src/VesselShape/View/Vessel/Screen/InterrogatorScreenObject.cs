/*
 * Draws an interrogator at 50 times its view-object size, on a bitmap twice that size again. The
 * top view is a D shape rotated by Direction. The side view is a rectangle whose width follows the
 * sine of Direction. The selection box is built once with the view object's move, size and rotate
 * capabilities. Later calls only update its location and size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class InterrogatorScreenObject : BaseEquipmentScreenObject
    {
        /// <summary>
        /// The view-object size is multiplied by this factor for on-screen size.
        /// </summary>
        private const int SIZE_MULTIPLIER = 50;
        private ISelectionBox _selection;

        public InterrogatorScreenObject(InterrogatorViewObject viewObject)
            : base(viewObject)
        {
            
        }

        public override SizeF3D Size
        {
            // A view size of (0.2, 0.2, 0.4) gives a screen size of (10, 10, 20) and, through
            // SizeOnBitmap, a bitmap size of (20, 20, 40).
            get { return MultiplySize(ViewObject.Size, SIZE_MULTIPLIER); }
            // Writes are ignored, because Size always derives from ViewObject.Size.
            protected set {}
        }

        protected override SizeF3D SizeOnBitmap
        {
            get { return MultiplySize(Size, 2); }
        }

        public override bool Selectable
        {
            get { return true; }
        }

        protected override ISelectionBox SelectionBox
        {
            get
            {
                SizeF3D size = Size;
                // Length is used for both horizontal extents, so the selection footprint is
                // square.
                SizeF3D selSize = new SizeF3D(size.Length, Size.Length, Size.Height);

                if (_selection == null)
                {
                    // The Supports flags are copied only here. Later changes to CanRelocate,
                    // CanResize or CanRotate do not reach an existing box.
                    _selection = new SelectionBox(this, Location, selSize);
                    _selection.SupportsMove = ViewObject.CanRelocate;
                    _selection.SupportsSizing = ViewObject.CanResize;
                    _selection.SupportsRotation = ViewObject.CanRotate;
                }
                else
                {
                    _selection.Location = Location;
                    _selection.Size = selSize;
                }

                return _selection;
            }
        }

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            GraphicsContainer containerTop = gTop.BeginContainer();
            gTop.SmoothingMode = SmoothingMode.AntiAlias;
            gTop.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (Matrix m = new Matrix())
            {
                float cx = topSize.Width / 2;
                float cy = topSize.Height / 2;
                float degrees = Convert.ToSingle(Units.RadToDeg(Direction));

                // The origin moves to the bitmap centre before rotating, so the path below is
                // built around (0, 0) and turns about the centre.
                m.Translate(cx, cy);
                m.Rotate(degrees);
                gTop.Transform = m;

                using (GraphicsPath path = new GraphicsPath())
                {
                    // Starting from the centre, the flat back edge is at x = -cy, from y = cx up
                    // to y = -cx, and the top edge then runs to (0, -cx). For a 40x40 bitmap that
                    // is x = -20 from y = 20 to -20. The curve then bulges out to (20, 0).
                    path.AddLine(-cy, cx, -cy, -cx);
                    path.AddLine(-cy, -cx, 0, -cx);

                    PointF[] curvePoints =
                        {
                            new PointF(0, -cx),
                            new PointF(cy, 0),
                            new PointF(0, cx)
                        };

                    // A tension of 0.5 makes the curve through the three points a rounded nose
                    // rather than a sharp point.
                    path.AddCurve(curvePoints, 0.5F);
                    // This bottom edge returns to the path's start point, closing the D.
                    path.AddLine(0, cx, -cy, cx);

                    gTop.FillPath(BackgroundBrush, path);
                    gTop.DrawPath(ForegroundPen, path);
                }
            }

            gTop.EndContainer(containerTop);
        }

        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            GraphicsContainer containerSide = gSide.BeginContainer();
            gSide.SmoothingMode = SmoothingMode.AntiAlias;
            gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (Matrix m = new Matrix())
            {
                float cx = sideSize.Width / 2;
                float cy = sideSize.Height / 2;

                m.Translate(cx, cy);
                gSide.Transform = m;

                gSide.SmoothingMode = SmoothingMode.AntiAlias;
                gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                float sideViewWidth = sideSize.Width;

                // Headings of exactly 0 or π draw a 2-px sliver. Other headings scale the width by
                // |sin(Direction)|: π/2 gives the full width and π/6 gives half.
                if (Direction == 0 || Direction == Math.PI)
                {
                    sideViewWidth = 2;
                }
                else
                {
                    sideViewWidth = Convert.ToSingle(Math.Abs(Math.Sin(Direction) * sideSize.Width));
                }
                gSide.FillRectangle(BackgroundBrush, -sideViewWidth / 2, -cy, sideViewWidth, sideSize.Height);
                gSide.DrawRectangle(ForegroundPen, -sideViewWidth / 2, -cy, sideViewWidth, sideSize.Height);

                if (DesignMode)
                {
                    // With the origin at the centre, (-cx, cy) is the bitmap's bottom-left corner,
                    // so the name sits just below the drawing.
                    gSide.DrawString(Name, CaldeviaFonts.SmallFont, TextBrush, -cx, cy);
                }
            }

            gSide.EndContainer(containerSide);
        }

        private static SizeF3D MultiplySize(SizeF3D currentSize, int factor)
        {
            return new SizeF3D(
                currentSize.Length * factor,
                currentSize.Width * factor,
                currentSize.Height * factor);
        }
    }
}

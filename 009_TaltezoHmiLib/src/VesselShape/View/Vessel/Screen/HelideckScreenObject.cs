/*
 * Draws the helideck symbol. The side view is a filled deck slab over a zigzag support lattice.
 * The top view is an eight-point deck outline, a circle and an "H", all rotated by Direction.
 * Design mode adds an inner outline, yellow line pens, a red reference arrow and the name label.
 * PerformSizing applies the horizontal drag to both length and width, keeping the footprint
 * square.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class HelideckScreenObject : BaseEquipmentScreenObject
    {
        public HelideckScreenObject(Helideck viewObject) : base(viewObject)
        {
        }

        protected override void DrawSideViewToBitmap(Graphics g, SizeF size)
        {
            // The top third of the bitmap is the deck slab, and the lattice fills the lower two
            // thirds.
            g.FillRectangle(BackgroundBrush, 0, 0, size.Width, size.Height / 3);
            g.DrawRectangle(ForegroundPen, 0, 0, size.Width, size.Height / 3);

            float startX = size.Width * 0.1f;
            float endX = size.Width - size.Width * 0.1f;
            float startY = size.Height / 3;
            float endY = startY + ((size.Height / 3) * 2);
            // For a width of 100: startX 10, endX 90, step 20. The loop runs at i = 10, 30, 50 and
            // 70, drawing four V shapes that return to startY at 30, 50, 70 and 90.
            float step = size.Width / 5;

            for (float i = startX; i < endX; i += step)
            {
                g.DrawLine(BackgroundPen, i, startY, i + step / 2, endY);
                g.DrawLine(BackgroundPen, i + step / 2, endY, i + step, startY);
            }

            // This bottom chord joins the V tips, from the first tip at startX + step/2 to the
            // last at endX - step/2.
            g.DrawLine(BackgroundPen, startX + step / 2, endY, endX - step / 2, endY);

            if (DesignMode)
            {
                // The label sits 5% of the height below the drawing size.
                g.DrawString(Name, CaldeviaFonts.SmallFont, TextBrush, 0, size.Height + (size.Height * 0.05f));
            }

        }

        protected override void DrawTopViewToBitmap(Graphics g, SizeF size)
        {
            // These are clones, so the Dispose calls at the end never dispose the shared
            // ForegroundPen.
            Pen lineBackgroundPen = (Pen)ForegroundPen.Clone();
            Pen lineForegroundPen = (Pen)ForegroundPen.Clone();
            if (DesignMode)
            {
                lineBackgroundPen = new Pen(CaldeviaColours.GetColour(Color.Yellow));
                lineForegroundPen = new Pen(CaldeviaColours.GetColour(Color.Yellow), 2);
            }

            // EndContainer restores the transform and rendering settings changed below, so the
            // rotation does not leak to later drawing on g.
            GraphicsContainer containerTop = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            float degrees = Convert.ToSingle(Units.RadToDeg(Direction));

            // Translating to the centre, rotating, then translating back rotates the drawing about
            // the bitmap centre instead of its top-left corner.
            g.TranslateTransform(size.Width / 2, size.Height / 2);
            g.RotateTransform(degrees);
            g.TranslateTransform(-size.Width / 2, -size.Height / 2);

            PointF[] leftOverall = CreateHexagonal(size);
            g.FillPolygon(BackgroundBrush, leftOverall);
            g.DrawPolygon(ForegroundPen, leftOverall);

            // inner hexagonal
            if (DesignMode)
            {
                // Shrinking by 10 and then shifting by 5 insets the inner outline 5 px on every
                // side.
                PointF[] leftInner = CreateHexagonal(new SizeF(size.Width - 10, size.Height - 10));
                Matrix iMatrix = new Matrix();
                iMatrix.Translate(5, 5);
                iMatrix.TransformPoints(leftInner);
                g.DrawPolygon(lineBackgroundPen, leftInner);
                iMatrix.Dispose();
            }

            // circle
            SizeF circleSize = new SizeF(size.Width / 1.7f, size.Height / 1.7f);
            // The circle's diameter is the size divided by 1.7, and it is centred in the bitmap.
            g.DrawEllipse(lineForegroundPen, (size.Width / 2) - (circleSize.Width / 2), (size.Height / 2) - (circleSize.Height / 2), circleSize.Width, circleSize.Height);

            // H
            SizeF hSize = new SizeF(size.Width/5, size.Height/4);
            // The H fits a centred box one fifth of the width by one quarter of the height. Its
            // two uprights are the box's left and right edges, and the crossbar is at mid height.
            RectangleF hRectangle = new RectangleF((size.Width / 2) - (hSize.Width/2), (size.Height / 2) - (hSize.Height/2), hSize.Width, hSize.Height);
            g.DrawLine(lineBackgroundPen, hRectangle.Left, hRectangle.Top, hRectangle.Left, hRectangle.Bottom);
            g.DrawLine(lineBackgroundPen, hRectangle.Right, hRectangle.Top, hRectangle.Right, hRectangle.Bottom);
            g.DrawLine(lineBackgroundPen, hRectangle.Left, hRectangle.Top + (hRectangle.Height/2), hRectangle.Right, hRectangle.Top + (hRectangle.Height/2));

            // reference
            if (DesignMode)
            {
                Pen referencePen = new Pen(Color.Red);
                referencePen.EndCap = LineCap.ArrowAnchor;
                // The arrow starts 10 px right of the H and runs half the bitmap width. Because
                // the transform is still active, it follows the rotated heading.
                g.DrawLine(referencePen, hRectangle.Right + 10, hRectangle.Top + (hRectangle.Height/2), hRectangle.Right + size.Width/2, hRectangle.Top + (hRectangle.Height/2));
                referencePen.Dispose();
            }

            g.EndContainer(containerTop);
            lineBackgroundPen.Dispose();
            lineForegroundPen.Dispose();
        }

        public override void PerformSizing(PointF3D delta)
        {
            SizeF3D size = ViewObject.Size;

            // A NaN component means that axis was not dragged and is left unchanged.
            if (!float.IsNaN(delta.X))
            {
                // The X delta is added to both length and width, so the top-view footprint stays
                // square.
                size.Length += delta.X;
                size.Width += delta.X;
            }

            if (!float.IsNaN(delta.Z))
            {
                size.Height += delta.Z;
            }

            Size = size;
        }

        public override bool Selectable
        {
            get { return true; }
        }

        #region Manage shape function

        private static PointF[] CreateHexagonal(SizeF size)
        {
            double theta = Math.PI / 4;
            // For width W, the side x is W / (2 sin 45° + 1) and the corner offset x1 = y1 = x cos
            // 45°. For W = 100 this gives x ≈ 41.42 and x1 ≈ 29.29, so corners sit at about 29.29
            // and 70.71. The vertical corners use offsets derived from the width, so the shape is
            // regular only when width equals height.
            float x = (float)(size.Width / (2 * Math.Sin(theta) + 1));
            float x1 = (float)(x * Math.Cos(theta));
            float y1 = (float)(x * Math.Sin(theta));

            // There are nine points because the last repeats the first, closing the outline.
            PointF[] points ={
                                      new PointF(0, y1),
                                      new PointF(x1, 0),
                                      new PointF(x1 + x, 0),
                                      new PointF(size.Width, y1),
                                      new PointF(size.Width, y1 + x),
                                      new PointF(x1 + x, size.Height),
                                      new PointF(x1, size.Height),
                                      new PointF(0, y1 + x),
                                      new PointF(0, y1),
                                  };

            return points;
        }

        #endregion
    }
}

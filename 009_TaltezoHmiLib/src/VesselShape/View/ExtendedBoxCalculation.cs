/*
 * Computes where an extended rectangle lies relative to a base rectangle centred on the origin,
 * choosing the corner it grows from by the quadrant of an orientation angle in radians. Each
 * non-empty result has extendedSize as its size and shares two edges with the base rectangle.
 */
using System;

using System.Drawing;

namespace Taltezo.HmiLib.VesselShape.View
{
    public static class ExtendedBoxCalculation
    {
        private const double ANGLE_90 = Math.PI/2;
        private const double ANGLE_180 = Math.PI;
        private const double ANGLE_270 = Math.PI*1.50;
        private const double ANGLE_360 = Math.PI*2;

        public static RectangleF CalculateTopRectangle(SizeF size, SizeF extendedSize, float orientation)
        {
            RectangleF selectionRectangle = RectangleF.Empty;

            // Negative angles are shifted up by one full turn, so -π/2 becomes 3π/2; an angle
            // below -2π stays negative and falls in the first branch, and one above 2π matches no
            // branch and returns RectangleF.Empty.
            if (orientation < 0f)
            {
                orientation = Convert.ToSingle((ANGLE_360 + orientation));
            }
            // Example: base 10x4 and extended 30x12 at angle 0 give x = -5 and y = -(12 - 2) =
            // -10, so the box spans -5..25 across and -10..2 down, sharing the base's left and
            // bottom edges.
            if (orientation <= Convert.ToSingle(ANGLE_90))
            {
                selectionRectangle = new RectangleF(-size.Width / 2f, -(extendedSize.Height - size.Height / 2f),
                    extendedSize.Width, extendedSize.Height);
            }
            else if (orientation <= Convert.ToSingle(ANGLE_180))
            {
                // The second quadrant mirrors it leftward: x = -(30 - 5) = -25, so the box spans
                // -25..5 and shares the base's right edge.
                selectionRectangle = new RectangleF(-(extendedSize.Width - size.Width / 2f),
                    -(extendedSize.Height - size.Height / 2f), extendedSize.Width, extendedSize.Height);
            }
            else if (orientation <= Convert.ToSingle(ANGLE_270))
            {
                selectionRectangle = new RectangleF(-(extendedSize.Width - size.Width / 2f), -size.Height / 2f,
                    extendedSize.Width, extendedSize.Height);
            }
            else if (orientation <= Convert.ToSingle(ANGLE_360))
            {
                selectionRectangle = new RectangleF(-size.Width / 2f, -size.Height / 2f, 
                    extendedSize.Width, extendedSize.Height);
            }

            return selectionRectangle;
        }


        public static RectangleF CalculateSideRectangle(SizeF size, SizeF extendedSize, float orientation, float heightDifference)
        {
            RectangleF selectionRectangle = RectangleF.Empty;
            // A negative height difference makes the box grow upward from the base's bottom edge;
            // otherwise it grows downward from the base's top edge.
            bool addMargins = heightDifference < 0f;
            if (orientation < 0f)
            {
                orientation = Convert.ToSingle((ANGLE_360 + orientation));
            }
            
            // Horizontally only two cases remain: angles in the first or fourth quadrant grow to
            // the right, those in (π/2, 3π/2] to the left.
            if (orientation <= Convert.ToSingle(ANGLE_90) ||
                (orientation > Convert.ToSingle(ANGLE_270) && orientation <= Convert.ToSingle(ANGLE_360)))
            {
                if (addMargins)
                {
                    selectionRectangle = new RectangleF(-size.Width / 2f, -(extendedSize.Height - size.Height / 2f),
                        extendedSize.Width, extendedSize.Height);
                }
                else
                {
                    selectionRectangle = new RectangleF(-size.Width / 2f, -size.Height / 2f, 
                        extendedSize.Width, extendedSize.Height);
                }
            }
            else if (orientation <= Convert.ToSingle(ANGLE_270))
            {
                if (addMargins)
                {
                    selectionRectangle = new RectangleF(-(extendedSize.Width - size.Width / 2f),
                        -(extendedSize.Height - size.Height / 2f), extendedSize.Width, extendedSize.Height);
                }
                else
                {
                    selectionRectangle = new RectangleF(-(extendedSize.Width - size.Width / 2f), -size.Height / 2f,
                        extendedSize.Width, extendedSize.Height);
                }
            }

            return selectionRectangle;
        }
    }
}

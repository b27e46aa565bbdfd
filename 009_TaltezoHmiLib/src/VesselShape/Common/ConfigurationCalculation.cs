/*
 * Maps a vessel's three-dimensional extent onto a screen area and converts points and sizes
 * between vessel and screen coordinates, with X following vessel length, Y width and Z height.
 * VesselBoundsToScreenBounds scales the vessel by one factor so its most constraining dimension
 * fills the view, and the size of the box it returns is what the other methods take as the
 * vessel's screen size. The point conversions flip axes by the reference-point orientation, scale
 * each axis by the ratio of screen size to vessel size and offset by a screen reference point.
 * ScreenToVessel undoes VesselToScreen step by step. The methods are static and keep no state.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Common
{
    public static class ConfigurationCalculation
    {
        /// <summary>
        /// One scale factor is used for all three axes so the vessel keeps its proportions, and the
        /// box starts at the view location, shifted on the axes that have room to spare. Example: a
        /// vessel 100 long, 20 wide and 10 high in a view 200, 100, 50 gives ratios 0.2 and 0.1, so
        /// width is compared; the view ratio 0.5 is not below 0.2, so length fills the view, giving
        /// size 200, 40, 20 with Y moved by 30 and Z by 15.
        /// </summary>
        public static BoxF VesselBoundsToScreenBounds( SizeF3D vesselSize, BoxF viewBounds)
        {
            bool fitWidth = true;

            SizeF3D viewSize = viewBounds.Size;

            // Width and height are taken relative to length, and the larger ratio decides which
            // cross dimension is compared with the view; a zero length yields infinity or NaN
            // here, since float division does not throw.
            float vesselRatioZ = vesselSize.Width / vesselSize.Length;
            float vesselRatioH = vesselSize.Height / vesselSize.Length; 
          
            float maxVesselRatioZandH = 0;
            float maxViewRatioZandH = 0;

            if (vesselRatioZ >= vesselRatioH)
            {
                maxVesselRatioZandH = vesselRatioZ;
                maxViewRatioZandH = viewSize.Width / viewSize.Length;
            }
            else
            {
                fitWidth = false;
                maxVesselRatioZandH = vesselRatioH;
                maxViewRatioZandH = viewSize.Height / viewSize.Length; 
            }


            PointF3D vesselScreenLocation = viewBounds.Location;
            SizeF3D vesselScreenSize = SizeF3D.Default;

            // A view ratio below the vessel's means the vessel is relatively wider (or taller)
            // than the view, so that cross dimension must fill the view and length shrinks with
            // it; otherwise length is the limiting dimension.
            if (maxViewRatioZandH < maxVesselRatioZandH)
            {
                if (fitWidth)
                {
                    vesselScreenSize.Width = viewSize.Width;
                    // Screen width over vessel width is the common scale factor, applied to the
                    // other two axes so they shrink or grow by the same amount.
                    vesselScreenSize.Height = (vesselScreenSize.Width / vesselSize.Width) * vesselSize.Height;
                    vesselScreenSize.Length = (vesselScreenSize.Width / vesselSize.Width) * vesselSize.Length;
                    vesselScreenLocation.X = (viewSize.Length / 2 - vesselScreenSize.Length / 2) + vesselScreenLocation.X;
                    vesselScreenLocation.Z = (viewSize.Height / 2 - vesselScreenSize.Height / 2) + vesselScreenLocation.Z;
                }
                else
                {
                    // Same as the width case, with height as the dimension that fills the view.
                    vesselScreenSize.Height = viewSize.Height;
                    vesselScreenSize.Width = (vesselScreenSize.Height / vesselSize.Height) * vesselSize.Width;
                    vesselScreenSize.Length = (vesselScreenSize.Height / vesselSize.Height) * vesselSize.Length;
                    vesselScreenLocation.X = (viewSize.Length / 2 - vesselScreenSize.Length / 2) + vesselScreenLocation.X;
                    vesselScreenLocation.Y = (viewSize.Width / 2 - vesselScreenSize.Width / 2) + vesselScreenLocation.Y;
                }                
            }
            else
            {
                // vessel has a wider shape that the area we are trying to display on, we need to fit the width of the area
                // and correct the height of the vessel. 
                vesselScreenSize.Length = viewSize.Length;
                vesselScreenSize.Width = (vesselScreenSize.Length / vesselSize.Length) * vesselSize.Width;
                vesselScreenSize.Height = (vesselScreenSize.Length / vesselSize.Length) * vesselSize.Height;
                vesselScreenLocation.Y = (viewSize.Width / 2 - vesselScreenSize.Width / 2) + vesselScreenLocation.Y;
                vesselScreenLocation.Z = (viewSize.Height / 2 - vesselScreenSize.Height / 2) + vesselScreenLocation.Z;
            }
 
            return new BoxF( vesselScreenLocation, vesselScreenSize);
        }

        /// <summary>
        /// Flips the axes that point against the screen's (X Negative, Y or Z Positive; screen Y and Z
        /// grow downwards), then scales each axis by the screen-to-vessel size ratio and offsets it
        /// by the screen reference point.
        /// </summary>
        public static PointF3D VesselToScreen(PointF3D screenReferencePoint, RefPointOrientation orientation, PointF3D vesselPoint, SizeF3D vesselSize, SizeF3D vesselScreenSize )
        {
            PointF3D screenPoint = PointF3D.Default;

            PointF3D transVesselPoint = new PointF3D((orientation.X == AxisOrientation.Negative) ? -vesselPoint.X : vesselPoint.X,
                                                     (orientation.Y == AxisOrientation.Postive) ? -vesselPoint.Y : vesselPoint.Y,
                                                     (orientation.Z == AxisOrientation.Postive) ? -vesselPoint.Z : vesselPoint.Z);

            // Example: a vessel X of 25 on a vessel 100 long drawn 200 long, with reference X 40
            // and no flip, lands at 25 / 100 * 200 + 40 = 90.
            screenPoint.X = (transVesselPoint.X / vesselSize.Length) * vesselScreenSize.Length + screenReferencePoint.X;
            screenPoint.Y = (transVesselPoint.Y / vesselSize.Width)  * vesselScreenSize.Width  + screenReferencePoint.Y;
            screenPoint.Z = (transVesselPoint.Z / vesselSize.Height) * vesselScreenSize.Height + screenReferencePoint.Z;

            return screenPoint;
        }

        public static PointF3D ScreenToVessel(PointF3D screenReferencePoint, RefPointOrientation orientation, PointF3D screenPoint, SizeF3D vesselSize, SizeF3D vesselScreenSize)
        {
            PointF3D transScreenPoint = screenPoint;

            // The reference point is removed first, the reverse of the order in VesselToScreen, so
            // a point converted there and back with the same arguments comes back up to float
            // rounding.
            transScreenPoint.X -= screenReferencePoint.X;
            transScreenPoint.Y -= screenReferencePoint.Y;
            transScreenPoint.Z -= screenReferencePoint.Z;

            // Negation is its own inverse, so the same orientation tests as in VesselToScreen undo
            // the flip.
            PointF3D transVesselPoint = new PointF3D((orientation.X == AxisOrientation.Negative) ? -transScreenPoint.X : transScreenPoint.X,
                                                     (orientation.Y == AxisOrientation.Postive) ? -transScreenPoint.Y : transScreenPoint.Y,
                                                     (orientation.Z == AxisOrientation.Postive) ? -transScreenPoint.Z : transScreenPoint.Z);


            PointF3D vesselPoint = PointF3D.Default;

            // Scaling uses vessel size over screen size, the inverse of the forward ratio.
            vesselPoint.X = (transVesselPoint.X / vesselScreenSize.Length) * vesselSize.Length;
            vesselPoint.Y = (transVesselPoint.Y / vesselScreenSize.Width) * vesselSize.Width;
            vesselPoint.Z = (transVesselPoint.Z / vesselScreenSize.Height) * vesselSize.Height;

            return vesselPoint;
        }

        public static SizeF3D VesselToScreen( SizeF3D sizeOnVessel, SizeF3D vesselSize, SizeF3D screenSize )
        {
            // Extents are scaled per axis only, with no reference offset and no orientation flip,
            // as a size has no origin or sign of direction.
            SizeF3D screenSizeF3D = SizeF3D.Default;

            screenSizeF3D.Length = (sizeOnVessel.Length / vesselSize.Length) * screenSize.Length;
            screenSizeF3D.Height = (sizeOnVessel.Height / vesselSize.Height) * screenSize.Height;
            screenSizeF3D.Width = (sizeOnVessel.Width / vesselSize.Width) * screenSize.Width;

            return screenSizeF3D;
        }

        public static SizeF3D ScreenToVessel(SizeF3D sizeOnScreen, SizeF3D vesselSize, SizeF3D vesselScreenSize)
        {
            SizeF3D vesselSizeF3D = SizeF3D.Default;

            // Reverse of the size overload of VesselToScreen; with the same vessel and screen
            // sizes the two cancel out.
            vesselSizeF3D.Length = (sizeOnScreen.Length / vesselScreenSize.Length) * vesselSize.Length;
            vesselSizeF3D.Height = (sizeOnScreen.Height / vesselScreenSize.Height) * vesselSize.Height;
            vesselSizeF3D.Width = (sizeOnScreen.Width / vesselScreenSize.Width) * vesselSize.Width;

            return vesselSizeF3D;
        }

        public static PointF3D CalculateReferencePoint( float loa, float depth, float frame0ToAft, float beam)
        {
            // The point lies frame0ToAft along the length axis, at half the beam across, which is
            // the centreline, and at the given depth in height.
            return new PointF3D(frame0ToAft, beam / 2, depth);
        }
    }
}

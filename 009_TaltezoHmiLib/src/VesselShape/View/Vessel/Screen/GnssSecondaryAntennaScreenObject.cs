/*
 * Draws a secondary GNSS antenna as a circle with a cross, three times its view-object size. When
 * the antenna is beam mounted, it also draws a line toward the primary antenna. That line depends
 * on the primary antenna's position converted to pixels, so bitmap caching is off while beam
 * mounted. The BeamMountedChanged subscription keeps that setting and the cache in step with the
 * view object. Size and PerformSizing ignore changes, so the size stays tied to the view object.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class GnssSecondaryAntennaScreenObject : BaseEquipmentScreenObject
    {
        private const float SIZE_SCALING = 3;

        public GnssSecondaryAntennaScreenObject( GnssSecondaryAntennaViewObject viewObject )
            : base( viewObject )
        {
            UseCache = !viewObject.BeamMounted;
            viewObject.BeamMountedChanged += OnBeamMountedChanged;
        }

        public override bool Selectable
        {
            get
            {
                return true;
            }
        }

        public override SizeF3D Size
        {
            get
            {
                SizeF3D rovSize = ViewObject.Size;
                // A view object of 0.2 × 0.2 × 0.1 gives 0.6 × 0.6 × 0.3 here.
                return new SizeF3D( rovSize.Length * SIZE_SCALING, rovSize.Width * SIZE_SCALING, rovSize.Height * SIZE_SCALING );
            }

            protected set
            {
                // do not allow any value
            }
        }

        protected virtual Pen CrossPen
        {
            get
            {
                // Design mode draws the circle and cross in a separate colour; otherwise they use
                // the foreground pen.
                if( !DesignMode )
                {
                    return ForegroundPen;
                }
                return CaldeviaPens.WindColour;
            }
        }

        public override void PerformSizing( PointF3D delta )
        {
            return;
        }

        protected override void DrawSideViewToBitmap( Graphics gSide, SizeF sideSize )
        {
            RectangleF r = new RectangleF( 0, 0, sideSize.Width, sideSize.Height );

            PointF3D beamVector = BeamVector;
            if( beamVector.IsValid )
            {
                GraphicsContainer gCont = gSide.BeginContainer();
                gSide.SmoothingMode = SmoothingMode.AntiAlias;
                gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // Move centre of system to bottom centre
                gSide.TranslateTransform( r.Width / 2, r.Bottom );
                // The vector's X and Z are drawn from the bottom centre, so the side view shows
                // the beam's horizontal and vertical offset, and Y is unused.
                gSide.DrawLine( ForegroundPen, 0, 0, beamVector.X, beamVector.Z );
                gSide.EndContainer( gCont );
            }
            
            gSide.SmoothingMode = SmoothingMode.AntiAlias;
            gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gSide.DrawEllipse( ForegroundPen, r );
            
            float diameter = Math.Max( r.Width, r.Height );
            // The second circle takes the larger side as its diameter. For a 30 × 10 bitmap the
            // diameter is 30 and the top is −10, so the circle spans y −10 to 20 and shares the
            // rectangle's centre (15, 5).
            RectangleF largeCircle = new RectangleF( 0, -( diameter - r.Height ) / 2, diameter, diameter );
            gSide.DrawEllipse( CrossPen, largeCircle );
            
            // the cross extends beyond the circle a percentage of the circle's diameter
            float margin = largeCircle.Width * 0.30f;
            // Inflating by 30% of the diameter on every side makes the cross 1.6 times the
            // circle's diameter; a 30 circle gives a 48 cross.
            largeCircle.Inflate( margin, margin );

            DrawCross( gSide, CrossPen, largeCircle );
        }

        protected override void DrawTopViewToBitmap( Graphics gTop, SizeF topSize )
        {
            RectangleF r = new RectangleF( 0, 0, topSize.Width, topSize.Height );

            PointF3D beamVector = BeamVector;
            if( beamVector.IsValid )
            {
                GraphicsContainer gCont = gTop.BeginContainer();
                gTop.SmoothingMode = SmoothingMode.AntiAlias;
                gTop.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gTop.TranslateTransform( r.Width / 2, r.Height / 2 );
                // The top view draws the vector's X and Y from the bitmap centre.
                gTop.DrawLine( ForegroundPen, 0, 0, beamVector.X, beamVector.Y );
                gTop.EndContainer( gCont );
            }

            gTop.SmoothingMode = SmoothingMode.AntiAlias;
            gTop.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            RectangleF largeCircle = r;
            // Unlike in the side view, the circle is just the bitmap rectangle, so it is an
            // ellipse when the rectangle is not square.
            gTop.DrawEllipse( CrossPen, largeCircle );

            // the cross extends beyond the circle a percentage of the circle's diameter
            float margin = largeCircle.Width * 0.30f;
            largeCircle.Inflate( margin, margin );

            DrawCross( gTop, CrossPen, largeCircle );
        }

        protected static void DrawCross( Graphics g, Pen pen, RectangleF outline )
        {
            // Draws a horizontal and then a vertical line through the outline's centre, each
            // spanning the full width or height.
            g.DrawLine( pen, outline.Left, outline.Top + outline.Height / 2, outline.Right, outline.Top + outline.Height / 2 );
            g.DrawLine( pen, outline.Left + outline.Width / 2, outline.Top, outline.Left + outline.Width / 2, outline.Bottom );
		}

		/// <summary>
		/// Calculates the beam vector from this antenna toward the primary antenna.
		/// If beam is not mounted the beam vector will be empty. 
		/// </summary>
		private PointF3D BeamVector
		{
			get
			{
				GnssSecondaryAntennaViewObject vo = ViewObject as GnssSecondaryAntennaViewObject;
				// Without a beam mount or a meters-to-pixels conversion, the vector is
				// PointF3D.Empty.
				if( vo.BeamMounted && ConvertMetersToPixels != null )
				{
					// Transform meters to pixels. Point scaling gives noise on distances
					PointF3D p1 = ConvertMetersToPixels( vo.PrimaryAntennaLocation, SizeF3D.Empty ).Location;
					// Each location is converted on its own and the difference is taken in pixels,
					// so the vector points from this antenna (p2) to the primary (p1).
					PointF3D p2 = ConvertMetersToPixels( vo.Location, SizeF3D.Empty ).Location;

					return p1 - p2;
				}
				return PointF3D.Empty;
			}
		}

        private void OnBeamMountedChanged( object sender, EventArgs e )
        {
            GnssSecondaryAntennaViewObject vo = sender as GnssSecondaryAntennaViewObject;
            // Caching follows the mount state because the beam line tracks the primary antenna,
            // and UpdateCache is called after the setting changes.
            UseCache = !vo.BeamMounted;
            this.UpdateCache();
        }
    }
}

/*
 * Draws a navigation reference point as a circle with a cross and its name, at a fixed size of 15
 * by 15 by 15. Neither the Size setter nor PerformSizing can change that size. The top and side
 * views share the same drawing routine.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class NavigationReferenceScreenObject : BaseEquipmentScreenObject
    {
        private SizeF3D _size;

        public NavigationReferenceScreenObject( NavigationReferenceViewObject viewObject )
            : base( viewObject )
        {
            // This fixed size replaces whatever the view object holds, and the empty Size setter
            // keeps it.
            _size = new SizeF3D( 15, 15, 15 );
        }

        public override SizeF3D Size
        {
            get
            {
                return this._size;
            }
            protected set
            {
            }
        }

        protected override void DrawTopViewToBitmap( Graphics gTop, SizeF topSize )
        {
            DrawNavigationReferencePoint( gTop, topSize );
        }

        protected override void DrawSideViewToBitmap( Graphics gSide, SizeF sideSize )
        {
             DrawNavigationReferencePoint( gSide, sideSize );
        }

        public override void PerformSizing( PointF3D delta )
        {
            return;
        }

        public override bool Selectable
        {
            get { return true; }
        }

        private void DrawNavigationReferencePoint( Graphics g, SizeF size )
        {
            // Nothing is drawn for an empty size.
            if( !size.IsEmpty )
            {
                RectangleF r = new RectangleF( 0, 0, size.Width, size.Height );
                RectangleF r2 = r;
                // r2 is r grown by half its size on every side, so it is twice as large with the
                // same centre and the cross reaches beyond the circle. A 15 × 15 bitmap gives a
                // circle from 0 to 15 and cross lines from −7.5 to 22.5.
                r2.Inflate( size.Width*0.5f, size.Height*0.5f);
                PointF center = new PointF( r2.Left + r2.Width / 2, r2.Top + r2.Height / 2 );
 
                g.DrawEllipse( ForegroundPen, r );
                g.DrawLine( ForegroundPen, r2.Left, center.Y, r2.Right, center.Y );
                g.DrawLine( ForegroundPen, center.X, r2.Top, center.X, r2.Bottom );
                // The name starts at the horizontal middle of the bottom edge.
                g.DrawString( this.Name, CaldeviaFonts.SmallFont, TextBrush, size.Width/2, size.Height );
            }
        }
    }
}

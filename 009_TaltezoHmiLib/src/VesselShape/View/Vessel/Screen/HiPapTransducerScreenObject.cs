/*
 * Draws a transducer as a disc on a short shaft. The side view shows a narrow shaft from the top
 * edge with the disc below it, and the top view shows two concentric circles. The disc diameter is
 * 95% of the screen height, or of the width when the height is NaN, and the shaft is half of that.
 * Sizing moves all three dimensions together.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class HiPapTransducerScreenObject : BaseEquipmentScreenObject
    {
        private const float DIAMETER_RATIO = 0.95f;

        public HiPapTransducerScreenObject( HiPapTransducerViewObject viewObject )
            : base( viewObject )
        {
        }

        public override bool Selectable
        {
            get { return true; }
        }

        private float TransponderDiameter
        {
            get
            {
                SizeF3D size = Size;
                // A height of 20 gives a disc of 19 and a shaft of 9.5.
                if( !float.IsNaN( size.Height ) )
                    return size.Height * DIAMETER_RATIO;
                return size.Width * DIAMETER_RATIO;
            }
        }

        private float TransponderShaftDiameter
        {
            get { return TransponderDiameter * 0.5f; }
        }

        public override void PerformSizing( PointF3D delta )
        {
            SizeF3D size = ViewObject.Size;
            // Only the first non-NaN delta component is used, and it is added to length, width and
            // height alike. For example, (NaN, 2, 5) grows every dimension by 2, and an all-NaN
            // delta adds 0.
            float value = 0;
            // find first valid sizing argument
            if( !float.IsNaN( delta.X ) )
            {
                value = delta.X;
            }
            else if( !float.IsNaN( delta.Y ) )
            {
                value = delta.Y;
            }
            else if( !float.IsNaN( delta.Z ) )
            {
                value = delta.Z;
            }

            size.Length += value;
            size.Width += value;
            size.Height += value;
            // Starts from the view object's size and writes the result through this object's Size
            // setter.
            Size = size;
        }

        protected override void DrawSideViewToBitmap( Graphics gSide, SizeF sideSize )
        {
            float x = sideSize.Width / 2;
            // The shaft height is 5% of the bitmap height; a 200-high bitmap gives a 10-high
            // shaft.
            float ratioTransducerShaftHeightAndShipLength = 0.050000012f;

            // transponder shaft
            RectangleF transducerShaftRectangle = new RectangleF(
                    x - TransponderShaftDiameter / 2
                    , 0
                    , TransponderShaftDiameter
                    , sideSize.Height * ratioTransducerShaftHeightAndShipLength
                    );
            gSide.FillRectangle( BackgroundBrush, transducerShaftRectangle );
            gSide.DrawRectangle( ForegroundPen, transducerShaftRectangle.X, transducerShaftRectangle.Y
                    , transducerShaftRectangle.Width, transducerShaftRectangle.Height );

            // transponder
            float transponderDiameter = TransponderDiameter;
            // The disc hangs directly under the shaft, centred on the same x.
            RectangleF r = new RectangleF(
                    x - transponderDiameter / 2
                    , transducerShaftRectangle.Bottom
                    , transponderDiameter
                    , transponderDiameter
                    );
            gSide.FillEllipse( BackgroundBrush, r );
            gSide.DrawEllipse( ForegroundPen, r );

            if( DesignMode )
            {
                // In design mode the name is drawn at the bottom edge.
                gSide.DrawString( this.Name, CaldeviaFonts.SmallFont, TextBrush, 0, sideSize.Height );
            }
        }

        protected override void DrawTopViewToBitmap( Graphics gTop, SizeF topSize )
        {
            float transponderDiameter = TransponderDiameter;
            float transponderShaftDiameter = TransponderShaftDiameter;

            // transponder
            float x = topSize.Width / 2 - transponderDiameter / 2;
            float y = topSize.Height / 2 - transponderDiameter / 2;
            // The disc is centred in the bitmap, and the shaft circle is drawn after it so it sits
            // on top.
            gTop.FillEllipse( BackgroundBrush, x, y, transponderDiameter, transponderDiameter );
            gTop.DrawEllipse( ForegroundPen, x, y, transponderDiameter, transponderDiameter );

            // transporder shaft
            x = topSize.Width / 2 - transponderShaftDiameter / 2;
            y = topSize.Height / 2 - transponderShaftDiameter / 2;
            gTop.FillEllipse( BackgroundBrush, x, y, transponderShaftDiameter, transponderShaftDiameter );
            gTop.DrawEllipse( ForegroundPen, x, y, transponderShaftDiameter, transponderShaftDiameter );
        }
    }
}

/*
 * Draws a crane in the vessel top and side views, and works out its selection box and 3D bounds.
 * Direction, in radians, drives all of it. The top view rotates a boom rectangle inside a dashed
 * reach circle. The side view and the bounds use CalculateCraneRotation to squeeze the crane
 * horizontally by how far the boom turns from the ship's centre line, to mirror it, or to reduce
 * it to a thin vertical line. The bitmap footprint and the selection box are both twice the boom
 * length on each horizontal side, which matches the reach circle's diameter.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Taltezo.Services;
using Taltezo.Services.Conversion;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class CraneScreenObject : BaseEquipmentScreenObject
    {
        /// <summary>
        /// Created on the first read of SelectionBox and reused on later reads.
        /// </summary>
        private ISelectionBox _selection;


        // Mimics mounting of crane i.e. where kingpost connects to hull
        private PointF[] crane = { new PointF( 4, 21 ), new PointF( 7, 13 ), new PointF( 10, 0 ), 
                                            new PointF( -10, 0 ), new PointF( -5, 25 ), new PointF( -2, 27.5f ), 
                                            new PointF( 0, 35 ), new PointF( 29, 58.5f ), new PointF( 33, 60 ),
                                            new PointF( 34.5f, 58 ), new PointF( 30, 54 ), new PointF( 28, 55 ),
                                            new PointF( 4, 35 ), new PointF( 2, 30 ), 
                                            new PointF( 37, 60 ), new PointF( 50, 60 ), new PointF( 47, 40 ), new PointF( 46, 40 ), 
                                            new PointF( 46, 0 ), new PointF( 46, 40 ), new PointF( 45, 40 ), new PointF( 41, 53 )
                                        };



        public CraneScreenObject( Crane viewObject )
            : base( viewObject )
        {
        }

        protected override SizeF3D SizeOnBitmap
        {
            get
            {
                SizeF3D size = this.Size;
                // Length and width both become twice the boom length, and the boom's own width is
                // ignored; a 10 m boom gives a 20 by 20 footprint.
                return new SizeF3D( size.Length * 2, size.Length * 2, size.Height );
            }
        }

        protected override void DrawTopViewToBitmap( Graphics gTop, SizeF topSize )
        {
            using( Pen dashedPen = (Pen) ForegroundPen.Clone() )
            {
                dashedPen.DashStyle = DashStyle.Dot;
                dashedPen.DashPattern = new float[] { 5f, 6.5f };
                dashedPen.Width = 1;

                GraphicsContainer gCont = gTop.BeginContainer();
                gTop.SmoothingMode = SmoothingMode.AntiAlias;
                gTop.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                using( Matrix m = new Matrix() )
                {
                    // Moves the origin to the bitmap centre, which is the kingpost, and turns the
                    // x axis to the boom heading, so the rectangle drawn from x = 0 points along
                    // Direction.
                    m.Translate( topSize.Width / 2, topSize.Height / 2 );
                    // Matrix.Rotate takes degrees, while Direction is in radians.
                    float angle = Convert.ToSingle( Units.RadToDeg( this.Direction ) );
                    m.Rotate( angle );
                    gTop.Transform = m;

                    // the shaft rotates in a circle
                    // the reach is the entire size of the boom
                    gTop.DrawEllipse( dashedPen, -topSize.Width, -topSize.Width, topSize.Width * 2, topSize.Width * 2 );

                    // The boom runs from the origin out to x = topSize.Width and is centred on the
                    // x axis, so its far end touches the reach circle of the same radius.
                    gTop.FillRectangle( BackgroundBrush, 0, -(topSize.Height / 2), topSize.Width, topSize.Height ); // (-x,-y), (w,h)
                    gTop.DrawRectangle( this.ForegroundPen, 0, -( topSize.Height / 2 ), topSize.Width, topSize.Height ); // (-x,-y), (w,h)
                }
                gTop.EndContainer( gCont );
            }
        }

        protected override void DrawSideViewToBitmap( Graphics gSide, SizeF sideSize )
        {
            // The container keeps the transform and smoothing changes below from leaking into
            // later drawing on the same Graphics, and EndContainer restores the earlier state.
            GraphicsContainer gCont = gSide.BeginContainer();
            gSide.SmoothingMode = SmoothingMode.AntiAlias;
            gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // position in the lower middle part
            gSide.TranslateTransform( sideSize.Width / 2, sideSize.Height );

            // the following rotation is done to avoid a 
            // rotation of e.g. 0, 180 degrees -> top view -> no sensible illustration
            // transform the crane into a long boom, by shortening it to a line's width
            CraneRotation rot = CalculateCraneRotation();
            // At exactly 90 or 270 degrees the boom would be seen end-on, so a thin 2-unit-wide
            // line of full bitmap height is drawn instead of the outline.
            if( !rot.ParalellView )
            {
                using( Matrix mirrorX = new Matrix( -1, 0, 0, 1, 0, 0 ) )
                {
                    // The outline is transformed on a copy, so the crane field keeps its original
                    // coordinates for the next draw.
                    PointF[] translationArray = (PointF[]) crane.Clone();

                    // rotate
                    using( Matrix m = new Matrix() )
                    {
                        // Matrix calls prepend by default, so each point is mirrored first, then
                        // scaled, then turned 180 degrees. The turn makes the outline, whose y
                        // runs 0 to 60 from the mount, extend upward from the bottom-centre
                        // origin. Dividing by 50 and 60 maps the outline's largest x and y to the
                        // bitmap, and RotationScaleFactor narrows it further. For example, a
                        // 100-wide bitmap at 30 degrees gives an x scale of 2 × 0.667 ≈ 1.33.
                        m.Rotate( 180 );
                        // scale
                        m.Scale( sideSize.Width / 50 * rot.RotationScaleFactor, sideSize.Height / 60 );
                        // mirror if necessary
                        if( rot.PerformMirroring )
                        {
                            // Mirroring happens for headings with a forward component, at 0 or
                            // below 90 degrees and from 270 to 360, so the boom leans the other
                            // way in the side view.
                            m.Multiply( mirrorX );
                        }
                        // The points themselves are transformed, and the Graphics transform holds
                        // only the bottom-centre translation.
                        m.TransformPoints( translationArray );

                        gSide.FillPolygon( BackgroundBrush, translationArray );
                        gSide.DrawPolygon( ForegroundPen, translationArray );
                    }
                }
            }
            else
            {
                // This line indicates that the view is from straight above or beneath.
                RectangleF line = new RectangleF( -1, -sideSize.Height, 2, sideSize.Height );

                gSide.FillRectangle( BackgroundBrush, line );
                gSide.DrawRectangle( this.ForegroundPen, line.X, line.Y, line.Width, line.Height );
            }

            // In design mode the name is drawn at the origin, the bottom centre.
            if( this.DesignMode )
            {
                gSide.DrawString( this.Name, CaldeviaFonts.SmallFont, TextBrush, 0, 0 );
            }

            gSide.EndContainer( gCont );
        }

        protected override ISelectionBox SelectionBox
        {
            get
            {
                SizeF3D innerSize;
                SizeF3D size = Size;
                // Uses the same doubled footprint as SizeOnBitmap, anchored at Location, the
                // kingpost.
                innerSize = new SizeF3D( size.Length * 2, Size.Length * 2, Size.Height );

                // Move, sizing and rotation support are copied from the view object only when the
                // box is created; later reads update just its location and size.
                if( _selection == null )
                {
                    _selection = new SelectionBox( this, Location, innerSize );
                    _selection.SupportsMove = ViewObject.CanRelocate;
                    _selection.SupportsSizing = ViewObject.CanResize;
                    _selection.SupportsRotation = ViewObject.CanRotate;
                }
                else
                {
                    _selection.Location = Location;
                    _selection.Size = innerSize;
                }
                return _selection;
            }
        }

        public override bool Selectable
        {
            get { return true; }
        }

        protected override void RecomputeBounds( Region3D currentBounds )
        {
            PointF3D location = this.Location;
            SizeF3D size = this.Size;

            // Translate rotation point to match the kingpost's
            PointF3D translatedLocation = new PointF3D( location.X, location.Y - size.Width/2, location.Z - size.Height / 2 );
            // The bounds box sits at Location shifted back by half the width in Y and half the
            // height in Z, but it rotates about the unshifted Location. For example, Location (5,
            // 2, 3) with width 1 and height 4 gives a box at (5, 1.5, 1) rotated about (5, 2, 3).
            PointF3D rotationPoint = new PointF3D( location.X, location.Y, location.Z );

            // Get boom boundaries
            currentBounds.Redefine( translatedLocation, size );
            // Rotate in 2D
            currentBounds.RotateAt( 0, this.Direction, rotationPoint );

            // Apply rotation correction to limit vertical component between crane and vessel.
            // Use combination of Flip and Scale to transform the object to lie inside the big box.
            CraneRotation cr = CalculateCraneRotation();
			
            // invert X
            Matrix invX = new Matrix( -1, 0, 0, 1, 0, 0 );
            // scale X
            Matrix scaleX = new Matrix();
            // Because Matrix calls prepend, points are first moved so that (location.X,
            // location.Z) becomes the origin. They are then mirrored when PerformMirroring is
            // false, scaled in X by RotationScaleFactor, and moved back. The net effect squeezes X
            // about the kingpost in the X–Z plane; at 90 degrees the factor is 0 and every X
            // collapses to location.X.
            scaleX.Translate( location.X, location.Z );
            scaleX.Scale( cr.RotationScaleFactor, 1 );
            if( !cr.PerformMirroring )
            {
                scaleX.Multiply( invX );
            }
            scaleX.Translate( -location.X, -location.Z ); // Move back to original position
            currentBounds.Transform( scaleX,null );
            scaleX.Dispose();
            invX.Dispose();
        }        

        /// <summary>
        /// KingPost = hydraulic piston that rotates the boom
        /// </summary>
        private CraneRotation CalculateCraneRotation()
        {
            // The default struct (factor 0, no mirroring, not parallel) is kept when no branch
            // matches. For example, 400 degrees is not a multiple of 90 and is not below 360.
            CraneRotation retValue = new CraneRotation();
            float angle = Convert.ToSingle( Units.RadToDeg( this.Direction ) );
			
            // Exact float comparison means only headings that convert to exactly a multiple of 90
            // reach the lower branches. Among those, any multiple other than 0, 90 and 270, such
            // as 180 or 360, gets factor 1 without mirroring.
            if( ( angle % 90 ) != 0 )
            {
                // angle is something else than 0, 90, 180 or 270.
				
                # region Crane identification
                /*     NW(315)  | N (0)  | NE (45)
                 * ------------------------------------ (Crane is seen from above)
                 *      W (270) | ^ (0)  | E (90)
                 * ------------------------------------ (<- KingPost, Location, Direction 0 deg)
                 *     SW (225) | S (180)| SE (135)
                 */
                #endregion
                if( angle < 90f )
                {
					// The factor falls linearly from 1 at 0 degrees to 0 at 90; 30 degrees gives
					// (90 − 30) / 90 ≈ 0.667, mirrored.
					retValue = new CraneRotation( ( ( 90f - angle ) / 90f ), true, false );
                }
                else if( angle < 180f )
                {
					// The factor rises from 0 at 90 degrees to 1 at 180; 120 degrees gives 30 / 90
					// ≈ 0.333, not mirrored.
					retValue = new CraneRotation( ( angle - 90 ) / 90f, false, false );
                }
				else if( angle < 270f )
                {
					// The factor falls from 1 at 180 degrees to 0 at 270; 200 degrees gives 70 /
					// 90 ≈ 0.778.
					retValue = new CraneRotation( ( 270 - angle ) / 90f, false, false );
				}
				else if( angle < 360f )
				{
					// The factor rises from 0 at 270 degrees toward 1 at 360, mirrored like the
					// first quadrant; 300 degrees gives 30 / 90 ≈ 0.333.
					retValue = new CraneRotation( ( angle - 270 ) / 90f, true, false );
				}
            }
            else if( angle == 90f || angle == 270f )
            {
                // vertically aligned with the KingPost
                retValue = new CraneRotation( 0, false, true );
            }
            else if( angle == 0f )
            {
                // boom coincide with the heading center-line of the ship, towards front of Ship.
                retValue = new CraneRotation( 1, true, false );
            }
            else
            {
                // boom coincide with the heading center-line of the ship, towards stern of Ship.
                retValue = new CraneRotation( 1, false, false );
            }
            return retValue;
        }

        #region CraneRotation - inner utility struct

        /// <summary>
        /// Result of CalculateCraneRotation: the horizontal scale to apply, whether to mirror, and
        /// whether the boom is seen end-on (factor 0, at 90 and 270 degrees).
        /// </summary>
        private struct CraneRotation
        {
            private readonly float _rotationScaleFactor;
            private readonly bool _performMirroring;
            private readonly bool _paralellView;

            public CraneRotation( float rotationScaleFactor, bool performMirroring, bool paralellView )
            {
                this._rotationScaleFactor = rotationScaleFactor;
                this._performMirroring = performMirroring;
                this._paralellView = paralellView;
            }

            public float RotationScaleFactor
            {
                get { return _rotationScaleFactor; }
            }

            public bool PerformMirroring
            {
                get { return _performMirroring; }
            }

            public bool ParalellView
            {
                get { return _paralellView; }
            }
        }

        #endregion
    }
}

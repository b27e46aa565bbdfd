/*
 * Draws a selection box and supplies its bounds, covering a base size plus an extended size placed
 * according to an orientation and a height difference. Top and side bounds and the drawn outlines
 * all take their rectangles from ExtendedBoxCalculation, using length and width for the top view
 * and length and height for the side view. The bounds properties shift the rectangle by Location,
 * while the drawing methods use it as computed around the origin. Changes to the three extra
 * fields take effect on the next bounds read or draw, since nothing is cached.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;
using System.Windows.Forms;

namespace Taltezo.HmiLib.VesselShape.View
{
    /// <summary>
    /// The selection box displayed graphically when the object is selected.
    /// </summary>
    public class ExtendedSelectionBox : SelectionBox
    {
        #region Fields

        private SizeF3D _extendedSize;
        /// <summary>
        /// Angle in radians passed to ExtendedBoxCalculation; it chooses the corner the extended
        /// part grows from.
        /// </summary>
        private float _orientation;
        /// <summary>
        /// Only its sign is used: a negative value makes the side-view box extend upward.
        /// </summary>
        private float _heightDifference;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="owner">The owner of this selection box.</param>
        /// <param name="location">The location of the selection box.</param>
        /// <param name="size">The size of the selection box.</param>
        public ExtendedSelectionBox(IConfigurationScreenObject owner, PointF3D location, SizeF3D size,
            SizeF3D extendedSize, float orientation, float heightDifference) : base(owner, location, size)
        {
            _extendedSize = extendedSize;
            _orientation = orientation;
            _heightDifference = heightDifference;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The size of this selection box.
        /// </summary>
        public SizeF3D ExtendedSize
        {
            get
            {
                return _extendedSize;
            }
            set
            {
                _extendedSize = value;
            }
        }

        /// <summary>
        /// The orietation of extended size.
        /// </summary>
        public float Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                _orientation = value;
            }
        }

        /// <summary>
        /// The height offset of the extended part.
        /// </summary>
        public float HeightDifference
        {
            get
            {
                return _heightDifference;
            }
            set
            {
                _heightDifference = value;
            }
        }
        #endregion

        /// <summary>
        /// The rectangle representing the top bounds of the object.
        /// </summary>
        override protected RectangleF TopBounds
        {
            get
            {
                // Size comes from the base class; its length and width form the top-view
                // rectangle, and the result is moved by the location's X and Y so it lies in the
                // same space as Location.
                SizeF3D bounds3D = Size;
                SizeF collisionBounds = new SizeF(bounds3D.Length, bounds3D.Width);
                SizeF extendedBounds = new SizeF(_extendedSize.Length, _extendedSize.Width);

                RectangleF bounds =
                    ExtendedBoxCalculation.CalculateTopRectangle(collisionBounds, extendedBounds, _orientation);
                PointF3D location = Location;
                bounds.Offset(location.X, location.Y);

                return bounds;
            }
        }

        /// <summary>
        /// The rectangle representing the side bounds of the object.
        /// </summary>
        override protected RectangleF SideBounds
        {
            get
            {
                // The side view pairs length with height, and the vertical offset comes from
                // Location.Z rather than Y.
                SizeF3D bounds3D = Size;
                SizeF collisionBounds = new SizeF(bounds3D.Length, bounds3D.Height);
                SizeF extendedBounds = new SizeF(_extendedSize.Length, _extendedSize.Height);

                RectangleF bounds =
                    ExtendedBoxCalculation.CalculateSideRectangle(collisionBounds, extendedBounds, _orientation,
                                                                  _heightDifference);
                PointF3D location = Location;
                bounds.Offset(location.X, location.Z);

                return bounds;
            }
        }

        #region Property overrides

        override protected void DrawSelectionRectangleSide(Graphics g)
        {
            SizeF3D bounds3D = Size;
            SizeF collisionBounds = new SizeF(bounds3D.Length, bounds3D.Height);
            SizeF extendedBounds = new SizeF(_extendedSize.Length, _extendedSize.Height);

            // Same rectangle as SideBounds but without the Location offset, so it is drawn around
            // the origin of the graphics passed in.
            RectangleF selectionRectangle =
                ExtendedBoxCalculation.CalculateSideRectangle(collisionBounds, extendedBounds, _orientation,
                                                              _heightDifference);

            DrawExtendedSelectionRectangle(g, selectionRectangle);
        }

        override protected void DrawSelectionRectangleTop(Graphics g)
        {
            SizeF3D bounds3D = Size;
            SizeF collisionBounds = new SizeF(bounds3D.Length, bounds3D.Width);
            SizeF extendedBounds = new SizeF(_extendedSize.Length, _extendedSize.Width);

            RectangleF selectionRectangle =
                ExtendedBoxCalculation.CalculateTopRectangle(collisionBounds, extendedBounds, _orientation);

            DrawExtendedSelectionRectangle(g, selectionRectangle);
        }
        #endregion

        protected void DrawExtendedSelectionRectangle(Graphics g, RectangleF selectionRectangle)
        {
            Pen pen = new Pen(UI.Drawing.CaldeviaColours.GetColour(Color.Turquoise));
            SolidBrush brush = new SolidBrush(UI.Drawing.CaldeviaColours.GetColour(Color.Turquoise));
            float offset = 2.5f;

            // Inflating by Margin grows the rectangle by that amount on every side, so a 30x12
            // rectangle with a margin of 2 becomes 34x16.
            selectionRectangle.Inflate(Margin, Margin);

            g.DrawRectangle(pen, selectionRectangle.X, selectionRectangle.Y, selectionRectangle.Width, selectionRectangle.Height);
            if (SupportsSizing)
            {
                // Each 5x5 handle starts flush with its corner and is then shifted 2.5 outward on
                // both axes, which centres it on the corner point.
                RectangleF topLeft = new RectangleF(selectionRectangle.Left, selectionRectangle.Top, 5, 5);
                topLeft.Offset(-offset, -offset);
                RectangleF topRight = new RectangleF(selectionRectangle.Right - 5, selectionRectangle.Top, 5, 5);
                topRight.Offset(offset, -offset);
                RectangleF bottomLeft = new RectangleF(selectionRectangle.Left, selectionRectangle.Bottom - 5, 5, 5);
                bottomLeft.Offset(-offset, offset);
                RectangleF bottomRight = new RectangleF(selectionRectangle.Right - 5, selectionRectangle.Bottom - 5, 5, 5);
                bottomRight.Offset(offset, offset);
                g.FillRectangle(brush, topLeft);
                g.FillRectangle(brush, topRight);
                g.FillRectangle(brush, bottomLeft);
                g.FillRectangle(brush, bottomRight);
            }
            // Pen and brush are created on every call and released here once drawing is done.
            brush.Dispose();
            pen.Dispose();
        }
    }
}

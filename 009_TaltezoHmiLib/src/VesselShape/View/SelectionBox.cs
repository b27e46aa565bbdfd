/*
 * Draws a selection outline with optional corner handles and a rotation marker, and works out
 * which of those parts the mouse is over. The supported actions live in one flag set, which the
 * SupportsSizing, SupportsRotation and SupportsMove properties switch on and off; it starts empty,
 * so a new box reports no actions until they are enabled. Draw chooses the top or side layout from
 * the view mode and draws around the origin, while the hit tests use Location. The drawing origin
 * and Location must therefore be in the same coordinates for drawn handles and hits to line up.
 * MouseOver turns each hit into Enter and Leave events that carry the owner and the action.
 */
using System;
using System.Linq;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View
{
    public class SelectionBox : ISelectionBox, ISelectionBoxEvents
    {
        /// <summary>
        /// The edge length of each square handle and the diameter of the rotation marker; each is
        /// centred by offsetting it by half this value.
        /// </summary>
        protected const float HANDLE_SIZE = 5;
        /// <summary>
        /// The default Margin: the outline and the sizing handles sit this far outside the object's
        /// rectangle.
        /// </summary>
        protected const int BITMAP_MARGIN = 3;

        private PointF3D _location;
        private SizeF3D _size;
        private float _margin;
        private bool _entered;
        /// <summary>
        /// Holds SelectionBoxActions bit flags; only the Supports properties change it, so
        /// MouseOverTop and MouseOverSide return only actions that have been enabled.
        /// </summary>
        private SelectionBoxActions _supportedActions;
        private IConfigurationScreenObject _owner;

        public event EventHandler<SelectionBoxEventArgs> SelectionHandleEnter;
        public event EventHandler<SelectionBoxEventArgs> SelectionHandleLeave;

        public SelectionBox(IConfigurationScreenObject owner, PointF3D location, SizeF3D size)
        {
            _owner = owner;
            _location = location;
            _size = size;
            _margin = BITMAP_MARGIN;
            _supportedActions = SelectionBoxActions.None;
        }

        /// <summary>
        /// The object's top-view footprint, centred on Location, with Length along X and Width
        /// along Y and no margin; it is virtual so a derived box can change its hit area.
        /// </summary>
        protected virtual RectangleF TopBounds
        {
            get
            {
                return new RectangleF(_location.X - _size.Length / 2, _location.Y - _size.Width / 2, _size.Length, _size.Width);
            }
        }

        /// <summary>
        /// The side-view footprint, taken from X and Z with Length and Height, also without the
        /// margin.
        /// </summary>
        protected virtual RectangleF SideBounds
        {
            get
            {
                return new RectangleF(_location.X - _size.Length / 2, _location.Z - _size.Height / 2, _size.Length, _size.Height);
            }
        }

        #region ISelectionBox Members

        /// <summary>
        /// The getters are protected, so outside callers can only set these values; derived boxes
        /// read them when drawing.
        /// </summary>
        public PointF3D Location
        {
            protected get
            {
                return _location;
            }
            set
            {
                if (_location.Equals(value) == false)
                {
                    _location = value;
                }
            }
        }

        public SizeF3D Size
        {
            protected get
            {
                return _size;
            }
            set
            {
                if (_size.Equals(value) == false)
                {
                    _size = value;
                }
            }
        }

        public float Margin
        {
            protected get
            {
                return _margin;
            }
            set
            {
                if (_margin != value)
                {
                    _margin = value;
                }
            }
        }

        /// <summary>
        /// Top and Side views draw; any other ViewMode draws nothing.
        /// </summary>
        public void Draw(System.Drawing.Graphics g, ViewMode viewMode)
        {
            switch (viewMode)
            {
                case ViewMode.Top:
                    DrawSelectionRectangleTop(g);
                    break;
                case ViewMode.Side:
                    DrawSelectionRectangleSide(g);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the bounds without the margin, so a point on a handle outside the object makes
        /// MouseOver return a sizing action while this method returns false.
        /// </summary>
        public bool ContainsMouse(PointF3D mousePosition)
        {
            PointF point;
            if (float.IsNaN(mousePosition.Y) == true)
            {
                point = new PointF(mousePosition.X, mousePosition.Z);
                return SideBounds.Contains(point);
            }

            point = new PointF(mousePosition.X, mousePosition.Y);
            return TopBounds.Contains(point);
        }

        /// <summary>
        /// Unlike HoverBox, Enter is raised on every call that finds an action, not only when the
        /// mouse first arrives, so listeners also see moves from one handle to another; Leave is
        /// raised once when no action is found after an Enter.
        /// </summary>
        public void MouseOver(PointF3D mousePosition)
        {
            PointF mousePoint;

            SelectionBoxActions actions = SelectionBoxActions.None;
            if (float.IsNaN(mousePosition.Y) == true)
            {
                mousePoint = new PointF(mousePosition.X, mousePosition.Z);
                actions = MouseOverSide(mousePoint);
            }
            else
            {
                mousePoint = new PointF(mousePosition.X, mousePosition.Y);
                actions = MouseOverTop(mousePoint);
            }

            if (actions != SelectionBoxActions.None)
            {
                _entered = true;
                if (SelectionHandleEnter != null)
                {
                    SelectionHandleEnter(
                        this,
                        new SelectionBoxEventArgs(_owner, actions)
                        );
                }
            }
            else if (_entered == true)
            {
                _entered = false;
                if (SelectionHandleLeave != null)
                {
                    SelectionHandleLeave(
                        this,
                        new SelectionBoxEventArgs(_owner, SelectionBoxActions.None)
                        );
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Checks in priority order: sizing handles, then the rotation marker, then the body for
        /// Move. The rotation marker lies inside the body, and handles can overlap the body when
        /// Margin is small, so testing Move first would hide them.
        /// </summary>
        private SelectionBoxActions MouseOverTop(PointF mousePoint)
        {
            RectangleF bounds = TopBounds;

            if (SupportsSizing == true)
            {
                // Each handle is HANDLE_SIZE square, centred on a corner of the outline that Draw
                // grows by the margin. Example: size 5, margin 3: top-left spans Left-5.5 to Left-0.5.
                RectangleF handles = RectangleF.Inflate(bounds, _margin, _margin);
                RectangleF topLeftHandle = new RectangleF(handles.Left, handles.Top, HANDLE_SIZE, HANDLE_SIZE);
                topLeftHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (topLeftHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeTopLeft;
                }

                RectangleF topRightHandle = new RectangleF(handles.Right, handles.Top, HANDLE_SIZE, HANDLE_SIZE);
                topRightHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (topRightHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeTopRight;
                }
                RectangleF lowerLeftHandle = new RectangleF(handles.Left, handles.Bottom, HANDLE_SIZE, HANDLE_SIZE);
                lowerLeftHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (lowerLeftHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeLowerLeft;
                }
                RectangleF lowerRightHandle = new RectangleF(handles.Right, handles.Bottom, HANDLE_SIZE, HANDLE_SIZE);
                lowerRightHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (lowerRightHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeLowerRight;
                }
            }

            if (SupportsRotation == true)
            {
                // The rotation hit area is a 5 by 5 square centred on Location, matching the disc
                // that DrawSelectionRectangleTop fills around the origin.
                RectangleF rotationHandle = new RectangleF(_location.X, _location.Y, HANDLE_SIZE, HANDLE_SIZE);
                rotationHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (rotationHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.RotateCenter;
                }
            }

            if (SupportsMove == true && bounds.Contains(mousePoint) == true)
            {
                return SelectionBoxActions.Move;
            }
            return SelectionBoxActions.None;
        }

        /// <summary>
        /// Works like the top test on the X/Z footprint but has no rotation check, matching the
        /// side view, which draws no rotation marker.
        /// </summary>
        private SelectionBoxActions MouseOverSide(PointF mousePoint)
        {
            RectangleF bounds = SideBounds;

            if (SupportsSizing == true)
            {
                RectangleF handles = RectangleF.Inflate(bounds, _margin, _margin);
                RectangleF topLeftHandle = new RectangleF(handles.Left, handles.Top, HANDLE_SIZE, HANDLE_SIZE);
                topLeftHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (topLeftHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeTopLeft;
                }

                RectangleF topRightHandle = new RectangleF(handles.Right, handles.Top, HANDLE_SIZE, HANDLE_SIZE);
                topRightHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (topRightHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeTopRight;
                }

                RectangleF lowerLeftHandle = new RectangleF(handles.Left, handles.Bottom, HANDLE_SIZE, HANDLE_SIZE);
                lowerLeftHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (lowerLeftHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeLowerLeft;
                }

                RectangleF lowerRightHandle = new RectangleF(handles.Right, handles.Bottom, HANDLE_SIZE, HANDLE_SIZE);
                lowerRightHandle.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                if (lowerRightHandle.Contains(mousePoint))
                {
                    return SelectionBoxActions.SizeLowerRight;
                }
            }

            if (SupportsMove == true && bounds.Contains(mousePoint) == true)
            {
                return SelectionBoxActions.Move;
            }
            return SelectionBoxActions.None;
        }

        //we don't care about Z for rotation or size, hence we don't look at Z for top or bottom view

        protected virtual void DrawSelectionRectangleTop(System.Drawing.Graphics g)
        {
            // The top view draws Length by Width, and the rotation marker is then drawn over the
            // outline, centred on the origin.
            SizeF size = new SizeF(Size.Length, Size.Width);
            DrawSelectionRectangle(g, size);

            if (SupportsRotation == true)
            {
                //draw rotation handle in turquoise
                using (SolidBrush brush = new SolidBrush(CaldeviaColours.GetColour(Color.Turquoise)))
                {
                    RectangleF handleBounds = new RectangleF(0, 0, HANDLE_SIZE, HANDLE_SIZE);
                    handleBounds.Offset(-HANDLE_SIZE / 2, -HANDLE_SIZE / 2);
                    g.FillEllipse(brush, handleBounds);
                }
            }
        }

        protected virtual void DrawSelectionRectangleSide(System.Drawing.Graphics g)
        {
            // The side view draws Length by Height with no rotation marker.
            SizeF size = new SizeF(Size.Length, Size.Height);
            DrawSelectionRectangle(g, size);
        }

        /// <summary>
        /// The rectangle is centred on the origin and grown by the margin on every side; for
        /// example, size 20 by 10 with margin 3 spans -13 to 13 by -8 to 8.
        /// </summary>
        private void DrawSelectionRectangle(System.Drawing.Graphics g, SizeF size)
        {
            //get turquoise
            Pen pen = new Pen(CaldeviaColours.GetColour(Color.Turquoise));
            SolidBrush brush = new SolidBrush(CaldeviaColours.GetColour(Color.Turquoise));

            // This is half of HANDLE_SIZE: each handle is placed against a corner and pushed
            // outward by this amount so its centre sits on the corner. These are the same squares
            // that MouseOverTop and MouseOverSide test.
            const float offset = 2.5f;

            RectangleF bounds = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
            bounds.Inflate(_margin, _margin);

            g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            if (SupportsSizing == true)
            {
                RectangleF topLeftHandle = new RectangleF(bounds.Left, bounds.Top, HANDLE_SIZE, HANDLE_SIZE);
                topLeftHandle.Offset(-offset, -offset);

                RectangleF topRightHandle = new RectangleF(bounds.Right - HANDLE_SIZE, bounds.Top, HANDLE_SIZE, HANDLE_SIZE);
                topRightHandle.Offset(offset, -offset);

                RectangleF lowerLeftHandle = new RectangleF(bounds.Left, bounds.Bottom - HANDLE_SIZE, HANDLE_SIZE, HANDLE_SIZE);
                lowerLeftHandle.Offset(-offset, offset);

                RectangleF lowerRightHandle = new RectangleF(bounds.Right - HANDLE_SIZE, bounds.Bottom - HANDLE_SIZE, HANDLE_SIZE, HANDLE_SIZE);
                lowerRightHandle.Offset(offset, offset);

                g.FillRectangle(brush, topLeftHandle);
                g.FillRectangle(brush, topRightHandle);
                g.FillRectangle(brush, lowerLeftHandle);
                g.FillRectangle(brush, lowerRightHandle);
            }

            // The pen and brush are created on every call and disposed here, after all drawing is
            // finished.
            brush.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Sizing is one switch over all four corner flags: setting it true adds all four, setting
        /// it false clears them with the inverted mask, and reading it returns true if any of them
        /// is present.
        /// </summary>
        public bool SupportsSizing
        {
            protected get
            {
                const SelectionBoxActions mask = SelectionBoxActions.SizeTopLeft |
                    SelectionBoxActions.SizeTopRight | SelectionBoxActions.SizeLowerLeft |
                    SelectionBoxActions.SizeLowerRight;
                return ((_supportedActions & mask) != SelectionBoxActions.None);
            }
            set
            {
                const SelectionBoxActions mask = SelectionBoxActions.SizeTopLeft |
                    SelectionBoxActions.SizeTopRight | SelectionBoxActions.SizeLowerLeft |
                    SelectionBoxActions.SizeLowerRight;
                if (value == true)
                {
                    _supportedActions |= mask;
                }
                else
                {
                    SelectionBoxActions inverse = ~mask;
                    _supportedActions &= inverse;
                }
            }
        }

        /// <summary>
        /// Uses the same flag pattern for the single RotateCenter flag, which only the top view
        /// uses.
        /// </summary>
        public bool SupportsRotation
        {
            protected get
            {
                const SelectionBoxActions mask = SelectionBoxActions.RotateCenter;
                return ((_supportedActions & mask) != SelectionBoxActions.None);
            }
            set
            {
                const SelectionBoxActions mask = SelectionBoxActions.RotateCenter;
                if (value == true)
                {
                    _supportedActions |= mask;
                }
                else
                {
                    SelectionBoxActions inverse = ~mask;
                    _supportedActions &= inverse;
                }
            }
        }

        /// <summary>
        /// Uses the same flag pattern for Move; Move is reported only when no handle or rotation
        /// marker is under the mouse.
        /// </summary>
        public bool SupportsMove
        {
            protected get
            {
                const SelectionBoxActions mask = SelectionBoxActions.Move;
                return ((_supportedActions & mask) != SelectionBoxActions.None);
            }
            set
            {
                const SelectionBoxActions mask = SelectionBoxActions.Move;
                if (value == true)
                {
                    _supportedActions |= mask;
                }
                else
                {
                    SelectionBoxActions inverse = ~mask;
                    _supportedActions &= inverse;
                }
            }
        }
        #endregion
    }
}

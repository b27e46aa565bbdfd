/*
 * A hover-only selection box: it keeps a location and size for hit testing and reports when the
 * mouse moves into or out of that area. It draws nothing and ignores the margin and the sizing,
 * rotation and move switches. MouseOver combines ContainsMouse with a single entered flag, so each
 * crossing of the edge raises exactly one event.
 */
using System;
using System.Linq;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View
{
    public class HoverBox : ISelectionBox, ISelectionBoxEvents
    {
        private PointF3D _location;
        private SizeF3D _size;
        /// <summary>
        /// True while the last MouseOver found the mouse inside; it turns repeated calls into
        /// single Enter and Leave events.
        /// </summary>
        private bool _entered;
        private IConfigurationScreenObject _owner;

        public event EventHandler<SelectionBoxEventArgs> SelectionHandleEnter;
        public event EventHandler<SelectionBoxEventArgs> SelectionHandleLeave;

        public HoverBox(IConfigurationScreenObject owner, PointF3D location, SizeF3D size)
        {
            _owner = owner;
            _location = location;
            _size = size;
        }

        #region ISelectionBox Members

        public PointF3D Location
        {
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
            set
            {
            }
        }

        public bool SupportsSizing
        {
            set
            {
            }
        }

        public bool SupportsRotation
        {
            set
            {
            }
        }

        public bool SupportsMove
        {
            set
            {
            }
        }

        public void Draw(System.Drawing.Graphics g, ViewMode viewMode)
        {
        }

        /// <summary>
        /// A NaN Y marks a side-view position, which is tested on X and Z against Length and
        /// Height; otherwise the top view tests X and Y against Length and Width. The rectangle is
        /// centred on the location: with location (0, 0, 0) and size (10, 4, 2), top-view X is
        /// accepted from -5 up to, but not including, 5, because RectangleF.Contains excludes the
        /// right and bottom edges.
        /// </summary>
        public bool ContainsMouse(PointF3D mousePosition)
        {
            RectangleF bounds = RectangleF.Empty;
            PointF point = PointF.Empty;
            if (float.IsNaN(mousePosition.Y) == true)
            {
                point = new PointF(mousePosition.X, mousePosition.Z);
                bounds = new RectangleF(_location.X - _size.Length / 2, _location.Z - _size.Height / 2, _size.Length, _size.Height);
            }
            else
            {
                point = new PointF(mousePosition.X, mousePosition.Y);
                bounds = new RectangleF(_location.X - _size.Length / 2, _location.Y - _size.Width / 2, _size.Length, _size.Width);
            }

            return bounds.Contains(point);
        }

        /// <summary>
        /// Enter carries the Hover action and Leave carries None; both carry the owner, which
        /// identifies the object being hovered.
        /// </summary>
        public void MouseOver(PointF3D mousePosition)
        {
            if (ContainsMouse(mousePosition) == true)
            {
                if (_entered == false)
                {
                    _entered = true;
                    if (SelectionHandleEnter != null)
                    {
                        SelectionHandleEnter(
                            this,
                            new SelectionBoxEventArgs(_owner, SelectionBoxActions.Hover)
                            );
                    }
                }
            }
            else if(_entered == true)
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
    }
}

/*
 * A selection box that does nothing: every setter discards its value, Draw paints nothing,
 * ContainsMouse always returns false and MouseOver has no effect. It can fill any place that needs
 * an ISelectionBox where no selection interaction is wanted.
 */
using System;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View
{
    public class InactiveSelectionBox : ISelectionBox, ISelectionBoxEvents
    {
        #region ISelectionBox Members

        public PointF3D Location
        {
            set
            {
            }
        }

        public SizeF3D Size
        {
            set
            {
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

        public bool ContainsMouse(PointF3D mousePosition)
        {
            return false;
        }

        public void MouseOver(PointF3D mousePosition)
        {
        }

        #endregion

        #region ISelectionBoxEvents

        /// <summary>
        /// Both events exist only to satisfy ISelectionBoxEvents; nothing in this class raises
        /// them, so their subscribers are never called.
        /// </summary>
        public event EventHandler<SelectionBoxEventArgs> SelectionHandleEnter;

        public event EventHandler<SelectionBoxEventArgs> SelectionHandleLeave;

        #endregion
    }
}

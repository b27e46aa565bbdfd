using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// The outline of a screen object in the top view (XYPlane: X, Y) and the side view
    /// (XZPlane: X, Z); each plane may be rotated and transformed on its own.
    /// </summary>
    public class Region3D : IDisposable
    {
        private Region _xyPlane = new Region(RectangleF.Empty);
        private Region _xzPlane = new Region(RectangleF.Empty);

        public Region XYPlane
        {
            get { return _xyPlane; }
        }

        public Region XZPlane
        {
            get { return _xzPlane; }
        }

        /// <summary>
        /// Makes both planes the rectangles of the box with the given corner and size.
        /// </summary>
        public void Redefine(PointF3D location, SizeF3D size)
        {
            _xyPlane.Dispose();
            _xzPlane.Dispose();
            _xyPlane = new Region(new RectangleF(location.X, location.Y, size.Length, size.Width));
            _xzPlane = new Region(new RectangleF(location.X, location.Z, size.Length, size.Height));
        }

        /// <summary>
        /// Rotates the side view by xzAngle about (point.X, point.Z) and the top view by xyAngle
        /// about (point.X, point.Y); angles in degrees, clockwise on screen.
        /// </summary>
        public void RotateAt(float xzAngle, float xyAngle, PointF3D point)
        {
            using (Matrix xz = new Matrix())
            using (Matrix xy = new Matrix())
            {
                xz.RotateAt(xzAngle, point.XZPlane);
                xy.RotateAt(xyAngle, point.XYPlane);
                Transform(xz, xy);
            }
        }

        /// <summary>
        /// Transforms the side view by xz and the top view by xy; a null matrix leaves its plane as it is.
        /// </summary>
        public void Transform(Matrix xz, Matrix xy)
        {
            if (xz != null)
                _xzPlane.Transform(xz);
            if (xy != null)
                _xyPlane.Transform(xy);
        }

        public void Dispose()
        {
            _xyPlane.Dispose();
            _xzPlane.Dispose();
        }
    }
}

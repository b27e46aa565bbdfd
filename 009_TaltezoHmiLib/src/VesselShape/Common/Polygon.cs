using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// A closed outline of the native vessel shape library (swlibDLL). A polygon made from points,
    /// and one returned by Fatten, is created by the library and freed on Dispose; one handed in
    /// by a vessel shape (its views) stays the shape's.
    /// </summary>
    public class Polygon : IDisposable
    {
        private const uint MAX_INTERSECTIONS = 64;

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr PolygonDLL_Create(float[] xy, uint n);
        [DllImport("swlibDLL.dll")]
        private static extern void PolygonDLL_Free(IntPtr polygon);
        [DllImport("swlibDLL.dll")]
        private static extern uint PolygonDLL_GetNumPoints(IntPtr polygon);
        [DllImport("swlibDLL.dll")]
        private static extern uint PolygonDLL_GetPoints(IntPtr polygon, float[] xy, uint max);
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr PolygonDLL_Fatten(IntPtr polygon, float distance, float stepDeg);
        [DllImport("swlibDLL.dll")]
        private static extern uint PolygonDLL_Intersections(IntPtr polygon, float ax, float ay, float bx, float by, float[] xy, uint max);

        private IntPtr _handle;
        private bool _owned;

        /// <summary>
        /// Wraps a polygon the native library owns.
        /// </summary>
        public Polygon(IntPtr handle)
        {
            _handle = handle;
        }

        public Polygon(PointF[] points)
        {
            _handle = PolygonDLL_Create(ToArray(points), (uint)points.Length);
            _owned = true;
        }

        private Polygon(IntPtr handle, bool owned)
        {
            _handle = handle;
            _owned = owned;
        }

        ~Polygon()
        {
            Dispose(false);
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        public PointF[] Points
        {
            get
            {
                if (_handle == IntPtr.Zero)
                    return new PointF[0];
                uint count = PolygonDLL_GetNumPoints(_handle);
                float[] xy = new float[count * 2];
                count = PolygonDLL_GetPoints(_handle, xy, count);
                return ToPoints(xy, count);
            }
        }

        /// <summary>
        /// The outline grown by distance on every side, corners rounded in steps of circleStep degrees.
        /// </summary>
        public Polygon Fatten(float distance, float circleStep)
        {
            return new Polygon(PolygonDLL_Fatten(_handle, distance, circleStep), true);
        }

        /// <summary>
        /// The points where the segment from a to b crosses the outline.
        /// </summary>
        public PointF[] Intersections(PointF a, PointF b)
        {
            float[] xy = new float[MAX_INTERSECTIONS * 2];
            uint count = PolygonDLL_Intersections(_handle, a.X, a.Y, b.X, b.Y, xy, MAX_INTERSECTIONS);
            return ToPoints(xy, count);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_owned && _handle != IntPtr.Zero)
            {
                PolygonDLL_Free(_handle);
                _handle = IntPtr.Zero;
                _owned = false;
            }
        }

        private static float[] ToArray(PointF[] points)
        {
            float[] xy = new float[points.Length * 2];
            for (int i = 0; i < points.Length; i++)
            {
                xy[2 * i] = points[i].X;
                xy[2 * i + 1] = points[i].Y;
            }
            return xy;
        }

        private static PointF[] ToPoints(float[] xy, uint count)
        {
            PointF[] points = new PointF[count];
            for (int i = 0; i < count; i++)
                points[i] = new PointF(xy[2 * i], xy[2 * i + 1]);
            return points;
        }
    }
}

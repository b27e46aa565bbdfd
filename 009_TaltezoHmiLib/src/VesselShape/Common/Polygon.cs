using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// A closed outline of points. Handle is the polygon as the native vessel shape functions of
    /// swlibDLL take and return it: a uint32 point count, a uint32 capacity, then the points as
    /// float x, y pairs. A polygon made from points owns its native copy and frees it on Dispose.
    /// </summary>
    public class Polygon : IDisposable
    {
        private const int HEADER_SIZE = 8;
        private readonly PointF[] _points;
        private IntPtr _handle;
        private bool _ownsHandle;

        /// <summary>
        /// Reads the points of a native polygon; the native side keeps owning it.
        /// </summary>
        public Polygon(IntPtr handle)
        {
            _handle = handle;
            if (handle == IntPtr.Zero)
            {
                _points = new PointF[0];
                return;
            }
            int count = Marshal.ReadInt32(handle);
            float[] values = new float[count * 2];
            Marshal.Copy(handle + HEADER_SIZE, values, 0, values.Length);
            _points = new PointF[count];
            for (int i = 0; i < count; i++)
                _points[i] = new PointF(values[2 * i], values[2 * i + 1]);
        }

        public Polygon(PointF[] points)
        {
            _points = (PointF[])points.Clone();
        }

        ~Polygon()
        {
            Dispose(false);
        }

        public PointF[] Points
        {
            get { return _points; }
        }

        /// <summary>
        /// The native form of the polygon, made on first use for a polygon made from points.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero)
                {
                    float[] values = new float[_points.Length * 2];
                    for (int i = 0; i < _points.Length; i++)
                    {
                        values[2 * i] = _points[i].X;
                        values[2 * i + 1] = _points[i].Y;
                    }
                    _handle = Marshal.AllocHGlobal(HEADER_SIZE + values.Length * sizeof(float));
                    _ownsHandle = true;
                    Marshal.WriteInt32(_handle, _points.Length);
                    Marshal.WriteInt32(_handle + 4, _points.Length);
                    Marshal.Copy(values, 0, _handle + HEADER_SIZE, values.Length);
                }
                return _handle;
            }
        }

        /// <summary>
        /// The outline grown by distance on every side: each point is swept round a circle
        /// (a point every circleStep degrees) and the hull of the result is taken.
        /// </summary>
        public Polygon Fatten(float distance, float circleStep)
        {
            if (circleStep <= 0)
                circleStep = 10;
            List<PointF> swept = new List<PointF>();
            foreach (PointF p in _points)
            {
                for (float angle = 0; angle < 360; angle += circleStep)
                {
                    double rad = angle * Math.PI / 180.0;
                    swept.Add(new PointF(p.X + distance * (float)Math.Cos(rad), p.Y + distance * (float)Math.Sin(rad)));
                }
            }
            return new Polygon(ConvexHull(swept));
        }

        /// <summary>
        /// The points where the segment from a to b crosses the outline, in order from a.
        /// </summary>
        public PointF[] Intersections(PointF a, PointF b)
        {
            List<KeyValuePair<float, PointF>> hits = new List<KeyValuePair<float, PointF>>();
            for (int i = 0; i < _points.Length; i++)
            {
                PointF c = _points[i];
                PointF d = _points[(i + 1) % _points.Length];
                float denominator = (b.X - a.X) * (d.Y - c.Y) - (b.Y - a.Y) * (d.X - c.X);
                if (denominator == 0)
                    continue;
                float t = ((c.X - a.X) * (d.Y - c.Y) - (c.Y - a.Y) * (d.X - c.X)) / denominator;
                float u = ((c.X - a.X) * (b.Y - a.Y) - (c.Y - a.Y) * (b.X - a.X)) / denominator;
                if (t >= 0 && t <= 1 && u >= 0 && u < 1)
                    hits.Add(new KeyValuePair<float, PointF>(t, new PointF(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y))));
            }
            hits.Sort((x, y) => x.Key.CompareTo(y.Key));
            return hits.ConvertAll(h => h.Value).ToArray();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_ownsHandle && _handle != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_handle);
                _handle = IntPtr.Zero;
                _ownsHandle = false;
            }
        }

        private static PointF[] ConvexHull(List<PointF> points)
        {
            points.Sort((p, q) => p.X != q.X ? p.X.CompareTo(q.X) : p.Y.CompareTo(q.Y));
            if (points.Count < 3)
                return points.ToArray();
            PointF[] hull = new PointF[2 * points.Count];
            int k = 0;
            for (int i = 0; i < points.Count; i++)
            {
                while (k >= 2 && Cross(hull[k - 2], hull[k - 1], points[i]) <= 0) k--;
                hull[k++] = points[i];
            }
            for (int i = points.Count - 2, lower = k + 1; i >= 0; i--)
            {
                while (k >= lower && Cross(hull[k - 2], hull[k - 1], points[i]) <= 0) k--;
                hull[k++] = points[i];
            }
            Array.Resize(ref hull, k - 1);
            return hull;
        }

        private static float Cross(PointF o, PointF a, PointF b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
    /// <summary>
    /// A vessel drawn from an outline description (the "TEXT" drawing format) read from a file,
    /// the PU or memory: the native vessel shape library reads the description, which gives the
    /// top and side outlines in metres and so the vessel's own size. The outlines are scaled to
    /// the screen bounds.
    /// </summary>
    public class TextBasedVesselShapeImplementation : BasicVesselShapeImplementation
    {
        private byte[] _description;

        public TextBasedVesselShapeImplementation(IVesselShapeSpecification specification) : base(specification)
        {
        }

        /// <summary>
        /// Reads the description; false when the source is empty or the library rejects it.
        /// </summary>
        public bool DeserializeFromExternalSource(IExternalSource source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                if (source == null || !source.Serialize(stream) || stream.Length == 0)
                    return false;
                byte[] description = stream.ToArray();
                using (Common.VesselShape shape = new Common.VesselShape())
                {
                    if (!shape.CreateFromBuffer(description))
                        throw new VesselSpecificationException("The vessel outline description could not be read.");
                    _description = description;
                    VesselWorldSize = new SizeF3D(shape.Length, shape.Width, shape.Height);
                }
            }
            UpdateCache();
            return true;
        }

        /// <summary>
        /// The description gives the vessel's length, beam and height.
        /// </summary>
        public override bool DefinesVesselWorldSize
        {
            get { return _description != null; }
        }

        public override bool Serialize(string filePath)
        {
            if (_description == null)
                return false;
            File.WriteAllBytes(filePath, _description);
            return true;
        }

        protected override PointF[] VesselRegionTop
        {
            get { return ScaledOutline(true, VesselTopBitmapBounds); }
        }

        protected override PointF[] VesselRegionSide
        {
            get { return ScaledOutline(false, VesselSideBitmapBounds); }
        }

        public override object Clone()
        {
            return new TextBasedVesselShapeImplementation(Specification) { _description = _description, VesselScreenBounds = new BoxF(VesselScreenBounds), VesselWorldSize = new SizeF3D(VesselWorldSize), ProximityLimit = ProximityLimit };
        }

        /// <summary>
        /// The top (x, y) or side (x, z) outline, scaled from metres to the bounds and moved so
        /// its smallest corner lies on the bounds' corner.
        /// </summary>
        private PointF[] ScaledOutline(bool top, RectangleF bounds)
        {
            if (_description == null)
                return new PointF[0];
            using (Common.VesselShape shape = new Common.VesselShape())
            {
                if (!shape.CreateFromBuffer(_description) || shape.Length <= 0)
                    return new PointF[0];
                Polygon outline = top ? shape.TopView : shape.SideView;
                PointF[] points = outline == null ? new PointF[0] : (PointF[])outline.Points.Clone();
                if (points.Length == 0)
                    return points;
                float across = top ? shape.Width : shape.Height;
                RectangleF extent = CalculateBounds(points);
                using (Matrix t = new Matrix())
                {
                    t.Translate(bounds.X, bounds.Y, MatrixOrder.Append);
                    t.Scale(bounds.Width / shape.Length, across > 0 ? bounds.Height / across : 1f);
                    t.Translate(-extent.X, -extent.Y);
                    t.TransformPoints(points);
                }
                return points;
            }
        }
    }
}

/*
 * Builds and draws a vessel from a serialized vessel image. The specification serializes its
 * external source into memory and deserializes a VesselFileImage from it. It keeps the resulting
 * implementation as Original and hands out clones of it. The implementation takes its world size
 * from the image, uses the corners of the bitmap bounds as the vessel's top and side regions, and
 * paints the top and side pictures stretched into those bounds.
 */
using System.Drawing;
using System.IO;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
    /// <summary>
    /// A vessel drawn from pictures: a vessel image file (VesselFileImage: top and side view and
    /// the vessel's size) read from a file, the PU or memory.
    /// </summary>
    public class ImageBasedVesselShapeSpecification : BasicCustomShapeSpecification
    {
        private readonly IExternalSource _externalSource;
        private readonly SymbolShape _vesselShape;

        /// <summary>
        /// Without a given shape, the specification reports SymbolShape.Custom.
        /// </summary>
        public ImageBasedVesselShapeSpecification(IExternalSource source)
            : this(SymbolShape.Custom, source)
        {
        }

        public ImageBasedVesselShapeSpecification(SymbolShape vesselShape, IExternalSource source) : base("IMAGE")
        {
            _vesselShape = vesselShape;
            _externalSource = source;
        }

        public IExternalSource ExternalSource
        {
            get { return _externalSource; }
        }

        public override SymbolShape VesselShape
        {
            get { return _vesselShape; }
        }

        /// <summary>
        /// Null without a source; every call returns a new clone of the one image read first.
        /// </summary>
        public override IVesselShapeImplementation CreateImplementation()
        {
            // The source is read only while Original is null, so later calls reuse the first image
            // even if the source changes.
            if (Original == null)
            {
                if (_externalSource == null)
                    return null;
                using (MemoryStream stream = new MemoryStream())
                {
                    _externalSource.Serialize(stream);
                    // The stream must be rewound after writing, or deserialization would start at
                    // its end and find no data.
                    stream.Position = 0;
                    // If deserialization throws, Original stays null and the next call reads the
                    // source again.
                    Original = new ImageBasedVesselShapeImplementation(this, VesselFileImageSerializer.Deserialize(stream));
                }
            }
            return CloneImplementation();
        }
    }

    /// <summary>
    /// Draws the vessel image's top and side pictures into the vessel's screen bounds; the
    /// image gives the vessel's size.
    /// </summary>
    public class ImageBasedVesselShapeImplementation : BasicVesselShapeImplementation
    {
        private readonly VesselFileImage _image;

        public ImageBasedVesselShapeImplementation(IVesselShapeSpecification specification, VesselFileImage image) : base(specification)
        {
            _image = image;
            // The image fixes the world size, which is why DefinesVesselWorldSize returns true.
            VesselWorldSize = image.Size;
        }

        public override bool DefinesVesselWorldSize
        {
            get { return true; }
        }

        public override bool Serialize(string filePath)
        {
            VesselFileImageSerializer.Serialize(filePath, _image);
            return true;
        }

        public override object Clone()
        {
            // The clone shares the same image object. Its constructor sets the world size again
            // from the image, so only the screen bounds and the proximity limit are copied.
            return new ImageBasedVesselShapeImplementation(Specification, _image) { VesselScreenBounds = new BoxF(VesselScreenBounds), ProximityLimit = ProximityLimit };
        }

        protected override PointF[] VesselRegionTop
        {
            // The region is the four bounds corners, clockwise from top-left. For example, bounds
            // (10, 20, 100, 40) give (10,20), (110,20), (110,60) and (10,60).
            get { return Corners(VesselTopBitmapBounds); }
        }

        protected override PointF[] VesselRegionSide
        {
            get { return Corners(VesselSideBitmapBounds); }
        }

        protected override void DrawVesselTopToBitmap(Graphics g)
        {
            ClearBackground(g);
            RectangleF bounds = VesselTopBitmapBounds;
            // With an empty area, only the cleared background is drawn: no proximity limit, image
            // or lost indicator.
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            // The order sets the layering: the proximity limit first, the picture over it, and the
            // lost indicator on top.
            DrawTopViewProximityLimit(g, VesselRegionTop);
            if (_image.TopViewImage != null)
                g.DrawImage(_image.TopViewImage, bounds);
            DrawLostIndicator(g);
        }

        protected override void DrawVesselSideToBitmap(Graphics g)
        {
            ClearBackground(g);
            RectangleF bounds = VesselSideBitmapBounds;
            // The side view draws only the picture, with no proximity limit or lost indicator.
            if (_image.SideViewImage != null && bounds.Width > 0 && bounds.Height > 0)
                g.DrawImage(_image.SideViewImage, bounds);
        }

        private static PointF[] Corners(RectangleF r)
        {
            return new[] { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) };
        }
    }
}

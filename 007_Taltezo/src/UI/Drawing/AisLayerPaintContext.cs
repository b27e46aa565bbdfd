using System;
using System.Drawing;
using Taltezo.Services.GeoLib;

namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// What a chart layer paints with: the graphics, the scale in pixels per metre and the
    /// mapping from a geographic position to a point, taken flat around the view centre.
    /// </summary>
    public class LayerPaintContext
    {
        /// <summary>
        /// WGS84 equatorial radius in metres.
        /// </summary>
        private const double EarthRadius = 6378137.0;

        private readonly Graphics graphics;
        private readonly Geog center;
        private readonly PointF centerPoint;
        private readonly PointF pixelSizes;

        /// <param name="g">The graphics to paint on.</param>
        /// <param name="center">The position shown at centerPoint.</param>
        /// <param name="centerPoint">Where center lies on the graphics.</param>
        /// <param name="pixelSizes">Pixels per metre east (X) and north (Y).</param>
        public LayerPaintContext(Graphics g, Geog center, PointF centerPoint, PointF pixelSizes)
        {
            this.graphics = g;
            this.center = center;
            this.centerPoint = centerPoint;
            this.pixelSizes = pixelSizes;
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }

        /// <summary>
        /// Pixels per metre east (X) and north (Y).
        /// </summary>
        public PointF PixelSizes
        {
            get { return pixelSizes; }
        }

        /// <summary>
        /// The point of a position; north is up.
        /// </summary>
        public PointF PositionToPoint(Geog pos)
        {
            double north = (pos.Latitude - center.Latitude) * EarthRadius;
            double east = (pos.Longitude - center.Longitude) * EarthRadius * Math.Cos(center.Latitude);
            return new PointF((float)(centerPoint.X + east * pixelSizes.X), (float)(centerPoint.Y - north * pixelSizes.Y));
        }
    }
}

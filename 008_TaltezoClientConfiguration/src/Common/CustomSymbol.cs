/*
 * Wraps a vessel shape built from an external source as either an image-based or text-based shape,
 * and exposes its length, beam, screen size, corner outline and proximity limit, plus top-view
 * painting. Every member checks Shape for null, so a symbol whose type matched neither case, or
 * whose specification failed, stays usable but reports zero or empty sizes and paints nothing.
 * Setters compare against the current value before writing to the shape. Disposal follows the
 * usual pattern: the shape is released only by an explicit Dispose call, not by the finalizer.
 */
using System;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;

namespace Taltezo.ClientConfiguration.Common
{
    /// <summary>
    /// CustomSymbol (resizable), internally used by <c>CustomSymbolControl</c>.
    /// </summary>
    public class CustomSymbol : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool), so the shape is disposed at most once even if Dispose is
        /// called repeatedly.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomSymbol"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="type">The type.</param>
        public CustomSymbol(IExternalSource source, CustomSymbolType type)
        {
            IVesselShapeSpecification shapeSpecification = null;
            // Any type other than Image or Text leaves the specification null, so Shape stays
            // null.
            switch (type)
            {
                case CustomSymbolType.Image:
                    shapeSpecification = new ImageBasedVesselShapeSpecification(source);
                    break;
                case CustomSymbolType.Text:
                    shapeSpecification = new TextBasedVesselShapeSpecification(source);
                    break;
            }

            if (shapeSpecification != null)
            {
                try
                {
                    Shape = shapeSpecification.CreateImplementation();
                    Shape.Opacity = 0.5F;
                    Shape.UseCache = false;
                }
                catch (VesselSpecificationException)
                {
                    // A specification the source cannot satisfy gives a null Shape instead of
                    // letting this exception leave the constructor; other exception types still
                    // propagate.
                    Shape = null;
                }
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CustomSymbol()
        {
            // Passing false keeps the finalizer from disposing Shape, which is another managed
            // object.
            Dispose(false);
        }

        /// <summary>
        /// Get/set VesselWorldSize.LOA.
        /// </summary>
        public double Length
        {
            get
            {
                if (Shape != null)
                {
                    return Shape.LOA;
                }

                return 0;
            }
            set
            {
                if (Shape != null)
                {
                    // The double is narrowed to float before comparing, so setting 12.0 when LOA
                    // is already 12 does not rebuild VesselWorldSize.
                    var newLength = Convert.ToSingle(value);
                    if (Shape.LOA != newLength)
                    {
                        // The whole world size is replaced, carrying over the current Beam and
                        // Depth so that only the length changes.
                        Shape.VesselWorldSize = new SizeF3D(newLength, Shape.Beam, Shape.Depth);
                    }
                }
            }
        }

        /// <summary>
        /// Get/set VesselWorldSize.Beam.
        /// </summary>
        public double Beam
        {
            get
            {
                if (Shape != null)
                {
                    return Shape.Beam;
                }

                return 0;
            }
            set
            {
                if (Shape != null)
                {
                    var newBeam = Convert.ToSingle(value);
                    if (Shape.Beam != newBeam)
                    {
                        // Same pattern as Length: LOA and Depth are kept and only the beam
                        // changes.
                        Shape.VesselWorldSize = new SizeF3D(Shape.LOA, newBeam, Shape.Depth);
                    }
                }
            }
        }

        /// <summary>
        /// Get/set the screen size.
        /// </summary>
        public SizeF ScreenSize
        {
            get
            {
                if (Shape != null)
                {
                    return Shape.VesselScreenBounds.XYPlane.Size;
                }

                return SizeF.Empty;
            }
            set
            {
                if (Shape != null)
                {
                    var size = Shape.VesselScreenBounds.XYPlane.Size;
                    if (size != value)
                    {
                        // The new bounds are anchored at the origin with zero depth, so any
                        // previous screen offset is dropped; only width and height come from
                        // value.
                        Shape.VesselScreenBounds = new BoxF(0, 0, 0, value.Width, value.Height, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the screen bounds (rectangle) representing the symbol.
        /// </summary>
        public PointF[] ScreenRegion
        {
            get
            {
                // With no shape, four default points at (0,0) are returned, so callers always get
                // a four-element array.
                var region = new PointF[4];
                if (Shape == null)
                {
                    return region;
                }

                var r = Shape.VesselScreenBounds.XYPlane;
                // Corners run top-left, top-right, bottom-right, bottom-left, tracing the
                // rectangle in order around its edge.
                region[0] = new PointF(r.Left, r.Top);
                region[1] = new PointF(r.Right, r.Top);
                region[2] = new PointF(r.Right, r.Bottom);
                region[3] = new PointF(r.Left, r.Bottom);
                return region;
            }
        }

        /// <summary>
        /// Get/set ProximityLimit.
        /// </summary>
        public float ProximityLimit
        {
            get
            {
                if (Shape != null)
                {
                    return Shape.ProximityLimit;
                }

                return 0;
            }
            set
            {
                if (Shape != null)
                {
                    if (Shape.ProximityLimit != value)
                    {
                        Shape.ProximityLimit = value;
                    }
                }
            }
        }

        /// <summary>
        /// Get/set the vessel shape implementation.
        /// </summary>
        protected IVesselShapeImplementation Shape { get; set; }

        /// <summary>
        /// Paint the symbol.
        /// </summary>
        /// <param name="g"><c>Graphics</c> object to paint on.</param>
        public void Paint(Graphics g)
        {
            if (Shape != null)
            {
                // Always painted in top view.
                Shape.Paint(ViewMode.Top, g);
            }
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The shape is already released by Dispose(true), so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Private dispose method.
        /// </summary>
        /// <param name="disposing">Dispose of resources.</param>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing && Shape != null)
                {
                    Shape.Dispose();
                }

                _disposed = true;
            }
        }
    }
}

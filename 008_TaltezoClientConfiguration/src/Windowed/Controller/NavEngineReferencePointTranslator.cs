/*
 * Translates points between nav-engine (native) coordinates and system coordinates by shifting
 * them by a fixed native reference point, so that point becomes the system origin. The two methods
 * undo each other.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Moves points between native (nav-engine) coordinate systems and system coordinate system
    /// </summary>
    internal class NavEngineReferencePointTranslator : IReferencePointTranslator
    {

        private PointF3D _navReferencePoint;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navReferencePoint">Native (nav-engine) reference point</param>
        public NavEngineReferencePointTranslator(PointF3D navReferencePoint)
        {
            _navReferencePoint = navReferencePoint;
        }

        public PointF3D NativeToSystem(PointF3D candidate)
        {
            // Example: with reference (2, 0, 1), native (5, 3, 1) becomes system (3, 3, 0), and
            // SystemToNative turns it back into (5, 3, 1).
            return new PointF3D(
                candidate.X - _navReferencePoint.X,
                candidate.Y - _navReferencePoint.Y,
                candidate.Z - _navReferencePoint.Z);
        }
        public PointF3D SystemToNative(PointF3D candidate)
        {
            return new PointF3D(
                candidate.X + _navReferencePoint.X,
                candidate.Y + _navReferencePoint.Y,
                candidate.Z + _navReferencePoint.Z);
        }
    }
}

/*
 * Converts points between native coordinates and coordinates relative to the navigation reference
 * point given at construction.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    class NavEngineReferencePointTranslator : IReferencePointTranslator
    {
        PointF3D _navReferencePoint;

        public NavEngineReferencePointTranslator(PointF3D navReferencePoint)
        {
            _navReferencePoint = navReferencePoint;
        }
        /// <summary>
        /// Subtracts the reference point: with a reference of (2, 0, 1), the native point (5, 3, 1)
        /// becomes (3, 3, 0).
        /// </summary>
        public HmiLib.VesselShape.Common.PointF3D NativeToSystem(HmiLib.VesselShape.Common.PointF3D candidate)
        {
            return
                new PointF3D(
                    candidate.X - _navReferencePoint.X,
                    candidate.Y - _navReferencePoint.Y,
                    candidate.Z - _navReferencePoint.Z);
        }

        /// <summary>
        /// Adds the reference point back, undoing NativeToSystem, so (3, 3, 0) returns to (5, 3,
        /// 1).
        /// </summary>
        public HmiLib.VesselShape.Common.PointF3D SystemToNative(HmiLib.VesselShape.Common.PointF3D candidate)
        {
            return
                new PointF3D(
                    candidate.X + _navReferencePoint.X,
                    candidate.Y + _navReferencePoint.Y,
                    candidate.Z + _navReferencePoint.Z
                    );
        }
    }
}

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Moves points between native (nav-engine) coordinate systems and system coordinate system
    /// Default implementation does not do any transformation. That is, it has no good sense of <i>native</i> coordinates, 
    /// and just presumes that shape's coordinate system always match with native
    /// </summary>
    public class DefaultReferencePointTranslator : IReferencePointTranslator
    {
        /// <summary>
        /// Identity mapping in both directions: the argument comes back unchanged, so native and
        /// system coordinates are treated as the same.
        /// </summary>
        public PointF3D NativeToSystem(PointF3D candidate)
        {
            return candidate;
        }
        public PointF3D SystemToNative(PointF3D candidate)
        {
            return candidate;
        }
    }
}

/*
 * Identity translator: NativeToSystem and SystemToNative both return the point unchanged, so
 * native and system coordinates share one origin.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    internal class DefaultReferencePointTranslator : IReferencePointTranslator
    {
        public DefaultReferencePointTranslator()
        {
        }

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

/*
 * Both conversions return the given point unchanged, so passing this translator acts the same as
 * passing no translator to the motion sensor's Load and Save.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public class DummyReferencePointTranslator : IReferencePointTranslator
    {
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

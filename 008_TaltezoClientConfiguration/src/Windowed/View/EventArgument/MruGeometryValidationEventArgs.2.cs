/*
 * Declares enums naming MRU location axes and mounting angles, and the error, warning or ok
 * validation results.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument {
    public enum MruGeometryPropertyType {
        LocationX,
        LocationY,
        LocationZ,
        AngleRoll,
        AnglePitch,
        AngleYaw
    }
    public enum MruGeometryValidationType {
        Error,
        Warning,
        Ok
    }
}

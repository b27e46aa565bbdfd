/*
 * Translates in both directions between the integer measurement codes of the VMS core and the
 * SensorVariableID values used by the sensor services, through the private VmsCoreID enum. Only
 * the nineteen motion codes 0 to 18 have a partner on the other side. Every other value, in either
 * direction, maps to Off or NONE, so a round trip keeps only those codes.
 */
using Taltezo.Services.Sensors;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    /// <summary>
    /// Stateless: both conversions are plain switches with no shared data, so they can be called in
    /// any order.
    /// </summary>
    internal static class MeasurementConversionUtility
    {
        /// <summary>
        /// The raw integer is cast to VmsCoreID without a range check, so an undefined code such as
        /// 99 simply reaches the default branch; for example 5 becomes ACC_ANG_P and returns
        /// AngAccPitch.
        /// </summary>
        public static SensorVariableID ConvertMeasurementID(int vmsCoreID)
        {
            switch ((VmsCoreID)vmsCoreID)
            {
                case VmsCoreID.ACC_ANG_P:
                    return SensorVariableID.AngAccPitch;
                case VmsCoreID.ACC_ANG_R:
                    return SensorVariableID.AngAccRoll;
                case VmsCoreID.ACC_ANG_Y:
                    return SensorVariableID.AngAccYaw;
                case VmsCoreID.ACC_MON_D:
                    return SensorVariableID.HeaveAcc;
                case VmsCoreID.ACC_MON_F:
                    return SensorVariableID.SurgeAcc;
                case VmsCoreID.ACC_MON_S:
                    return SensorVariableID.SwayAcc;
                // Code 0 and the default branch both give Off, so a caller cannot tell an explicit
                // NONE apart from an unknown code or a non-motion code such as 19.
                case VmsCoreID.NONE:
                    return SensorVariableID.Off;
                case VmsCoreID.PITCH:
                    return SensorVariableID.Pitch;
                case VmsCoreID.POS_MON_D:
                    return SensorVariableID.HeavePos;
                case VmsCoreID.POS_MON_F:
                    return SensorVariableID.SurgePos;
                case VmsCoreID.POS_MON_S:
                    return SensorVariableID.SwayPos;
                case VmsCoreID.ROLL:
                    return SensorVariableID.Roll;
                case VmsCoreID.VEL_ANG_P:
                    return SensorVariableID.AngVelPitch;
                case VmsCoreID.VEL_ANG_R:
                    return SensorVariableID.AngVelRoll;
                case VmsCoreID.VEL_ANG_Y:
                    return SensorVariableID.AngVelYaw;
                case VmsCoreID.VEL_MON_D:
                    return SensorVariableID.HeaveVel;
                case VmsCoreID.VEL_MON_F:
                    return SensorVariableID.SurgeVel;
                case VmsCoreID.VEL_MON_S:
                    return SensorVariableID.SwayVel;
                case VmsCoreID.YAW:
                    return SensorVariableID.Yaw;

                default:
                    return SensorVariableID.Off;
            }
        }

        /// <summary>
        /// Public entry that hands out the core code as a plain int while VmsCoreID stays private;
        /// for example SurgePos goes through POS_MON_F and returns 10.
        /// </summary>
        public static int ConvertSensorVariableID(SensorVariableID variableID)
        {
            return (int)ConvertSensorVariableIDInternal(variableID);
        }

        /// <summary>
        /// Mirror of ConvertMeasurementID; the two switches must be kept in step so that each of
        /// the codes 0 to 18 survives a round trip unchanged.
        /// </summary>
        private static VmsCoreID ConvertSensorVariableIDInternal(SensorVariableID variableID)
        {
            switch (variableID)
            {
                case SensorVariableID.AngAccPitch:
                    return VmsCoreID.ACC_ANG_P;
                case SensorVariableID.AngAccRoll:
                    return VmsCoreID.ACC_ANG_R;
                case SensorVariableID.AngAccYaw:
                    return VmsCoreID.ACC_ANG_Y;
                case SensorVariableID.HeaveAcc:
                    return VmsCoreID.ACC_MON_D;
                case SensorVariableID.SurgeAcc:
                    return VmsCoreID.ACC_MON_F;
                case SensorVariableID.SwayAcc:
                    return VmsCoreID.ACC_MON_S;
                case SensorVariableID.Off:
                    return VmsCoreID.NONE;
                case SensorVariableID.Pitch:
                    return VmsCoreID.PITCH;
                case SensorVariableID.HeavePos:
                    return VmsCoreID.POS_MON_D;
                case SensorVariableID.SurgePos:
                    return VmsCoreID.POS_MON_F;
                case SensorVariableID.SwayPos:
                    return VmsCoreID.POS_MON_S;
                case SensorVariableID.Roll:
                    return VmsCoreID.ROLL;
                case SensorVariableID.AngVelPitch:
                    return VmsCoreID.VEL_ANG_P;
                case SensorVariableID.AngVelRoll:
                    return VmsCoreID.VEL_ANG_R;
                case SensorVariableID.AngVelYaw:
                    return VmsCoreID.VEL_ANG_Y;
                case SensorVariableID.HeaveVel:
                    return VmsCoreID.VEL_MON_D;
                case SensorVariableID.SurgeVel:
                    return VmsCoreID.VEL_MON_F;
                case SensorVariableID.SwayVel:
                    return VmsCoreID.VEL_MON_S;
                case SensorVariableID.Yaw:
                    return VmsCoreID.YAW;

                // Any SensorVariableID without a case here, such as AirTemperature, is written out
                // as NONE, which is 0.
                default:
                    return VmsCoreID.NONE;
            }
        }

        /// <summary>
        /// Integer codes shared with the core side; the casts in both directions depend on these
        /// exact values, so renumbering an entry changes what is read and written.
        /// </summary>
        private enum VmsCoreID
        {
            NONE = 0,

            ROLL = 1,
            PITCH = 2,
            YAW = 3,

            ACC_ANG_R = 4,
            ACC_ANG_P = 5,
            ACC_ANG_Y = 6,

            VEL_ANG_R = 7,
            VEL_ANG_P = 8,
            VEL_ANG_Y = 9,

            /// <summary>
            /// In each of these three groups the switches pair the F, S and D members with surge,
            /// sway and heave.
            /// </summary>
            POS_MON_F = 10,
            POS_MON_S = 11,
            POS_MON_D = 12,

            ACC_MON_F = 13,
            ACC_MON_S = 14,
            ACC_MON_D = 15,

            VEL_MON_F = 16,
            VEL_MON_S = 17,
            VEL_MON_D = 18,

            /// <summary>
            /// Codes 19 to 40 have no case in either switch, so they are defined here but always
            /// convert to Off.
            /// </summary>
            AIR_TEMPERATURE = 19,
            AIR_HUMIDITY = 20,
            AIR_DEWPOINT = 21,
            AIR_PRESSURE_QNH = 22,
            AIR_PRESSURE_QFE = 23,
            WIND_DIRECTION_REL = 24,
            WIND_DIRECTION_TRUE = 25,
            WIND_DIRECTION_MAGN = 26,
            WIND_SPEED_RT_REL = 27,
            WIND_SPEED_2MIN_REL = 28,
            WIND_SPEED_10MIN_REL = 29,
            WIND_GUST_2MIN_REL = 30,
            WIND_GUST_10MIN_REL = 31,
            WIND_SPEED_RT_ABS = 32,
            WIND_SPEED_2MIN_ABS = 33,
            WIND_SPEED_10MIN_ABS = 34,
            WIND_GUST_2MIN_ABS = 35,
            WIND_GUST_10MIN_ABS = 36,
            CLOUDCOVERAGE = 37,
            CLOUDBASE = 38,
            VISIBILITY = 39,
            PRECIPITATION = 40,
        }
    }
}

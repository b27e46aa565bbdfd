using System.Collections.Generic;
using Taltezo.Services.Conversion;
using Taltezo.Services.Sensors;

namespace Taltezo.Services.MRU
{
    /// <summary>
    /// Lookups over the MRU protocol definitions.
    /// </summary>
    public static class Mru5pLookup
    {
        /// <summary>Display text of a unit; units without a symbol give an empty text.</summary>
        public static string GetUnitText(SensorUnits unit)
        {
            switch (unit)
            {
                case SensorUnits.Percent: return "%";
                case SensorUnits.TempC: return "°C";
                case SensorUnits.Second: return "s";
                case SensorUnits.Millisecond: return "ms";
                case SensorUnits.Nanosecond: return "ns";
                case SensorUnits.HundredMicrosecond: return "100 µs";
                case SensorUnits.Meter: return "m";
                case SensorUnits.MeterPerSecond: return "m/s";
                case SensorUnits.MeterPerSecondSquared: return "m/s²";
                case SensorUnits.Degree: return "°";
                case SensorUnits.Radian: return "rad";
                case SensorUnits.DegreePerSecond: return "°/s";
                case SensorUnits.RadianPerSecond: return "rad/s";
                case SensorUnits.DegreePerSecondSquared: return "°/s²";
                case SensorUnits.RadianPerSecondSquared: return "rad/s²";
                // A unit not listed gives an empty text rather than an exception.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Description of each base variable, by id, from the comments of Mru5pBaseVariables; null where a
        /// variable shares the description of the one before it (the axes of a three-axis group).
        /// </summary>
        private static readonly string[] Descriptions =
        {
            "No variable selected",
            "UNIX time in seconds (Jan. 1st 1970)",
            "ns(nanoseconds) since the last second",
            "Age of the Frac_sec VF sample",
            "CPU Load - 0-9999",
            "General MRU status",
            "Fractional time - [s] after last pps",
            "Rate temperature - X",
            "Rate temperature - Y",
            "Rate temperature - Z",
            "Acc temperature - X",
            "Acc temperature - Y",
            "Acc temperature - Z",
            "System temperature - X",
            "System temperature - Y",
            "System temperature - Z",
            "Rate drive feedback - X",
            "Rate drive feedback - Y",
            "Rate drive feedback - Z",
            "Calculated and applied heave period",
            "Contains last available estimated or input speed - VG",
            "External speed measurement to the sensor - VU",
            "Longitudinal acceleration measurement input.- ACC.F.H",
            "Transverse acceleration measurement input. - ACC.S.H",
            "External yaw vector - YAW (heave and DS)",
            "External heading measurement to the sensor - HU",
            "External longitudinal acceleration measurement bias - ACC.F.BIAS",
            "Acceleration measurement - R",
            "Acceleration measurement - P",
            "Acceleration measurement - Y",
            "Acceleration measurement - Roll filtered",
            "Acceleration measurement - Pitch filtered",
            "Acceleration measurement - Yaw filtered",
            "Measured turn rate around Roll axe",
            "Measured turn rate around Pitch axe",
            "Measured turn rate around Yaw axe",
            "Total turn angle around R axe",
            "Total turn angle around P axe",
            "Total turn angle around Y axe",
            "Measured mru-coordinate turn angle around x axe during the sample period",
            "Measured mru-coordinate turn angle around y axe during the sample period",
            "Measured mru-coordinate turn angle around z axe during the sample period",
            "m/s^2 integrated x acc.",
            "m/s^2 integrated y acc.",
            "m/s^2 integrated z acc.",
            "Quaternion convention, see appendix [1] - scalar coordinate",
            "Quaternion convention, see appendix [1] - 1st vector coordinate",
            "Quaternion convention, see appendix [1] - 2nd vector coordinate",
            "Quaternion convention, see appendix [1] - 3rd vector coordinate",
            "ROTmn element 1 - ROTmatrix defines the rotation from mru coordinate to roll/pitch invariant coordinate (b)",
            "ROTmn element 2",
            "ROTmn element 3",
            "ROTmn element 4",
            "ROTmn element 5",
            "ROTmn element 6",
            "ROTmn element 7",
            "ROTmn element 8",
            "ROTmn element 9 - Scalar coordinate to get stabilized rotation matrix",
            "Roll angle",
            "Pitch angle",
            "Yaw angle",
            "ROTnm element 1 - ROTmatrix defines the rotation from mru coordinate to heading invariant level coordinate (h)",
            "ROTnm element 2",
            "ROTnm element 3",
            "ROTnm element 4",
            "ROTnm element 5",
            "ROTnm element 6",
            "ROTnm element 7",
            "ROTnm element 8",
            "ROTnm element 9 - Scalar coordinate to get stabilized rotation matrix",
            "Rotation rate around Roll axe",
            "Rotation rate around Pitch axe",
            "Rotation rate around Yaw axe",
            "Rotation rate around Longitudinal axe",
            "Rotation rate around Transversal axe",
            "Rotation rate around Vertical axe",
            "Rotation acceleration around Roll axe",
            "Rotation acceleration around Pitch axe",
            "Rotation acceleration around Yaw axe",
            "Rotation acceleration around Longitudinal axe",
            "Rotation acceleration around Transversal axe",
            "Rotation acceleration around Vertical axe",
            "Instantaneous acceleration of the Monitoring Point 1 (MP1) in the stabilized, local vessel heading coordinate system (h) in meters per second squared (m/s^2). This variable represents the unfiltered acceleration of MP1 when the configuration is aligned at the sensor. Will be influenced by Heave filter when the lever arms are not aligned.",
            null,
            null,
            "Instantaneous filtered acceleration of the Monitoring Point 1 (MP1) in the stabilized, local vessel heading coordinate system (h) in meters per second squared (m/s^2).",
            null,
            null,
            "Instantaneous acceleration of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per second squared (m/s^2).",
            null,
            null,
            "Instantaneous filtered acceleration of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per second squared (m/s^2).",
            null,
            null,
            "Instantaneous filtered velocity of the Monitoring Point 1 (MP1) in the local vessel heading coordinate system (h) in meters per second squared (m/s).",
            null,
            null,
            "Instantaneous lifted velocity of the monitoring point 1 (MP1) in the local vessel heading coordinate system (h) in meters per second squared (m/s).",
            null,
            null,
            "Instantaneous velocity of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per second squared (m/s).",
            null,
            null,
            "Instantaneous lifted velocity of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per second squared (m/s).",
            null,
            null,
            "Instantaneous filtered position of the Monitoring Point 1 (MP1) in the local vessel heading coordinate system (h) in meters.",
            null,
            null,
            "Instantaneous lifted position of the Monitoring Point 1 (MP1) in the local vessel heading coordinate system (h) in meters.",
            null,
            null,
            "Instantaneous position of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters.",
            null,
            null,
            "Instantaneous lifted position of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters.",
            null,
            null,
            "Instantaneous lifted position of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters.",
            "Instantaneous acceleration of MP1 in heave coordinate system",
            null,
            null,
            "Instantaneous acceleration of MP1 in heave coordinate system, filtered",
            null,
            null,
            "Instantaneous velocity of MP1 in heave coordinate system",
            null,
            null,
            "Instantaneous position of MP1 in heave coordinate system",
            null,
            null
        };

        /// <summary>
        /// Version 1 configurations name their variables by the MRU5 numbering (MRU5Variables); each that has
        /// a counterpart in the MRU5+ base table is mapped to it, the others are not known any more.
        /// </summary>
        private static readonly Dictionary<MRU5Variables, Mru5pBaseVariables> Version1Ids = new Dictionary<MRU5Variables, Mru5pBaseVariables>
        {
            { MRU5Variables.Off, Mru5pBaseVariables.MRU5P_BV_NO_VAR },
            { MRU5Variables.VelAngR, Mru5pBaseVariables.MRU5P_BV_ANG_RATE_R },
            { MRU5Variables.VelAngP, Mru5pBaseVariables.MRU5P_BV_ANG_RATE_P },
            { MRU5Variables.VelAngY, Mru5pBaseVariables.MRU5P_BV_ANG_RATE_Y },
            { MRU5Variables.AccMruGR, Mru5pBaseVariables.MRU5P_BV_ACC_M_R },
            { MRU5Variables.AccMruGP, Mru5pBaseVariables.MRU5P_BV_ACC_M_P },
            { MRU5Variables.AccMruGY, Mru5pBaseVariables.MRU5P_BV_ACC_M_Y },
            { MRU5Variables.q_bg_cosf, Mru5pBaseVariables.MRU5P_BV_ATT_Q_0 },
            { MRU5Variables.q_bg_sinf_l1, Mru5pBaseVariables.MRU5P_BV_ATT_Q_1 },
            { MRU5Variables.q_bg_sinf_l2, Mru5pBaseVariables.MRU5P_BV_ATT_Q_2 },
            { MRU5Variables.q_bg_sinf_l3, Mru5pBaseVariables.MRU5P_BV_ATT_Q_3 },
            { MRU5Variables.AccAngR, Mru5pBaseVariables.MRU5P_BV_ANG_ACC_R },
            { MRU5Variables.AccAngP, Mru5pBaseVariables.MRU5P_BV_ANG_ACC_P },
            { MRU5Variables.AccAngY, Mru5pBaseVariables.MRU5P_BV_ANG_ACC_Y },
            { MRU5Variables.Roll, Mru5pBaseVariables.MRU5P_BV_ROLL },
            { MRU5Variables.Pitch, Mru5pBaseVariables.MRU5P_BV_PITCH },
            { MRU5Variables.Yaw, Mru5pBaseVariables.MRU5P_BV_YAW },
            { MRU5Variables.AccMonN, Mru5pBaseVariables.MRU5P_BV_ACC_MP_G_N },
            { MRU5Variables.AccMonE, Mru5pBaseVariables.MRU5P_BV_ACC_MP_G_E },
            { MRU5Variables.AccMonD, Mru5pBaseVariables.MRU5P_BV_ACC_MP_G_D },
            { MRU5Variables.AccMonF, Mru5pBaseVariables.MRU5P_BV_ACC_MP_H_F },
            { MRU5Variables.AccMonS, Mru5pBaseVariables.MRU5P_BV_ACC_MP_H_S },
            { MRU5Variables.AccMonD_2, Mru5pBaseVariables.MRU5P_BV_ACC_MP_H_D },
            { MRU5Variables.AccMonR, Mru5pBaseVariables.MRU5P_BV_ACC_MP_B_R },
            { MRU5Variables.AccMonP, Mru5pBaseVariables.MRU5P_BV_ACC_MP_B_P },
            { MRU5Variables.AccMonY, Mru5pBaseVariables.MRU5P_BV_ACC_MP_B_Y },
            { MRU5Variables.PosMonN, Mru5pBaseVariables.MRU5P_BV_POS_MP_G_N },
            { MRU5Variables.PosMonE, Mru5pBaseVariables.MRU5P_BV_POS_MP_G_E },
            { MRU5Variables.PosMonD, Mru5pBaseVariables.MRU5P_BV_POS_MP_G_D },
            { MRU5Variables.PosMonF, Mru5pBaseVariables.MRU5P_BV_POS_MP_H_F },
            { MRU5Variables.PosMonS, Mru5pBaseVariables.MRU5P_BV_POS_MP_H_S },
            { MRU5Variables.PosMonD_2, Mru5pBaseVariables.MRU5P_BV_POS_MP_H_D },
            { MRU5Variables.PosMonR, Mru5pBaseVariables.MRU5P_BV_POS_MP_B_R },
            { MRU5Variables.PosMonP, Mru5pBaseVariables.MRU5P_BV_POS_MP_B_P },
            { MRU5Variables.PosMonY, Mru5pBaseVariables.MRU5P_BV_POS_MP_B_Y },
            { MRU5Variables.VelMonN, Mru5pBaseVariables.MRU5P_BV_VEL_MP_G_N },
            { MRU5Variables.VelMonE, Mru5pBaseVariables.MRU5P_BV_VEL_MP_G_E },
            { MRU5Variables.VelMonD, Mru5pBaseVariables.MRU5P_BV_VEL_MP_G_D },
            { MRU5Variables.VelMonF, Mru5pBaseVariables.MRU5P_BV_VEL_MP_H_F },
            { MRU5Variables.VelMonS, Mru5pBaseVariables.MRU5P_BV_VEL_MP_H_S },
            { MRU5Variables.VelMonD_2, Mru5pBaseVariables.MRU5P_BV_VEL_MP_H_D },
            { MRU5Variables.VelMonR, Mru5pBaseVariables.MRU5P_BV_VEL_MP_B_R },
            { MRU5Variables.VelMonP, Mru5pBaseVariables.MRU5P_BV_VEL_MP_B_P },
            { MRU5Variables.VelMonY, Mru5pBaseVariables.MRU5P_BV_VEL_MP_B_Y },
            { MRU5Variables.Heave_period, Mru5pBaseVariables.MRU5P_BV_HEAVE_PERIOD },
            { MRU5Variables.ExtSpeed, Mru5pBaseVariables.MRU5P_BV_EXT_SPEED_USER },
            { MRU5Variables.ExtHead, Mru5pBaseVariables.MRU5P_BV_EXT_HEAD_USER },
            { MRU5Variables.Date_time_s, Mru5pBaseVariables.MRU5P_BV_DATE_TIME_S },
            { MRU5Variables.Date_time_n, Mru5pBaseVariables.MRU5P_BV_DATE_TIME_N }
        };

        /// <summary>
        /// Static fields initialise in text order, and CreateVariables reads Descriptions, so this
        /// field must stay after Descriptions.
        /// </summary>
        private static readonly Mru5pVariable[] Variables = CreateVariables();

        /// <summary>The MRU5+ base variables are the ids 0 up to MaxId - 1.</summary>
        public static ushort MaxId
        {
            // The length of Descriptions. An entry's index is taken as its Mru5pBaseVariables
            // value, so entries must follow the enum's order, and a new entry adds an id.
            get { return (ushort)Variables.Length; }
        }

        /// <summary>
        /// The base variable of an id; with useMapping the id is one of a version 1 configuration (see
        /// Version1Ids), and isRemapped tells whether the variable now has another id. Null for an id that
        /// names no variable.
        /// </summary>
        public static Mru5pVariable GetVariable(ushort id, bool useMapping, out bool isRemapped)
        {
            // Cleared first, so it is false on every path that returns null and whenever no
            // mapping is asked for.
            isRemapped = false;
            if (useMapping)
            {
                Mru5pBaseVariables current;
                // The id is read as a version 1 number. An id with no entry in Version1Ids gives
                // null even if the base table has that index. A duplicate key in the initializer
                // would throw on first use of this class.
                if (!Version1Ids.TryGetValue((MRU5Variables)id, out current))
                    return null;
                // True only when the version 1 number and the base number differ.
                isRemapped = (ushort)current != id;
                id = (ushort)current;
            }
            // An id at or past MaxId gives null rather than an exception. This holds for a mapped
            // id too.
            return id < Variables.Length ? Variables[id] : null;
        }

        /// <summary>
        /// Attitude, angular rates and accelerations, the monitoring point's motion and the heave period are
        /// offered normally, the sensor's inner values (time, status, temperatures, raw increments, quaternion,
        /// rotation matrices) in advanced mode; NO_VAR is no variable to offer. Time, CPU load and status are
        /// integers, the rest floats.
        /// </summary>
        private static Mru5pVariable[] CreateVariables()
        {
            // One variable per description, so ids run from 0 to Descriptions.Length - 1.
            Mru5pVariable[] variables = new Mru5pVariable[Descriptions.Length];
            // Kept across passes so that a null entry takes the last non-null description.
            string description = null;
            for (int id = 0; id < variables.Length; id++)
            {
                Mru5pBaseVariables variable = (Mru5pBaseVariables)id;
                // The three axes of a group share one text; for example, the two entries after an
                // MP1 acceleration text take that text. Entry 0 must not be null, or id 0 gets a
                // null description.
                description = Descriptions[id] ?? description;
                // Tested in order: NO_VAR first, then the heave period, ROLL to YAW and every id
                // from ANG_RATE_R up are Normal, and everything else is Advanced. The range tests
                // rely on the enum's numeric order, so a value inserted into the enum changes its
                // level.
                Mru5pVisibilityLevel visibility =
                    variable == Mru5pBaseVariables.MRU5P_BV_NO_VAR ? Mru5pVisibilityLevel.NotAvailable
                    : variable == Mru5pBaseVariables.MRU5P_BV_HEAVE_PERIOD
                      || (variable >= Mru5pBaseVariables.MRU5P_BV_ROLL && variable <= Mru5pBaseVariables.MRU5P_BV_YAW)
                      || variable >= Mru5pBaseVariables.MRU5P_BV_ANG_RATE_R ? Mru5pVisibilityLevel.Normal
                    : Mru5pVisibilityLevel.Advanced;
                // Integer for every id up to and including STATUS, except SAMPLE_TIME; every id
                // after STATUS is float.
                DataType dataType = variable <= Mru5pBaseVariables.MRU5P_BV_STATUS && variable != Mru5pBaseVariables.MRU5P_BV_SAMPLE_TIME
                    ? DataType.FI32 : DataType.FFLOAT;
                // Stored at its own id, so GetVariable can index the array directly.
                variables[id] = new Mru5pVariable(variable, dataType, visibility, description);
            }
            return variables;
        }
    }
}

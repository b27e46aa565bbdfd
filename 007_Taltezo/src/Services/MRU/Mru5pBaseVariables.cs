using
System;

namespace Taltezo.Services.MRU {
#region Mru5pBaseVariables

/// <summary>
/// Values are variable numbers in the MRU5+ base variable table, so they must stay fixed and
/// contiguous from 0 to 130. Renumbering any member would shift every later lookup.
/// </summary>
public enum  Mru5pBaseVariables : int
{
/// <summary>
/// Zero means no variable is selected.
/// </summary>
MRU5P_BV_NO_VAR = 0,   ///<summary> NO_VAR description</summary>
/// <summary>
/// Seconds since the Unix epoch. Combine it with the nanosecond part below to get a full time
/// stamp, for example 1 s plus 500000000 ns gives 1.5 s.
/// </summary>
MRU5P_BV_DATE_TIME_S = 1,   ///<summary> UNIX time in seconds (Jan. 1st 1970)</summary>
MRU5P_BV_DATE_TIME_N = 2,   ///<summary> ns(nanoseconds) since the last second</summary>
MRU5P_BV_SAMPLE_TIME = 3,   ///<summary> Age of the Frac_sec VF sample</summary>
MRU5P_BV_CPU_LOAD = 4,   ///<summary> CPU Load - 0-9999</summary>
MRU5P_BV_STATUS = 5,   ///<summary> General MRU status</summary>
/// <summary>
/// Counts from the last pulse-per-second edge, so it restarts at zero on each pulse.
/// </summary>
MRU5P_BV_FRAC_SEC = 6,   ///<summary> Fractional time - [s] after last pps</summary>
MRU5P_BV_RATE_TEMP_X = 7,   ///<summary> Rate temperature - X</summary>
MRU5P_BV_RATE_TEMP_Y = 8,   ///<summary> Rate temperature - Y</summary>
MRU5P_BV_RATE_TEMP_Z = 9,   ///<summary> Rate temperature - Z</summary>
MRU5P_BV_ACC_TEMP_X = 10,   ///<summary> Acc temperature - X</summary>
MRU5P_BV_ACC_TEMP_Y = 11,   ///<summary> Acc temperature - Y</summary>
MRU5P_BV_ACC_TEMP_Z = 12,   ///<summary> Acc temperature - Z</summary>
MRU5P_BV_SYS_TEMP_X = 13,   ///<summary> System temperature - X</summary>
MRU5P_BV_SYS_TEMP_Y = 14,   ///<summary> System temperature - Y</summary>
MRU5P_BV_SYS_TEMP_Z = 15,   ///<summary> System temperature - Z</summary>
MRU5P_BV_RATE_DRIVE_X = 16,   ///<summary> Rate drive feedback - X</summary>
MRU5P_BV_RATE_DRIVE_Y = 17,   ///<summary> Rate drive feedback - Y</summary>
MRU5P_BV_RATE_DRIVE_Z = 18,   ///<summary> Rate drive feedback - Z</summary>
MRU5P_BV_HEAVE_PERIOD = 19,   ///<summary> Calculated and applied heave period</summary>
MRU5P_BV_EXT_SPEED = 20,   ///<summary> Contains last available estimated or input speed - VG</summary>
MRU5P_BV_EXT_SPEED_USER = 21,   ///<summary> External speed measurement to the sensor - VU</summary>
MRU5P_BV_EXT_ACC_F = 22,   ///<summary> Longitudinal acceleration measurement input.- ACC.F.H</summary>
MRU5P_BV_EXT_ACC_S = 23,   ///<summary> Transverse acceleration measurement input. - ACC.S.H</summary>
MRU5P_BV_EXT_YAW = 24,   ///<summary> External yaw vector - YAW (heave and DS)</summary>
MRU5P_BV_EXT_HEAD_USER = 25,   ///<summary> External heading measurement to the sensor - HU</summary>
MRU5P_BV_EXT_ACC_BIAS = 26,   ///<summary> External longitudinal acceleration measurement bias - ACC.F.BIAS</summary>
MRU5P_BV_ACC_M_R = 27,   ///<summary> Acceleration measurement - R</summary>
MRU5P_BV_ACC_M_P = 28,   ///<summary> Acceleration measurement - P</summary>
MRU5P_BV_ACC_M_Y = 29,   ///<summary> Acceleration measurement - Y</summary>
MRU5P_BV_ACC_M_RF = 30,   ///<summary> Acceleration measurement - Roll filtered</summary>
MRU5P_BV_ACC_M_PF = 31,   ///<summary> Acceleration measurement - Pitch filtered</summary>
MRU5P_BV_ACC_M_YF = 32,   ///<summary> Acceleration measurement - Yaw filtered</summary>
MRU5P_BV_INC_ANG_B_R = 33,   ///<summary> Measured turn rate around Roll axe</summary>
MRU5P_BV_INC_ANG_B_P = 34,   ///<summary> Measured turn rate around Pitch axe</summary>
MRU5P_BV_INC_ANG_B_Y = 35,   ///<summary> Measured turn rate around Yaw axe</summary>
MRU5P_BV_INC_ANG_SUM_R = 36,   ///<summary> Total turn angle around R axe</summary>
MRU5P_BV_INC_ANG_SUM_P = 37,   ///<summary> Total turn angle around P axe</summary>
MRU5P_BV_INC_ANG_SUM_Y = 38,   ///<summary> Total turn angle around Y axe</summary>
MRU5P_BV_INC_ANG_X = 39,   ///<summary> Measured mru-coordinate turn angle around x axe during the sample period</summary>
MRU5P_BV_INC_ANG_Y = 40,   ///<summary> Measured mru-coordinate turn angle around y axe during the sample period</summary>
MRU5P_BV_INC_ANG_Z = 41,   ///<summary> Measured mru-coordinate turn angle around z axe during the sample period</summary>
MRU5P_BV_INC_VEL_X = 42,   ///<summary> m/s^2 integrated x acc.</summary>
MRU5P_BV_INC_VEL_Y = 43,   ///<summary> m/s^2 integrated y acc.</summary>
MRU5P_BV_INC_VEL_Z = 44,   ///<summary> m/s^2 integrated z acc.</summary>
/// <summary>
/// The four quaternion members 45 to 48 are read together as one attitude, so keep them adjacent.
/// </summary>
MRU5P_BV_ATT_Q_0 = 45,   ///<summary> Quaternion convention, see appendix [1] - scalar coordinate</summary>
MRU5P_BV_ATT_Q_1 = 46,   ///<summary> Quaternion convention, see appendix [1] - 1st vector coordinate</summary>
MRU5P_BV_ATT_Q_2 = 47,   ///<summary> Quaternion convention, see appendix [1] - 2nd vector coordinate</summary>
MRU5P_BV_ATT_Q_3 = 48,   ///<summary> Quaternion convention, see appendix [1] - 3rd vector coordinate</summary>
/// <summary>
/// Members 49 to 57 hold the nine elements of a 3x3 rotation matrix in order, element 1 to element
/// 9.
/// </summary>
MRU5P_BV_MATRIX_BG_0 = 49,   ///<summary> ROTmn element 1 - ROTmatrix defines the rotation from mru coordinate to roll/pitch invariant coordinate (b)</summary>
MRU5P_BV_MATRIX_BG_1 = 50,   ///<summary> ROTmn element 2</summary>
MRU5P_BV_MATRIX_BG_2 = 51,   ///<summary> ROTmn element 3</summary>
MRU5P_BV_MATRIX_BG_3 = 52,   ///<summary> ROTmn element 4</summary>
MRU5P_BV_MATRIX_BG_4 = 53,   ///<summary> ROTmn element 5</summary>
MRU5P_BV_MATRIX_BG_5 = 54,   ///<summary> ROTmn element 6</summary>
MRU5P_BV_MATRIX_BG_6 = 55,   ///<summary> ROTmn element 7</summary>
MRU5P_BV_MATRIX_BG_7 = 56,   ///<summary> ROTmn element 8</summary>
MRU5P_BV_MATRIX_BG_8 = 57,   ///<summary> ROTmn element 9 - Scalar coordinate to get stabilized rotation matrix</summary>
MRU5P_BV_ROLL = 58,   ///<summary> Roll angle</summary>
MRU5P_BV_PITCH = 59,   ///<summary> Pitch angle</summary>
MRU5P_BV_YAW = 60,   ///<summary> Yaw angle</summary>
/// <summary>
/// Members 61 to 69 hold the second 3x3 rotation matrix, element 1 to element 9, in the same order
/// as the first.
/// </summary>
MRU5P_BV_MATRIX_BH_0 = 61,   ///<summary> ROTnm element 1 - ROTmatrix defines the rotation from mru coordinate to heading invariant level coordinate (h)</summary>
MRU5P_BV_MATRIX_BH_1 = 62,   ///<summary> ROTnm element 2</summary>
MRU5P_BV_MATRIX_BH_2 = 63,   ///<summary> ROTnm element 3</summary>
MRU5P_BV_MATRIX_BH_3 = 64,   ///<summary> ROTnm element 4</summary>
MRU5P_BV_MATRIX_BH_4 = 65,   ///<summary> ROTnm element 5</summary>
MRU5P_BV_MATRIX_BH_5 = 66,   ///<summary> ROTnm element 6</summary>
MRU5P_BV_MATRIX_BH_6 = 67,   ///<summary> ROTnm element 7</summary>
MRU5P_BV_MATRIX_BH_7 = 68,   ///<summary> ROTnm element 8</summary>
MRU5P_BV_MATRIX_BH_8 = 69,   ///<summary> ROTnm element 9 - Scalar coordinate to get stabilized rotation matrix</summary>
MRU5P_BV_ANG_RATE_R = 70,   ///<summary> Rotation rate around Roll axe</summary>
MRU5P_BV_ANG_RATE_P = 71,   ///<summary> Rotation rate around Pitch axe</summary>
MRU5P_BV_ANG_RATE_Y = 72,   ///<summary> Rotation rate around Yaw axe</summary>
MRU5P_BV_ANG_RATE_F = 73,   ///<summary> Rotation rate around Longitudinal axe</summary>
MRU5P_BV_ANG_RATE_S = 74,   ///<summary> Rotation rate around Transversal axe</summary>
MRU5P_BV_ANG_RATE_D = 75,   ///<summary> Rotation rate around Vertical axe</summary>
MRU5P_BV_ANG_ACC_R = 76,   ///<summary> Rotation acceleration around Roll axe</summary>
MRU5P_BV_ANG_ACC_P = 77,   ///<summary> Rotation acceleration around Pitch axe</summary>
MRU5P_BV_ANG_ACC_Y = 78,   ///<summary> Rotation acceleration around Yaw axe</summary>
MRU5P_BV_ANG_ACC_F = 79,   ///<summary> Rotation acceleration around Longitudinal axe</summary>
MRU5P_BV_ANG_ACC_S = 80,   ///<summary> Rotation acceleration around Transversal axe</summary>
MRU5P_BV_ANG_ACC_D = 81,   ///<summary> Rotation acceleration around Vertical axe</summary>
/// <summary>
/// Members 82 to 130 come in groups of three axes (F/S/D, N/E/D or R/P/Y) at consecutive values.
/// Code that steps by axis depends on this order.
/// </summary>
MRU5P_BV_ACC_MP_H_F = 82,   ///<summary> Instantaneous acceleration of the Monitoring Point 1 (MP1) in the stabilized, local vessel heading coordinate</summary>
MRU5P_BV_ACC_MP_H_S = 83,   ///<summary> system (h) in meters per second squared (m/s^2). This variable represents the unfiltered acceleration of MP1 when the</summary>
MRU5P_BV_ACC_MP_H_D = 84,   ///<summary> configuration is aligned at the sensor. Will be influenced by Heave filter when the lever arms are not aligned.</summary>
MRU5P_BV_ACC_MP_H_FF = 85,   ///<summary> Instantaneous filtered acceleration of the Monitoring Point 1 (MP1) in the stabilized, local vessel heading</summary>
MRU5P_BV_ACC_MP_H_SF = 86,   ///<summary> coordinate system (h) in meters per second squared (m/s^2).</summary>
MRU5P_BV_ACC_MP_H_DF = 87,
MRU5P_BV_ACC_MP_G_N = 88,   ///<summary> Instantaneous acceleration of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per</summary>
MRU5P_BV_ACC_MP_G_E = 89,   ///<summary> second squared (m/s^2).</summary>
MRU5P_BV_ACC_MP_G_D = 90,
MRU5P_BV_ACC_MP_G_NF = 91,   ///<summary> Instantaneous filtered acceleration of the Monitoring Point 1 (MP1) in the global coordinate system (g) in</summary>
MRU5P_BV_ACC_MP_G_EF = 92,   ///<summary> meters per second squared (m/s^2).</summary>
MRU5P_BV_ACC_MP_G_DF = 93,
MRU5P_BV_VEL_MP_H_F = 94,   ///<summary> Instantaneous filtered velocity of the Monitoring Point 1 (MP1) in the local vessel heading coordinate system (h) in</summary>
MRU5P_BV_VEL_MP_H_S = 95,   ///<summary> meters per second squared (m/s).</summary>
MRU5P_BV_VEL_MP_H_D = 96,
MRU5P_BV_VEL_MP_LA_H_F = 97,   ///<summary> Instantaneous lifted velocity of the monitoring point 1 (MP1) in the local vessel heading coordinate system (h) in</summary>
MRU5P_BV_VEL_MP_LA_H_S = 98,   ///<summary> meters per second squared (m/s).</summary>
MRU5P_BV_VEL_MP_LA_H_D = 99,
MRU5P_BV_VEL_MP_G_N = 100,   ///<summary> Instantaneous velocity of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per second</summary>
MRU5P_BV_VEL_MP_G_E = 101,   ///<summary> squared (m/s).</summary>
MRU5P_BV_VEL_MP_G_D = 102,
MRU5P_BV_VEL_MP_LA_G_N = 103,   ///<summary> Instantaneous lifted velocity of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters per</summary>
MRU5P_BV_VEL_MP_LA_G_E = 104,   ///<summary> second squared (m/s).</summary>
MRU5P_BV_VEL_MP_LA_G_D = 105,
MRU5P_BV_POS_MP_H_F = 106,   ///<summary> Instantaneous filtered position of the Monitoring Point 1 (MP1) in the local vessel heading coordinate system (h) in meters.</summary>
MRU5P_BV_POS_MP_H_S = 107,
MRU5P_BV_POS_MP_H_D = 108,
MRU5P_BV_POS_MP_LA_H_F = 109,   ///<summary> Instantaneous lifted position of the Monitoring Point 1 (MP1) in the local vessel heading coordinate system (h) in meters.</summary>
MRU5P_BV_POS_MP_LA_H_S = 110,
MRU5P_BV_POS_MP_LA_H_D = 111,
MRU5P_BV_POS_MP_G_N = 112,   ///<summary> Instantaneous position of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters.</summary>
MRU5P_BV_POS_MP_G_E = 113,
MRU5P_BV_POS_MP_G_D = 114,
MRU5P_BV_POS_MP_LA_G_N = 115,   ///<summary> Instantaneous lifted position of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters.</summary>
MRU5P_BV_POS_MP_LA_G_E = 116,
MRU5P_BV_POS_MP_LA_G_D = 117,
/// <summary>
/// Single heave value, not part of a three-axis group.
/// </summary>
MRU5P_BV_D_HEAVE_MP_G = 118,   ///<summary> Instantaneous lifted position of the Monitoring Point 1 (MP1) in the global coordinate system (g) in meters.</summary>
MRU5P_BV_ACC_MP_B_R = 119,   ///<summary> Instantaneous acceleration of MP1 in heave coordinate system</summary>
MRU5P_BV_ACC_MP_B_P = 120,
MRU5P_BV_ACC_MP_B_Y = 121,
MRU5P_BV_ACC_MP_B_RF = 122,   ///<summary> Instantaneous acceleration of MP1 in heave coordinate system, filtered</summary>
MRU5P_BV_ACC_MP_B_PF = 123,
MRU5P_BV_ACC_MP_B_YF = 124,
MRU5P_BV_VEL_MP_B_R = 125,   ///<summary> Instantaneous velocity of MP1 in heave coordinate system</summary>
MRU5P_BV_VEL_MP_B_P = 126,
MRU5P_BV_VEL_MP_B_Y = 127,
MRU5P_BV_POS_MP_B_R = 128,   ///<summary> Instantaneous position of MP1 in heave coordinate system</summary>
MRU5P_BV_POS_MP_B_P = 129,
MRU5P_BV_POS_MP_B_Y = 130
};
#endregion
}

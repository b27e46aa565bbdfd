/*
 * Named int codes for MRU variables, set out in axis triples (R/P/Y, N/E/D, F/S/D) with gaps
 * between groups; Off is 0.
 */
namespace Taltezo.Services.MRU
{
	public enum MRU5Variables : int
	{
		Off				= 0,
		VelAngR			= 1,
		VelAngP			= 2,
		VelAngY			= 3,
		AccMruGR		= 11,
		AccMruGP		= 12,
		AccMruGY		= 13,
		AccMonRawF		= 17,
		AccMonRawS		= 18,
		AccMonRawD		= 19,
		MagR			= 21,
		MagP			= 22,
		MagY			= 23,
		MagN			= 27,
		MagE			= 28,
		MagD			= 29,
		T_sensor_house	= 31,
		T_electronics	= 32,
		q_bg_sinf_l1	= 49,
		q_bg_sinf_l2	= 50,
		q_bg_sinf_l3	= 51,
		q_bg_cosf		= 52,
		AccAngR			= 60,
		AccAngP			= 61,
		AccAngY			= 62,
		Roll			= 63,
		Pitch			= 64,
		Yaw				= 65,
		RollHippy		= 66,
		PitchHippy		= 67,
		Heading			= 68,
		Tilt_cosine		= 69,
		AccMonN			= 76,
		AccMonE			= 77,
		AccMonD			= 78,
		AccMonF			= 86,
		AccMonS			= 87,
		/// <summary>
		/// A second D axis in the F/S group gets the _2 suffix because AccMonD already names the
		/// N/E/D value 78.
		/// </summary>
		AccMonD_2		= 89,
		AccMonR			= 96,
		AccMonP			= 97,
		AccMonY			= 98,
		PosMonN			= 100,
		PosMonE			= 101,
		PosMonD			= 102,
		PosMonF			= 103,
		PosMonS			= 104,
		PosMonD_2		= 105,
		PosMonR			= 106,
		PosMonP			= 107,
		PosMonY			= 108,
		/// <summary>
		/// LA_ variants follow their monitoring-point group directly: 109 after the PosMon codes,
		/// 119 after the VelMon codes.
		/// </summary>
		LA_PosMonD		= 109,
		VelMonN			= 110,
		VelMonE			= 111,
		VelMonD			= 112,
		VelMonF			= 113,
		VelMonS			= 114,
		VelMonD_2		= 115,
		VelMonR			= 116,
		VelMonP			= 117,
		VelMonY			= 118,
		LA_VelMonD		= 119,
		Heave_period	= 129,
		ExtSpeed		= 160,
		ExtHead			= 161,
		SampleTime_s	= 168,
		SampleTime_n	= 169,
		Time_ticks		= 176,
		Idle_index		= 177,
		Test_square		= 178,
		Date_time_s		= 188,
		Date_time_n		= 189
	}
}

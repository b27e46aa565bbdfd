/*
 * Defines the no-op shift and the pair of shifts between WGS84 and ED87. Each class passes its
 * DatumShiftType to the base class and accepts any point that Geog.IsValid accepts, with no limit
 * on the area.
 */
namespace Taltezo.Services.GeoLib
{
	#region class NoShift
	/// <summary>
	/// The base Transform returns the input before calling Validate when the type is NoShift, so
	/// this Validate runs only when called directly.
	/// </summary>
	public class NoShift : DatumShift
	{
		public NoShift() : base(DatumShiftType.NoShift)
		{
		}

		public override string Description
		{
			get
			{
				return "Class for no datum shift";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);			
		}

	} // class
	#endregion

	#region class Wgs84ToED87
	/// <summary>
	/// DatumShiftFactory creates this class for WGS84 or Default to ED87; ToString gives
	/// "WGS84-&gt;ED87".
	/// </summary>
	public class Wgs84ToED87 : DatumShift
	{
		public Wgs84ToED87() : base (DatumShiftType.WGS84_TO_ED87)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to ED87";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} //class
	#endregion

	#region class ED87ToWgs84
	public class ED87ToWgs84 : DatumShift
	{
		public ED87ToWgs84() : base (DatumShiftType.ED87_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from ED87 to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} //class
	#endregion
}

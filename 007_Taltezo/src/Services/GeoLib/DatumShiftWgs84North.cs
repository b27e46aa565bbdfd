/*
 * Shifts between NAD27 and WGS84 that accept any point Geog.IsValid accepts; they do not override
 * Description, so the base text reads, for example, "Perform a datum shift from NAD27 to WGS84".
 */
namespace Taltezo.Services.GeoLib
{
	public class Nad27ToWgs84 : DatumShift
	{
		public Nad27ToWgs84() : base (DatumShiftType.NAD27_TO_WGS84)
		{
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);		
		}
	}

	public class Wgs84ToNad27 : DatumShift
	{
		public Wgs84ToNad27() : base (DatumShiftType.WGS84_TO_NAD27)
		{
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	}
}

/*
 * Shifts between WGS84 and ED50 whose Validate limits points to latitudes 40 to 86 degrees and
 * longitudes -28 to 45 degrees, each bound passed through Units.DegToRad before it is compared
 * with the point's coordinates. A point outside that box, or one that Geog.IsValid rejects, makes
 * Validate return false, so the base Transform returns null.
 */
using Taltezo.Services.Conversion;

namespace Taltezo.Services.GeoLib
{
	#region class Wgs84ToED50
	public class Wgs84ToED50 : DatumShift
	{
		public Wgs84ToED50() : base (DatumShiftType.WGS84_TO_ED50)
		{
		}

		public override string Description
		{
			get
			{
				// Formats the DatumType enum values directly rather than going through
				// Datum.ToString, which gives "WGS84" and "ED50" here.
				return string.Format("Transform from {0} to {1} using the north sea formula", this.OriginDatum, this.TargetDatum);
			}
		}

		public override bool Validate(Geog g)
		{
			// The comparisons are strict, so points exactly on the bounds pass. For example,
			// latitude 60 and longitude 50 degrees fail on the longitude test, and latitude 40
			// exactly is accepted.
			if(  (!Geog.IsValid(g)) ||
				(g.Latitude < Units.DegToRad(40)) ||
				(g.Latitude > Units.DegToRad(86)) ||
				(g.Longitude < Units.DegToRad(-28)) ||
				(g.Longitude > Units.DegToRad(45)))
			{
				return false;
			}
			return true;
		}
	}
	#endregion

	#region class ED50ToWgs84
	public class ED50ToWgs84 : DatumShift
	{
		public ED50ToWgs84() : base(DatumShiftType.ED50_TO_WGS84)
		{
		}
		public override string Description
		{
			get
			{
				return string.Format("Transform from {0} to {1} using the north sea formula", this.OriginDatum, this.TargetDatum);
			}
		}

		/// <summary>
		/// Same bounds as Wgs84ToED50, so a round trip through both directions checks the same
		/// area.
		/// </summary>
		public override bool Validate(Geog g)
		{
			if(  (!Geog.IsValid(g)) ||
				(g.Latitude < Units.DegToRad(40)) ||
				(g.Latitude > Units.DegToRad(86)) ||
				(g.Longitude < Units.DegToRad(-28)) ||
				(g.Longitude > Units.DegToRad(45)))
			{
					return false;
			}
			return true;
		}
	}
	#endregion
}

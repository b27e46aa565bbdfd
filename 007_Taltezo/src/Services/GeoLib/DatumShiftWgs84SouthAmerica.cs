/*
 * Defines twelve shifts, in both directions between WGS84 and each of MINNA, the four Aratu datums
 * and SIRGAS2000. DatumShiftFactory creates them when WGS84 or Default is at one end of the pair.
 * Each one passes its DatumShiftType to the base class, returns a fixed Description, and validates
 * only through Geog.IsValid. Unlike the North Sea pair, they have no geographic bounds, so
 * Transform returns null only for a point that Geog.IsValid rejects.
 */
namespace Taltezo.Services.GeoLib
{
	#region class Wgs84ToMinna
	/// <summary>
	/// Its type makes OriginDatum WGS84 and TargetDatum MINNA, so ToString gives "WGS84-&gt;Minna"
	/// with the readable spelling from Datum.ToString.
	/// </summary>
	public class Wgs84ToMinna : DatumShift
	{
		public Wgs84ToMinna() : base(DatumShiftType.WGS84_TO_MINNA)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to MINNA";
			}
		}

		/// <summary>
		/// Accepts a valid point anywhere on the globe; the Minna area is not checked.
		/// </summary>
		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion

	#region class MinnaToWgs84
	/// <summary>
	/// Returned by the factory for MINNA to WGS84 or Default; ToString gives "Minna-&gt;WGS84".
	/// </summary>
	public class MinnaToWgs84 : DatumShift
	{
		public MinnaToWgs84() : base(DatumShiftType.MINNA_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from MINNA to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion

	#region class Wgs84ToAratuBahia
	/// <summary>
	/// The factory returns this for WGS84 to ARATU_BAHIA; ToString gives "WGS84-&gt;Aratu Bahia",
	/// while Description uses its own fixed wording.
	/// </summary>
	public class Wgs84ToAratuBahia : DatumShift
	{
		public Wgs84ToAratuBahia() : base(DatumShiftType.WGS84_TO_ARATU_BAHIA)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to Aratu Bahia Basin";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion

	#region class AratuBahiaToWgs84
	/// <summary>
	/// Reverse of Wgs84ToAratuBahia; OriginDatum is ARATU_BAHIA and TargetDatum is WGS84.
	/// </summary>
	public class AratuBahiaToWgs84 : DatumShift
	{
		public AratuBahiaToWgs84() : base(DatumShiftType.ARATU_BAHIA_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from Aratu Bahia Basin to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion

	#region class Wgs84ToAratuCampos
	/// <summary>
	/// ToString gives "WGS84-&gt;Aratu Campos"; the target ellipsoid comes from
	/// Geocalc.TargetEllipsoid for WGS84_TO_ARATU_CAMPOS.
	/// </summary>
	public class Wgs84ToAratuCampos : DatumShift
	{
		public Wgs84ToAratuCampos() : base(DatumShiftType.WGS84_TO_ARATU_CAMPOS)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to Aratu Campos Basin";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion

	#region class AratuCamposToWgs84
	/// <summary>
	/// Created by the factory for ARATU_CAMPOS to WGS84 or Default; ToString gives "Aratu
	/// Campos-&gt;WGS84".
	/// </summary>
	public class AratuCamposToWgs84 : DatumShift
	{
		public AratuCamposToWgs84() : base(DatumShiftType.ARATU_CAMPOS_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from Aratu Campos Basinm to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion

	#region class Wgs84ToAratuES
	/// <summary>
	/// ToString gives "WGS84-&gt;Aratu ES"; Validate has no bounds for the ES area.
	/// </summary>
	public class Wgs84ToAratuES : DatumShift
	{
		public Wgs84ToAratuES() : base(DatumShiftType.WGS84_TO_ARATU_ES)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to Aratu ES Basin";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion
	
	#region class AratuESToWgs84
	/// <summary>
	/// Reverse of Wgs84ToAratuES; ToString gives "Aratu ES-&gt;WGS84".
	/// </summary>
	public class AratuESToWgs84 : DatumShift
	{
		public AratuESToWgs84() : base(DatumShiftType.ARATU_ES_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from Aratu ES Basin to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion	
	
	#region class Wgs84ToAratuSantos
	/// <summary>
	/// ToString gives "WGS84-&gt;Aratu Santos", built from the readable names in Datum.ToString.
	/// </summary>
	public class Wgs84ToAratuSantos : DatumShift
	{
		public Wgs84ToAratuSantos() : base(DatumShiftType.WGS84_TO_ARATU_SANTOS)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to Aratu Santos Basin";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion
	
	#region class AratuSantosToWgs84
	/// <summary>
	/// Created by the factory for ARATU_SANTOS to WGS84 or Default; OriginDatum is ARATU_SANTOS.
	/// </summary>
	public class AratuSantosToWgs84 : DatumShift
	{
		public AratuSantosToWgs84() : base(DatumShiftType.ARATU_SANTOS_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from Aratu Santos Basin to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion	

	#region class Wgs84ToSirgas2000
	/// <summary>
	/// SIRGAS2000 has no separate readable name, so ToString gives "WGS84-&gt;SIRGAS2000".
	/// </summary>
	public class Wgs84ToSirgas2000 : DatumShift
	{
		public Wgs84ToSirgas2000() : base(DatumShiftType.WGS84_TO_SIRGAS2000)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from WGS84 to SIRGAS2000";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion
	
	#region class Sirgas2000ToWgs84
	/// <summary>
	/// Reverse of Wgs84ToSirgas2000; ToString gives "SIRGAS2000-&gt;WGS84".
	/// </summary>
	public class Sirgas2000ToWgs84 : DatumShift
	{
		public Sirgas2000ToWgs84() : base(DatumShiftType.SIRGAS2000_TO_WGS84)
		{
		}

		public override string Description
		{
			get
			{
				return "Datum shift from SIRGAS2000 to WGS84";
			}
		}

		public override bool Validate(Geog g)
		{
			return Geog.IsValid(g);
		}
	} // class
	#endregion	
}

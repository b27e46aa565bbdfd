/*
 * Represents a one-way datum shift, identified entirely by the DatumShiftType given to the
 * constructor. Transform returns the input unchanged for NoShift. For any other type it first asks
 * the subclass's Validate, then hands the point and the type to Geocalc.Transform, and returns
 * null if Validate rejects the point. The origin and target datums come from two switch tables
 * keyed on the type, where NoShift counts as WGS84 on both sides. The ellipsoids come from
 * Geocalc, except for NoShift. ToString and Description build their text from those datums through
 * Datum.ToString with readable names.
 */
using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.GeoLib
{
	/// <summary>
	/// Callback signature that receives the reason a shift failed, as one of the DatumFailureCause
	/// values.
	/// </summary>
	public delegate void DatumShiftFailureHandler( DatumShift.DatumFailureCause cause );
		
	public abstract class DatumShift
	{
		#region Fields

		/// <summary>
		/// The only state of a shift; it is fixed at construction, and every property and the
		/// transform result derive from it.
		/// </summary>
		protected readonly DatumShiftType _dst;

		#endregion

		/// <summary>
		/// Why a shift failed: the position lies outside the datum's valid area, or the calculation
		/// itself failed.
		/// </summary>
		public enum DatumFailureCause { OutsideValidArea, CalculationFailed }

		#region Public abstract methods
		/// <summary>
		/// Subclasses decide here whether a point may be shifted; returning false makes Transform
		/// return null instead of calling Geocalc.
		/// </summary>
		public abstract bool Validate(Geog g);
		#endregion

		#region Constructors
		protected DatumShift(DatumShiftType dst)
		{
			_dst = dst;
			
		}
		#endregion

		#region Properties
		public DatumShiftType ShiftType { get { return _dst; } }
		#endregion

		#region New Transform method
		/// <summary>
		/// NoShift returns the same object g without calling Validate, so even an invalid or null
		/// point passes through. For example, a Wgs84ToED50 given latitude 30 degrees fails
		/// Validate and yields null.
		/// </summary>
		public Geog Transform( Geog g )
		{
			if(_dst == DatumShiftType.NoShift)
				return g;
			else if(Validate(g))
			{
				Geog result = Geocalc.Transform(g,_dst);
				return result;
			}
			else
				return null;
		}
		#endregion

		#region To string
		/// <summary>
		/// Sealed, so every subclass prints the same form: "No shift", or for example
		/// "WGS84-&gt;Aratu Campos" using readable datum names.
		/// </summary>
		public sealed override string ToString()
		{
			if(_dst == DatumShiftType.NoShift)
				return "No shift";
			else				
				return string.Format("{0}->{1}", Datum.ToString(this.OriginDatum, true), Datum.ToString(this.TargetDatum, true));
		}

		/// <summary>
		/// Default text built from the readable datum names; most subclasses replace it with a
		/// fixed string.
		/// </summary>
		public virtual string Description
		{
			get
			{
				return string.Format("Perform a datum shift from {0} to {1}", Datum.ToString(this.OriginDatum, true), Datum.ToString(this.TargetDatum, true));
			}
		}
		#endregion

		#region utilities to find last/to datum
		/// <summary>
		/// Maps a shift type to its source datum, for example ED87_TO_ED50 gives ED87. Any type not
		/// listed here, including types that are added later, gives Unknown.
		/// </summary>
		public static DatumType GetOriginDatum(DatumShiftType dst)
		{
			switch(dst)	
			{
				case DatumShiftType.ED50_TO_ED87:
				case DatumShiftType.ED50_TO_WGS84:
					return DatumType.ED50;
				case DatumShiftType.ED87_TO_ED50:
				case DatumShiftType.ED87_TO_WGS84:
					return DatumType.ED87;
				case DatumShiftType.NAD27_TO_WGS84:
					return DatumType.NAD27;
				case DatumShiftType.WGS84_TO_NAD27:
				case DatumShiftType.WGS84_TO_ED50:
				case DatumShiftType.WGS84_TO_ED87:
				case DatumShiftType.WGS84_TO_MINNA:
				case DatumShiftType.WGS84_TO_ARATU_BAHIA:
				case DatumShiftType.WGS84_TO_ARATU_CAMPOS:
				case DatumShiftType.WGS84_TO_ARATU_ES:
				case DatumShiftType.WGS84_TO_ARATU_SANTOS:
				case DatumShiftType.NoShift:
				case DatumShiftType.WGS84_TO_SIRGAS2000:
					return DatumType.WGS84;
				case DatumShiftType.ARATU_BAHIA_TO_WGS84:
					return DatumType.ARATU_BAHIA;
				case DatumShiftType.ARATU_CAMPOS_TO_WGS84:
					return DatumType.ARATU_CAMPOS;
				case DatumShiftType.ARATU_ES_TO_WGS84:
					return DatumType.ARATU_ES;
				case DatumShiftType.ARATU_SANTOS_TO_WGS84:
					return DatumType.ARATU_SANTOS;
				case DatumShiftType.MINNA_TO_WGS84:
					return DatumType.MINNA;
				case DatumShiftType.SIRGAS2000_TO_WGS84:
					return DatumType.SIRGAS2000;
				default:
					return DatumType.Unknown;
			}
		}

		/// <summary>
		/// Mirror of GetOriginDatum for the destination, for example ED50_TO_ED87 gives ED87 and
		/// NoShift gives WGS84.
		/// </summary>
		public static DatumType GetTargetDatum(DatumShiftType dst)
		{
			switch(dst)	
			{
				case DatumShiftType.WGS84_TO_ED87:
				case DatumShiftType.ED50_TO_ED87:
					return DatumType.ED87;
				case DatumShiftType.WGS84_TO_ED50:
				case DatumShiftType.ED87_TO_ED50:
					return DatumType.ED50;
				case DatumShiftType.WGS84_TO_NAD27:
					return DatumType.NAD27;
				case DatumShiftType.NAD27_TO_WGS84:
				case DatumShiftType.ED50_TO_WGS84:
				case DatumShiftType.ED87_TO_WGS84:
				case DatumShiftType.MINNA_TO_WGS84:
				case DatumShiftType.ARATU_BAHIA_TO_WGS84:
				case DatumShiftType.ARATU_CAMPOS_TO_WGS84:
				case DatumShiftType.ARATU_ES_TO_WGS84:
				case DatumShiftType.ARATU_SANTOS_TO_WGS84:
				case DatumShiftType.SIRGAS2000_TO_WGS84:
				case DatumShiftType.NoShift:
					return DatumType.WGS84;
				case DatumShiftType.WGS84_TO_MINNA:
					return DatumType.MINNA;
				case DatumShiftType.WGS84_TO_ARATU_BAHIA:
					return DatumType.ARATU_BAHIA;
				case DatumShiftType.WGS84_TO_ARATU_CAMPOS:
					return DatumType.ARATU_CAMPOS;
				case DatumShiftType.WGS84_TO_ARATU_ES:
					return DatumType.ARATU_ES;
				case DatumShiftType.WGS84_TO_ARATU_SANTOS:
					return DatumType.ARATU_SANTOS;
				case DatumShiftType.WGS84_TO_SIRGAS2000:
					return DatumType.SIRGAS2000;
				default:
					return DatumType.Unknown;
			}
		}

		/// <summary>
		/// Recomputed from _dst on every read; nothing is cached.
		/// </summary>
		public DatumType OriginDatum
		{
			get
			{
				return GetOriginDatum(_dst);
			}
		}

		public DatumType TargetDatum
		{
			get
			{
				return GetTargetDatum(_dst);
			}
		}
		#endregion

		#region ellipsoids
		/// <summary>
		/// NoShift is answered here without consulting Geocalc; every other type defers to
		/// Geocalc.OriginEllipsoid.
		/// </summary>
		public static EllipsoidType GetOriginEllipsoid(DatumShiftType dst)
		{
			if(dst == DatumShiftType.NoShift)
				return EllipsoidType.WGS_1984;
			else
				return Geocalc.OriginEllipsoid(dst);
		}

		public static EllipsoidType GetTargetEllipsoid(DatumShiftType dst)
		{
			if(dst == DatumShiftType.NoShift)
				return EllipsoidType.WGS_1984;
			else
				return Geocalc.TargetEllipsoid(dst);
		}

		public EllipsoidType OriginEllipsoid
		{
			get
			{
				return GetOriginEllipsoid(_dst);
			}
		}

		public EllipsoidType TargetEllipsoid
		{
			get
			{
				return GetTargetEllipsoid(_dst);
			}
		}

		#endregion
	}
}

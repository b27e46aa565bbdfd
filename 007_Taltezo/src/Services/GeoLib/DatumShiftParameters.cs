/*
 * Holds a seven-parameter datum transformation: a translation (tx, ty, tz), a rotation (rx, ry,
 * rz) and a scale change. It also stores the two datums, the two ellipsoids and an inverse flag.
 * The fields always keep the order they were given in. The inverse flag only swaps which datum and
 * which ellipsoid the getters report as origin and target; the numeric parameters are returned as
 * stored.
 */
using System;

namespace Taltezo.Services.GeoLib
{
	public struct DatumShiftParameters
	{
		#region Fields
		/// <summary>
		/// Stored exactly as passed; any swapping for the inverse case happens in the getters.
		/// </summary>
		DatumType	from, to;
		Cart		shift, rotation;
		double		scale_change;
		Ellipsoid	ell_from, ell_to;
		bool		inverse;
		#endregion
		#region Constructor
		/// <summary>
		/// The three translations and the three rotations are each packed into a Cart; sc is stored
		/// as given.
		/// </summary>
		public DatumShiftParameters(DatumType from, DatumType to, Ellipsoid ell_from, Ellipsoid ell_to, bool inverse, double tx, double ty, double tz, double rx, double ry, double rz, double sc)
		{
			this.from = from;
			this.to = to;
			shift = new Cart(tx, ty, tz);
			rotation = new Cart(rx, ry, rz);
			scale_change = sc;
			this.inverse = inverse;
			this.ell_from = ell_from;
			this.ell_to = ell_to;
		}
		#endregion

		#region Properties
		/// <summary>
		/// With inverse set, the origin is the ellipsoid passed as ell_to and the target is
		/// ell_from.
		/// </summary>
		public Ellipsoid OriginEllipsoid {get { return inverse ? ell_to : ell_from;}}
		public Ellipsoid TargetEllipsoid {get { return inverse ? ell_from : ell_to;}}
		public bool Inverse {get { return inverse;}}
		#endregion

		#region Access to fields
		public double TX { get {return shift.X;}}
		public double TY { get {return shift.Y;}}
		public double TZ { get {return shift.Z;}}
		public double RX { get {return rotation.X;}}
		public double RY { get {return rotation.Y;}}
		public double RZ { get {return rotation.Z;}}
		public double SC { get {return scale_change;}}
		#endregion

		#region Indexer
		/// <summary>
		/// Index order: 0 to 2 are the translation X, Y and Z, 3 to 5 are the rotation X, Y and Z,
		/// and 6 is the scale change; any other index throws. Because this is a struct, setting
		/// through a copy, such as one returned by a property, changes only that copy.
		/// </summary>
		public double this[int i]
		{
			get
			{
				switch(i)
				{
					case 0:
						return shift.X;
					case 1:
						return shift.Y;
					case 2:
						return shift.Z;
					case 3:
						return rotation.X;
					case 4:
						return rotation.Y;
					case 5:
						return rotation.Z;
					case 6:
						return scale_change;
					default:
						throw new IndexOutOfRangeException("DatumShiftParameters indexer has a valid range of 0 to 6!");
				}
			}
			set
			{
				switch(i)
				{
					case 0:
						this.shift.X = value;
						break;
					case 1:
						this.shift.Y = value;
						break;
					case 2:
						this.shift.Z = value;
						break;
					case 3:
						this.rotation.X = value;
						break;
					case 4:
						this.rotation.Y = value;
						break;
					case 5:
						this.rotation.Z = value;
						break;
					case 6:
						this.scale_change = value;
						break;
					default:
						throw new IndexOutOfRangeException("DatumShiftParameters indexer has a valid range of 0 to 6!");
				}
			}
		}
		#endregion

		#region types
		/// <summary>
		/// Example: constructed with (ED50, WGS84, inverse true), From reports WGS84 and To reports
		/// ED50.
		/// </summary>
		public DatumType From
		{
			get
			{
				if(Inverse) return to;
				else return from;
			}
		}
		public DatumType To
		{
			get
			{
				if(Inverse) return from;
				else return to;
			}
		}
		#endregion
	}
}

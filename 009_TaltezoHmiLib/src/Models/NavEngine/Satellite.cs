/*
 * Keeps the latest known state of one satellite (sky position, per-receiver signal-to-noise
 * values, tracked bands, fix and reject flags) and turns it into display text and a coarse status.
 * Raw receiver records come in through Update(SxSystemSatInfo, int), which converts the device bit
 * fields into the CommonDefinitions flag enums and passes them to the main Update overload. That
 * overload compares each value with the stored one, records what moved, rebuilds the Info text
 * when anything changed and then recomputes Status. The static string helpers and flag converters
 * work on their arguments alone and can be used without an instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Taltezo.Services.Conversion;
using Taltezo.Services.DataStructures.DapNavEngine;
using Taltezo.Services.GeoLib;
using Taltezo.Services.SatLib;

using CommonDefinitions = Taltezo.Services.DataStructures.DapNavEngine.CommonDefinitions;

namespace Taltezo.HmiLib.Models.NavEngine
{
	public class Satellite
	{
		/// <summary>
		/// Upper bounds for the Visible check, so azimuth and elevation are held in radians.
		/// </summary>
		private static readonly double RAD_90 = Units.DegToRad(90);
		private static readonly double RAD_360 = Units.DegToRad(360);

		private SatelliteKey key;
		/// <summary>
		/// NaN means no position is known yet; Valid and Visible both return false until Update
		/// stores real numbers.
		/// </summary>
		private double azimuth = double.NaN;
		private double elevation = double.NaN;

		/// <summary>
		/// Only the sign is used, to choose the Up or Down marker in the Info text.
		/// </summary>
		private double delta_elevation;
		/// <summary>
		/// Exposed as MovementAngle; NaN whenever the old or the new position was missing during
		/// the last position change.
		/// </summary>
		private double direction;

		/// <summary>
		/// Receiver 1 values keyed by band; the constructor fills both keys so the property getters
		/// and UpdateInfo can index without a missing-key exception.
		/// </summary>
		private Dictionary<SatelliteFrequency, byte> snRx1 = new Dictionary<SatelliteFrequency, byte>( 2 );
		private Dictionary<SatelliteFrequency, byte> snRx2 = new Dictionary<SatelliteFrequency, byte>( 2 );
		private CommonDefinitions.RejectFlags reject_flags;
		private CommonDefinitions.FixStatus fix_status;
		private CommonDefinitions.SatelliteSignal signal;
		private SatelliteStatus status;

		/// <summary>
		/// Multi-line text rebuilt by UpdateInfo; stays empty until the first Update that changes
		/// something.
		/// </summary>
		private string info = "";

		/// <summary>
		/// Separator used when this instance builds its own text (signal list and Info lines).
		/// </summary>
		private string delim = ", ";

		/// <summary>
		/// Creates a new GPS satellite instance with PRN = -1
		/// </summary>
		public Satellite() : this( SatelliteSystem.GPS, -1 )
		{
		}

		/// <summary>
		/// Initializes a new instance of the Sattelite class.
		/// </summary>
		/// <param name="type">Constellation type GPS/GLONAS.</param>
		/// <param name="prn">PRN number.</param>
		public Satellite( SatelliteSystem type, int prn )
		{
			// Both receivers start at zero on L1 and L2, and zero on Rx2 also keeps UpdateInfo on
			// its single-receiver S/N line.
			key = new SatelliteKey( type, prn );
			snRx1[ SatelliteFrequency.L1 ] = 0;
			snRx1[ SatelliteFrequency.L2 ] = 0;
			snRx2[ SatelliteFrequency.L1 ] = 0;
			snRx2[ SatelliteFrequency.L2 ] = 0;
		}

		/// <summary>
		/// Lists the tracked bands in the fixed order L1, L2, L3, for example "L1, L2" when both of
		/// those bits are set, or "Not tracked" when none is.
		/// </summary>
		public string SignalToString()
		{
			string val = "";

			if( ( signal & CommonDefinitions.SatelliteSignal.SIGNAL_L1 ) != 0 )
			{
				val = "L1";
			}

			if( ( signal & CommonDefinitions.SatelliteSignal.SIGNAL_L2 ) != 0 )
			{
				if( val.Length > 0 )
					val += delim;
				val += "L2";
			}

			if( ( signal & CommonDefinitions.SatelliteSignal.SIGNAL_L3 ) != 0 )
			{
				if( val.Length > 0 )
					val += delim;
				val += "L3";
			}

			if( val.Length == 0 )
				val = "Not tracked";

			return val;
		}

		public static string FixStatusToString( CommonDefinitions.FixStatus fix_status )
		{
			return FixStatusToString( fix_status, ", " );
		}

		/// <summary>
		/// FIX_NOTOK is matched by equality, so it only gives "Non-diff" when no other bit is set;
		/// otherwise each set flag adds its name in fixed order, for example FIX_WL1 with FIX_WL_HP
		/// gives "Diff.Corr.: L1, HP". The result always starts with "Diff.Corr.: ".
		/// </summary>
		public static string FixStatusToString( CommonDefinitions.FixStatus fix_status, string delim )
		{
			string val = "";

			if( fix_status == CommonDefinitions.FixStatus.FIX_NOTOK )
			{
				val += "Non-diff";
			}
			else
			{
				if( ( fix_status & CommonDefinitions.FixStatus.FIX_WL1 ) == CommonDefinitions.FixStatus.FIX_WL1 )
				{
					if( val.Length > 0 )
						val += delim;

					val += "L1";
				}

				if( ( fix_status & CommonDefinitions.FixStatus.FIX_WL2 ) == CommonDefinitions.FixStatus.FIX_WL2 )
				{
					if( val.Length > 0 )
						val += delim;

					val += "L2";
				}

				if( ( fix_status & CommonDefinitions.FixStatus.FIX_WL1_PHASE ) == CommonDefinitions.FixStatus.FIX_WL1_PHASE )
				{
					if( val.Length > 0 )
						val += delim;

					val += "L1 Phase";
				}

				if( ( fix_status & CommonDefinitions.FixStatus.FIX_WL2_PHASE ) == CommonDefinitions.FixStatus.FIX_WL2_PHASE )
				{
					if( val.Length > 0 )
						val += delim;

					val += "L2 Phase";
				}

				if( ( fix_status & CommonDefinitions.FixStatus.FIX_WL_HP ) == CommonDefinitions.FixStatus.FIX_WL_HP )
				{
					if( val.Length > 0 )
						val += delim;

					val += "HP";
				}

				// XP and QUAT share one label, so a value with both bits set still shows "XP/G2"
				// just once.
				if( ( fix_status & CommonDefinitions.FixStatus.FIX_WL_XP ) == CommonDefinitions.FixStatus.FIX_WL_XP
					|| ( fix_status & CommonDefinitions.FixStatus.FIX_WL_QUAT ) == CommonDefinitions.FixStatus.FIX_WL_QUAT )
				{
					if( val.Length > 0 )
						val += delim;

					val += "XP/G2";
				}

				if( ( fix_status & CommonDefinitions.FixStatus.FIX_IONO ) == CommonDefinitions.FixStatus.FIX_IONO )
				{
					if( val.Length > 0 )
						val += delim;

					val += "Iono";
				}
			}

			return "Diff.Corr.: " + val;
		}

		public static string RejectFlagsToString( CommonDefinitions.RejectFlags reject_flags )
		{
			return RejectFlagsToString( reject_flags, ", " );
		}

		/// <summary>
		/// Returns an empty string for REJECT_NONE; any other value gets the "Rejected: " prefix.
		/// </summary>
		public static string RejectFlagsToString( CommonDefinitions.RejectFlags reject_flags, string delim )
		{
			string val = "";

			if( reject_flags != CommonDefinitions.RejectFlags.REJECT_NONE )
			{
				bool print_delim = false;

				// This else-if chain names at most one reason, the first match in this order, so
				// USER_DISABLE combined with SAT_HEALTH reads "Rejected: User disabled".
				if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_USER_DISABLE ) == CommonDefinitions.RejectFlags.REJECT_USER_DISABLE )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "User disabled";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_CALCTYPES ) == CommonDefinitions.RejectFlags.REJECT_CALCTYPES )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "No ephemerides";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_SAT_HEALTH ) == CommonDefinitions.RejectFlags.REJECT_SAT_HEALTH )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "Unhealthy";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_ELEV_MASK ) == CommonDefinitions.RejectFlags.REJECT_ELEV_MASK )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "Elevation mask";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_CALC_FAILED ) == CommonDefinitions.RejectFlags.REJECT_CALC_FAILED )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "Calculation failed";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_EPH_AGE ) == CommonDefinitions.RejectFlags.REJECT_EPH_AGE )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "Old ephemerides";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_NO_CORRECTIONS ) == CommonDefinitions.RejectFlags.REJECT_NO_CORRECTIONS )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "No corrections";
				}
				else if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_MISSING_L2 ) == CommonDefinitions.RejectFlags.REJECT_MISSING_L2 )
				{
					if( print_delim )
						val += delim;
					else
						print_delim = false;

					val += "Missing L2 raw data";
				}

				// The second group is examined only when none of the eight reasons above matched,
				// so a flag such as REJECT_SN is named only when it appears without one of them,
				// for example "Rejected: Low signal/noise ratio".
				if( val.Length == 0 )
				{
					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_PHASE ) == CommonDefinitions.RejectFlags.REJECT_PHASE )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Bad phase";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_BAARDA_TEST ) == CommonDefinitions.RejectFlags.REJECT_BAARDA_TEST )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Baarda test failed";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_VELOCITY_BAARDA ) == CommonDefinitions.RejectFlags.REJECT_VELOCITY_BAARDA )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Vel. Baarda test failed";

					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_FRESH_TRACKING ) == CommonDefinitions.RejectFlags.REJECT_FRESH_TRACKING )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Fresh tracking";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_LOCAL_ZONE ) == CommonDefinitions.RejectFlags.REJECT_LOCAL_ZONE )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Inside zone";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_INV_DOPP ) == CommonDefinitions.RejectFlags.REJECT_INV_DOPP )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Invalid doppler";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_INV_PSR ) == CommonDefinitions.RejectFlags.REJECT_INV_PSR )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Invalid PSR";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_NEW_PHASE ) == CommonDefinitions.RejectFlags.REJECT_NEW_PHASE )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "NewPhase";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_RANGE_ACCURACY ) == CommonDefinitions.RejectFlags.REJECT_RANGE_ACCURACY )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Low range accuracy";
					}

					if( ( reject_flags & CommonDefinitions.RejectFlags.REJECT_SN ) == CommonDefinitions.RejectFlags.REJECT_SN )
					{
						if( print_delim )
							val += delim;
						else
							print_delim = false;

						val += "Low signal/noise ratio";
					}
				}

				return "Rejected: " + val;
			}

			return "";
		}

		public SatelliteKey Key => key;
		public CommonDefinitions.FixStatus FixStatus
		{
			get { return fix_status; }
			set { fix_status = value; }
		}
		public int PRN => key.PRN;
		public SatelliteSystem System => key.System;

		/// <summary>
		/// Does the sattelite have a defined azimuth and a defined elevation
		/// </summary>
		public bool Valid
		{
			get
			{
				if( double.IsNaN( azimuth ) || double.IsNaN( elevation ) || ( azimuth == 0 && elevation == 0 ) )
					return false;
				return true;
			}
		}

		/// <summary>
		/// Is the sattelite visible from the surface of the earth
		/// </summary>
		public bool Visible
		{
			get
			{
				// Visible needs elevation in [0, π/2] and azimuth in [0, 2π] radians, which
				// excludes satellites below the horizon; the (0, 0) position is rejected as in
				// Valid.
				if( double.IsNaN( elevation ) || double.IsNaN( azimuth ) || elevation < 0 || elevation > RAD_90 || azimuth < 0 || azimuth > RAD_360 || ( azimuth == 0 && elevation == 0 ) )
					return false;
				return true;
			}
		}

		/// <summary>
		/// Is the sattelite tracked and is it used for z97 calculation
		/// </summary>
		public bool Used
		{
			get
			{
				// True only when at least one band is tracked and no reject flag of any kind is
				// set.
				if( signal != 0 && reject_flags == 0 )
					return true;
				return false;
			}
		}

		/// <summary>
		/// Is the sattelite tracked
		/// </summary>
		public bool Tracked => signal != 0;
		public double Azimuth => azimuth;
		public double Elevation => elevation;
		public double MovementAngle => direction;

		public CommonDefinitions.RejectFlags RejectFlags => reject_flags;

		public byte Rx1L1SignalNoiseRatio => snRx1[ SatelliteFrequency.L1 ];
		public byte Rx1L2SignalNoiseRatio => snRx1[ SatelliteFrequency.L2 ];

		public byte Rx2L1SignalNoiseRatio => snRx2[ SatelliteFrequency.L1 ];
		public byte Rx2L2SignalNoiseRatio => snRx2[ SatelliteFrequency.L2 ];

		public string Info => info;
		public SatelliteStatus Status => status;

		/// <summary>
		/// Clears position, tracked bands and fix flags; reject flags, S/N values, Info and Status
		/// keep their last values until the next Update.
		/// </summary>
		public void Reset()
		{
			azimuth = double.NaN;
			elevation = double.NaN;
			signal = 0;
			fix_status = 0;
		}

		/// <summary>
		/// The first test is needed because a comparison with NaN is always false, so the tolerance
		/// check alone would miss a value turning into NaN. A stored NaN always counts as a change;
		/// otherwise differences up to 1e-6 are ignored, so 0.5 followed by 0.5000005 is treated as
		/// unchanged.
		/// </summary>
		private bool HasChanged( double val, double new_val )
		{
			if( double.IsNaN( new_val ) && !double.IsNaN( val ) )
				return true;

			if( double.IsNaN( val ) || Math.Abs( val - new_val ) > 1e-6 )
				return true;
			return false;
		}



		/// <summary>
		/// Only NaN makes a location invalid here; the (0, 0) rule of Valid is not applied.
		/// </summary>
		private bool ValidSatelliteLocation( double az, double el )
		{
			return !double.IsNaN( az ) && !double.IsNaN( el );
		}

		/// <summary>
		/// Calculates the cartesian coordinates of a satellite given its azimuth and elevation while letting the z = 0.
		/// </summary>
		/// <param name="az">Satellite azimuth.</param>
		/// <param name="el">Satellite elevation.</param>
		/// <returns>The cartesian coordinates of the satellite.</returns>
		private Cart CartesianLocation( double az, double el )
		{
			// Maps the sky onto a flat polar plot with the zenith at the origin. For az = 0 and el
			// = 0 the radius is π/2 and the angle is −π/2, giving about (0, −1.5708); az = π/2
			// gives (r, 0).
			if( ValidSatelliteLocation( az, el ) )
			{
				// We calculate x = r*cos(extrinsic theta)
				//              y = r*sin(extrinsic theta)
				//              z = r*sin(extrinsic phi) = 0
				// where extrinsic theta = intrinsic theta - PI2
				// r = PI2-elevation
				// intrinsic theta = azimuth
				// extrinsic phi = elevation
				// And we get that            
				Cart c = new Cart( Math.Cos( az - ( Math.PI / 2 ) ) * ( ( Math.PI / 2 ) - el ), 
					Math.Sin( az - ( Math.PI / 2 ) ) * ( ( Math.PI / 2 ) - el ), 
					0 );
				return c;
			}
			else
				return null;
		}

		/// <summary>
		/// Evaluation order: untracked wins first, then any reject flag gives NotUsed, and every
		/// other case is OK. For example, a tracked satellite with REJECT_SN set is NotUsed, while
		/// one with fix flags and no reject flags is OK.
		/// </summary>
		public static SatelliteStatus UpdateStatus( CommonDefinitions.SatelliteSignal signal, CommonDefinitions.FixStatus fix, CommonDefinitions.RejectFlags reject )
		{
			if( signal == CommonDefinitions.SatelliteSignal.NOT_TRACKED )
				return SatelliteStatus.NotTracked;
			if( fix == CommonDefinitions.FixStatus.FIX_NOTOK && reject == CommonDefinitions.RejectFlags.REJECT_NONE )
			{
				return SatelliteStatus.OK;
			}
			if( ( reject & CommonDefinitions.RejectFlags.REJECT_ELEV_MASK ) != 0 )
			{
				return SatelliteStatus.NotUsed;
			}
			if( ( reject & CommonDefinitions.RejectFlags.REJECT_USER_DISABLE ) != 0 )
			{
				return SatelliteStatus.NotUsed;
			}
			if( reject != CommonDefinitions.RejectFlags.REJECT_NONE )
			{
				return SatelliteStatus.NotUsed;
			}
			return SatelliteStatus.OK;
		}

		public bool Update(
			double az,
			double el,
			byte[] sn,
			CommonDefinitions.SatelliteSignal signal,
			CommonDefinitions.FixStatus fix_status,
			CommonDefinitions.RejectFlags reject )
		{
			bool changed = false;

			// Both positions are taken before the stored values are overwritten, because the
			// movement angle needs the old point.
			if( HasChanged( azimuth, az ) || HasChanged( elevation, el ) )
			{
				Cart cart_old = CartesianLocation( azimuth, elevation );
				Cart cart_new = CartesianLocation( az, el );

				if( cart_old != null && cart_new != null )
				{
					// Atan2 receives the x difference first, so the angle is measured from the y
					// axis of the plot rather than the x axis, and the difference runs from the
					// new point to the old one.
					double xdiff = cart_old.X-cart_new.X;
					double ydiff = cart_old.Y-cart_new.Y;
					direction = Math.Atan2( xdiff, ydiff );
					delta_elevation = el - elevation;
				}
				else
				{
					// A missing old or new point gives no direction and a zero elevation delta,
					// which removes the Up/Down marker from Info.
					direction = double.NaN;
					delta_elevation = 0;
				}

				azimuth = az;
				elevation = el;
				changed = true;
			}

			// The sn layout is [Rx1 L1, Rx1 L2, Rx2 L1, Rx2 L2]; a shorter array leaves the
			// receivers it does not cover untouched. The byte subtraction is done in int, so the
			// test is plain inequality.
			if( sn.Length >= 2 )
			{
				if( ( snRx1[ SatelliteFrequency.L1 ] - sn[ 0 ] ) != 0 ||
					( snRx1[ SatelliteFrequency.L2 ] - sn[ 1 ] ) != 0 )
				{
					snRx1[ SatelliteFrequency.L1 ] = sn[0];
					snRx1[ SatelliteFrequency.L2 ] = sn[1];
					changed = true;
				}
			}

			if( sn.Length >= 4 )
			{
				if( ( snRx2[ SatelliteFrequency.L1 ] - sn[ 2 ] ) != 0 ||
					( snRx2[ SatelliteFrequency.L2 ] - sn[ 3 ] ) != 0 )
				{
					snRx2[ SatelliteFrequency.L1 ] = sn[ 2 ];
					snRx2[ SatelliteFrequency.L2 ] = sn[ 3 ];
					changed = true;
				}
			}

			if( signal != this.signal )
			{
				this.signal = signal;
				changed = true;
			}
			if( fix_status != this.fix_status )
			{
				this.fix_status = fix_status;
				changed = true;
			}
			if( reject != reject_flags )
			{
				reject_flags = reject;
				changed = true;
			}			
			// Info is rebuilt here, after all fields are stored, so the text reflects the new
			// signal, fix and reject values together.
			if( changed )
				UpdateInfo();

			// Status is computed from the stored values, and a status change alone also makes the
			// call return true.
			SatelliteStatus s = UpdateStatus( this.signal, this.fix_status, reject_flags );
			if( s != status )
			{
				status = s;
				changed = true;
			}

			return changed;
		}

		private void UpdateInfo()
		{
			var sb = new StringBuilder();
         // Lines are separated by carriage returns only; angles are converted from radians and
         // rounded to whole degrees.
         sb.AppendFormat( "{0} PRN {1}\r", key.System, key.PRN );
			sb.AppendFormat( "Azimuth: {0:0}°\r", Units.RadToDeg( azimuth ) );
			sb.AppendFormat( "Elevation: {0:0}° {1}\r", Units.RadToDeg( elevation ), ( ( delta_elevation > 0 ) ? " (Up)" : ( ( delta_elevation < 0 )
				? " (Down)" : "" ) ) );
			if( Tracked )
			{
				// The second receiver line appears only when either Rx2 value is nonzero;
				// otherwise a single S/N line for receiver 1 is written.
				if( ( snRx2[ SatelliteFrequency.L1 ] != 0 ) || ( snRx2[ SatelliteFrequency.L2 ] != 0 ) )
				{
					sb.AppendFormat( "S/N ratio 1: L1:{0} L2:{1}\r", snRx1[ SatelliteFrequency.L1 ], snRx1[ SatelliteFrequency.L2 ] );
					sb.AppendFormat( "S/N ratio 2: L1:{0} L2:{1}\r", snRx2[ SatelliteFrequency.L1 ], snRx2[ SatelliteFrequency.L2 ] );
				}
				else
				{
					sb.AppendFormat( "S/N ratio: L1:{0} L2:{1}\r", snRx1[ SatelliteFrequency.L1 ], snRx1[ SatelliteFrequency.L2 ] );
				}
				// With no rejection the fix description is shown; any reject flag replaces it with
				// the rejection text.
				if( reject_flags == CommonDefinitions.RejectFlags.REJECT_NONE )
				{
					sb.AppendFormat( "{0}\r", FixStatusToString( fix_status, delim ) );
				}
				else
				{
					sb.AppendFormat( "{0}\r", RejectFlagsToString( reject_flags, delim ) );
				}
			}
			else
			{
				sb.Append( "Not tracked\r" );
			}
			info = sb.ToString();
		}

		public bool Update( SxSystemSatInfo satinfo, int expectedGnssReceivers )
		{
			// abtSn is read as [receiver, band], flattened into the four-slot order the main
			// Update overload expects.
			byte[] sn =
			{
				satinfo.abtSn[ 0, 0 ], satinfo.abtSn[ 0, 1 ],
				satinfo.abtSn[ 1, 0 ], satinfo.abtSn[ 1, 1 ]
			};
			CommonDefinitions.SatelliteSignal signal = SignalTypeToSatelliteSignal(
				satinfo.ahSignalType[ 0 ] );
			// The second receiver's signal type is consulted only when the first reports nothing
			// tracked and more than one receiver is expected.
			if( signal == CommonDefinitions.SatelliteSignal.NOT_TRACKED && expectedGnssReceivers > 1 )
				signal = SignalTypeToSatelliteSignal( satinfo.ahSignalType[ 1 ] );
			// The position values go in unchanged, so the source record must already be in radians
			// for the Visible range check to hold.
			return Update( satinfo.fAzimuth, satinfo.fElevation, sn, signal, ConvertFixStatus(
				satinfo.uiFixStatus ), ConvertRejectFlags( satinfo.uiRejectFlags ) );
		}

		/// <summary>
		/// The bits are tested in order 0x10, 0x20, 0x40, so a value with both 0x10 and 0x20 set
		/// yields Galileo; no system bit yields GPS.
		/// </summary>
		public static SatelliteSystem SignalTypeToSatelliteSystem( ushort hSignalType )
		{
			if( ( hSignalType & 0x10 ) != 0 )
				return SatelliteSystem.Galileo;
			if( ( hSignalType & 0x20 ) != 0 )
				return SatelliteSystem.Glonass;
			if( ( hSignalType & 0x40 ) != 0 )
				return SatelliteSystem.Beidou;
			return SatelliteSystem.GPS;
		}

		/// <summary>
		/// Only the three lowest bits are read; for example 0x0003 gives SIGNAL_L1 with SIGNAL_L2,
		/// and a value with none of them stays NOT_TRACKED.
		/// </summary>
		public static CommonDefinitions.SatelliteSignal SignalTypeToSatelliteSignal( ushort hSignalType )
		{
			CommonDefinitions.SatelliteSignal signal = CommonDefinitions.SatelliteSignal.NOT_TRACKED;

			if( ( hSignalType & 0x0001 ) != 0 )
				signal |= CommonDefinitions.SatelliteSignal.SIGNAL_L1;
			if( ( hSignalType & 0x0002 ) != 0 )
				signal |= CommonDefinitions.SatelliteSignal.SIGNAL_L2;
			if( ( hSignalType & 0x0004 ) != 0 )
				signal |= CommonDefinitions.SatelliteSignal.SIGNAL_L3;

			return signal;
		}

		/// <summary>
		/// Starts from FIX_NOTOK and ORs in one enum flag for each recognised device bit; device
		/// bits without a mapping are dropped, so an input of zero returns FIX_NOTOK unchanged.
		/// </summary>
		private CommonDefinitions.FixStatus ConvertFixStatus( uint uiFixStatus )
		{
			CommonDefinitions.FixStatus val = CommonDefinitions.FixStatus.FIX_NOTOK;
			if( ( uiFixStatus & 0x00000001u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL1;
			if( ( uiFixStatus & 0x00000002u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL2;
			if( ( uiFixStatus & 0x00008000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL1_PHASE;
			if( ( uiFixStatus & 0x00010000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL2_PHASE;
			if( ( uiFixStatus & 0x00400000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL_HP;
			if( ( uiFixStatus & 0x04000000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL_XP;
			if( ( uiFixStatus & 0x10000000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL_QUAT;
			if( ( uiFixStatus & 0x00200000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_WL_IONOFREE;
			if( ( uiFixStatus & 0x01000000u ) != 0 )
				val |= CommonDefinitions.FixStatus.FIX_IONO;
			return val;
		}

		/// <summary>
		/// Translates the device reject bit mask flag by flag into the enum, starting from
		/// REJECT_NONE; bits not listed are ignored, so a mask with only unknown bits converts to
		/// REJECT_NONE and the satellite then counts as Used once tracked.
		/// </summary>
		private CommonDefinitions.RejectFlags ConvertRejectFlags( uint uiRejectFlags )
		{
			CommonDefinitions.RejectFlags val = CommonDefinitions.RejectFlags.REJECT_NONE;
			if( ( uiRejectFlags & 0x00000100u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_SYSTEM_DISABLE;
			if( ( uiRejectFlags & 0x08000000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_VELOCITY_BAARDA;
			if( ( uiRejectFlags & 0x00000004u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_RANGE_ACCURACY;
			if( ( uiRejectFlags & 0x00000008u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_BAARDA_TEST;
			if( ( uiRejectFlags & 0x00000010u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_EPH_AGE;
			if( ( uiRejectFlags & 0x00000020u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_INVALID_TRACKING;
			if( ( uiRejectFlags & 0x00000040u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_FRESH_TRACKING;
			if( ( uiRejectFlags & 0x00000200u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_LOCAL_ZONE;
			if( ( uiRejectFlags & 0x00000400u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_CALC_FAILED;
			if( ( uiRejectFlags & 0x00000800u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_ELEV_MASK;
			if( ( uiRejectFlags & 0x00001000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_SN;
			if( ( uiRejectFlags & 0x00002000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_INV_PSR;
			if( ( uiRejectFlags & 0x00004000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_INV_DOPP;
			if( ( uiRejectFlags & 0x00020000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_USER_DISABLE;
			if( ( uiRejectFlags & 0x00040000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_PHASE;
			if( ( uiRejectFlags & 0x00080000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_NEW_PHASE;
			if( ( uiRejectFlags & 0x00100000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_MISSING_L2;
			if( ( uiRejectFlags & 0x02000000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_NO_CORRECTIONS;
			if( ( uiRejectFlags & 0x00000080u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_SAT_HEALTH;
			if( ( uiRejectFlags & 0x00800000u ) != 0 )
				val |= CommonDefinitions.RejectFlags.REJECT_CALCTYPES;
			return val;
		}
	}
}

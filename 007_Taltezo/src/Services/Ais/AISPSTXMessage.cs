using System;

using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// Summary description for AISPSTX.
	/// </summary>
	public class AISPSTXMessage
	{
		/// <summary>
		/// Each member is one bit of the decimal alarm field in INFO, so a field value of 5 means
		/// TX Malfunction plus RX1 Malfunction.
		/// </summary>
		[Flags]
		public enum ALARM_MASK : ulong
		{
			ALR_BITMASK_TX_MALFUNC = 1,
			ALR_BITMASK_VSWR_EXCEED = 2,
			ALR_BITMASK_RX1_MALFUNC = 4,
			ALR_BITMASK_RX2_MALFUNC = 8,
			ALR_BITMASK_RX70_MALFUNC = 16,
			ALR_BITMASK_GS = 32,
			ALR_BITMASK_MKD_CON_LOST = 64,
			ALR_BITMASK_EXT_EPFS_LOST = 128,
			ALR_BITMASK_NO_VALID_SENSOR_DAT = 256,
			ALR_BITMASK_NO_VALID_SOG = 512,
			ALR_BITMASK_NO_VALID_COG = 1024,
			ALR_BITMASK_INVALID_HEADING = 2048,
			ALR_BITMASK_INVALID_ROT = 4096,
			ALR_BITMASK_FRAME_SYNC_FAIL = 8192,
			ALR_BITMASK_DGNSS_FAIL = 16384,
			ALR_BITMASK_DSC_TX_MALFUNCTION = 32768,
			ALR_BITMASK_DSC_ANTENNA_VSWR = 65536
		};

		/// <summary>
		/// The numbers 0 to 3 are read straight from INFO field 2, so the member order must not
		/// change.
		/// </summary>
		public enum OPER_MODE
		{
			AIS_OM_HOTSTBY,	// Hot Standby
			AIS_OM_ACTIVE,	// Active
			AIS_OM_STANDALONE,	// Standalone
			AIS_OM_INVALID	// Non valid configuration
		}

		/// <summary>
		/// The numbers 0 to 3 are read straight from INFO field 4, so the member order must not
		/// change.
		/// </summary>
		public enum VDL_STATE
		{
			VDL_ON = 0,
			VDL_A_ON,
			VDL_B_ON,
			VDL_OFF
		}

		/// <summary>
		/// The numbers 0 to 4 are read straight from INFO field 5, so the member order must not
		/// change.
		/// </summary>
		public enum VHF_ACTIVE
		{
			VHF_NOT_VALID,
			VHF_NOT_ACTIVE,
			VHF_A_ACTIVE,
			VHF_B_ACTIVE,
			VHF_AB_ACTIVE
		}

		private NmeaSentence info			= null;
		private NmeaSentence stxais			= null;

		/// <summary>
		/// MinValue means no sentence of that kind has come in through the Sentence setter yet.
		/// </summary>
		private DateTime ttInfo				= DateTime.MinValue;
		private DateTime ttStxais			= DateTime.MinValue;

		public AISPSTXMessage (NmeaSentence s)
		{
			// A sentence given here gets no time tag, so its time tag stays MinValue until the
			// Sentence setter stores a newer one.
			if (s [1].Equals ("INFO"))
				info = s;
			if (s [1].Equals ("STXAIS"))
				stxais = s;
			
		}

		/// <summary>
		/// Public static method for recognizing INFO or STXAIS messages from the AIS Transponder by looking
		/// at their Nmea Talker parameter. 
		/// </summary>
		public static bool IsInfoMessage (NmeaSentence s)
		{
			// A null sentence is not recognized and gives false.
			if (s != null) {
				if (s [1].Equals ("INFO") || s [1].Equals ("STXAIS"))
					return true;
			}
			return false;
		}


		/// <summary>
		/// Handling received INFO or STXAIS messages.
		/// </summary>
		public NmeaSentence Sentence {
			set {
				
				// The time tag and the sentence change under the same lock, so a reader holding
				// that lock never sees a new sentence with an old time.
				if (value [1].Equals ("INFO")) {
					lock (this) {
						ttInfo = GPSTime.UtcNow;
						info = value;
					}
				}

				if (value [1].Equals ("STXAIS")) {
					lock (this) {
						ttStxais = GPSTime.UtcNow;
						stxais = value;
					}
				}
			}
		}

		/// <summary>
		/// Returns true if this message has an instantiated INFO message.
		/// </summary>
		public bool HasInfo {
			get { return (info != null); }
		}


		public NmeaSentence Info {
			get {
				lock (this) {
					return info;
				}
			}
		}

		public DateTime StxaisTimeTag {
			get { 
				lock (this) {
					return ttStxais;
				}
			}
		}




		/**
		****** INFO message fields and properties
		**/


		/// <summary>
		/// The Alarm status field (field 3) of the INFO message can be retrieved with this property.
		/// </summary>
		private ALARM_MASK AlarmMask {
			get {
				// With no INFO the mask is 0, so no alarm counts as active.
				return (info != null) ? (ALARM_MASK) int.Parse (info [3]) : (ALARM_MASK) 0;
			}
		}

		/// <summary>
		/// This property tells how many active alarms this message has.
		/// </summary>
		public int NofActiveAlarms {
			get {
				int nofalarms=0;

				// Each set bit that has a named flag counts once; a mask of 5 gives 2, and bits
				// above the last flag are not counted.
				foreach (ALARM_MASK alm in Enum.GetValues (typeof(ALARM_MASK)) ) {
					if ( ((int)alm & (int)AlarmMask) > 0)
						nofalarms++;
				}
				return nofalarms;
			}
		}
			

		/// <summary>
		/// Property ActiveAlarms creates an ArrayList of those alarms which are active (flag set to true) 
		/// in this message.
		/// </summary>
		public System.Collections.ArrayList ActiveAlarms {
			get {
				System.Collections.ArrayList list = new System.Collections.ArrayList();

				// The list follows bit order, lowest bit first, whatever order the alarms were
				// raised in.
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_TX_MALFUNC) != 0) list.Add ("TX Malfunction");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_VSWR_EXCEED) != 0) list.Add ("VSWR Exceeds Limits");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_RX1_MALFUNC) != 0) list.Add ("RX1 Malfunction");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_RX2_MALFUNC) != 0) list.Add ("RX2 Malfunction");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_RX70_MALFUNC) != 0) list.Add ("RX70 Malfunction");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_GS) != 0) list.Add ("General Failure");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_MKD_CON_LOST) != 0) list.Add ("MKD Connection Lost");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_EXT_EPFS_LOST) != 0) list.Add ("External EPFS Lost");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_NO_VALID_SENSOR_DAT) != 0) list.Add ("No Valid Sensor Data");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_NO_VALID_SOG) != 0) list.Add ("No Valid SOG");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_NO_VALID_COG) != 0) list.Add ("No Valid COG");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_INVALID_HEADING) != 0) list.Add ("Invalid HDG");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_INVALID_ROT) != 0) list.Add ("Invalid ROT");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_FRAME_SYNC_FAIL) != 0) list.Add ("Frame Sync Failure");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_DGNSS_FAIL) != 0) list.Add ("DGNSS Failure");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_DSC_TX_MALFUNCTION) != 0) list.Add ("DSC TX Malfunction");
				if ( (AlarmMask & ALARM_MASK.ALR_BITMASK_DSC_ANTENNA_VSWR) != 0) list.Add ("DSC Antenna VSWR");

				return list;
			}
		}


		/// <summary>
		/// Returns the transceiver's mode as stated in the INFO message (field 2).
		/// </summary>
		public OPER_MODE OperMode {
			get {
				// Any number above 3 becomes AIS_OM_INVALID instead of an undefined enum value.
				return (info != null) 
					? ( (((ushort)OPER_MODE.AIS_OM_INVALID)>=ushort.Parse(info [2])) ? (OPER_MODE) ushort.Parse (info [2]) : OPER_MODE.AIS_OM_INVALID)
					: OPER_MODE.AIS_OM_INVALID;
			}
		}

		public static string ModeToString (OPER_MODE mode)
		{
			switch (mode) {
				case OPER_MODE.AIS_OM_ACTIVE:
					return "Active";
				case OPER_MODE.AIS_OM_HOTSTBY:
					return "Hot standby";
				case OPER_MODE.AIS_OM_STANDALONE:
					return "Standalone";
				case OPER_MODE.AIS_OM_INVALID:
				default:
					return "(invalid)";
			}
		}

		/// <summary>
		/// Returns the transceiver's mode as a human readable string.
		/// </summary>
		public string Mode {
			// With no INFO this gives "N/A", not "(invalid)", so the display can tell a missing
			// report from a bad mode.
			get { return (info != null) ? ModeToString (OperMode) : "N/A"; }
		}


		/// <summary>
		/// Returns the actual VDL channel setting from field 4 of the INFO message.
		/// </summary>
		private VDL_STATE VDLState {
			get {
				// A missing INFO or a number above 3 falls back to VDL_ON.
				return (info != null) 
					? ( (((ushort)VDL_STATE.VDL_OFF)>=ushort.Parse(info [4])) ? (VDL_STATE)  ushort.Parse (info [4]) : VDL_STATE.VDL_ON) 
					: VDL_STATE.VDL_ON;
			}
		}

		public string VDLStatus {
			get {
				if (info != null) {
					if ( VDLState == VDL_STATE.VDL_A_ON ) return "A Only";
					if ( VDLState == VDL_STATE.VDL_B_ON ) return "B Only";
					if ( VDLState == VDL_STATE.VDL_ON ) return "A and B";
					if ( VDLState == VDL_STATE.VDL_OFF ) return "Off";
				}
				return "N/A";
			}
		}


		public bool VDLA { 
			// The info check is needed because the VDL_ON fallback alone would report channel A as
			// on when no INFO was received.
			get { return (info != null && (VDLState == VDL_STATE.VDL_A_ON || VDLState == VDL_STATE.VDL_ON)); }
		}

		public bool VDLB {
			// The info check is needed because the VDL_ON fallback alone would report channel B as
			// on when no INFO was received.
			get { return (info != null && (VDLState == VDL_STATE.VDL_B_ON || VDLState == VDL_STATE.VDL_ON)); }
		}


		/// <summary>
		/// Returns the VHF channel setting from field 5 as an enum.
		/// </summary>
		private VHF_ACTIVE VHFState {
			get {
				// Field 5 is only read in hot standby; in every other mode both VHFA and VHFB
				// report false.
				return (info != null && OperMode == OPER_MODE.AIS_OM_HOTSTBY)
					? ( (((ushort)VHF_ACTIVE.VHF_AB_ACTIVE)>=ushort.Parse(info [5]) ) ? (VHF_ACTIVE) ushort.Parse (info [5]) : VHF_ACTIVE.VHF_NOT_VALID) 
					: VHF_ACTIVE.VHF_NOT_VALID;
			}
		}

		/// <summary>
		/// VHF A status
		/// </summary>
		public bool VHFA {
			get { return (info != null && (VHFState == VHF_ACTIVE.VHF_A_ACTIVE || VHFState == VHF_ACTIVE.VHF_AB_ACTIVE)); }
		}

		/// <summary>
		/// VHF B status
		/// </summary>
		public bool VHFB {
			get { return (info != null && (VHFState == VHF_ACTIVE.VHF_B_ACTIVE || VHFState == VHF_ACTIVE.VHF_AB_ACTIVE) ); }
		}


		/// <summary>
		/// Returns the number of active targets as a string value.
		/// </summary>
		public string TargetCount {
			// The count is passed on as received, without parsing.
			get { return (info != null) ? info [6] : "N/A"; }
		}






		/**
		****** STXAIS message properties
		**/




		public bool HasStxais {
			get { return (stxais != null); }
		}

		/// <summary>
		/// Returns the received STXAIS sentence.
		/// </summary>
		public NmeaSentence StxAis {
			get { return stxais; }
		}

		public DateTime InfoTimeTag {
			get { 
				lock (this) {
					return ttInfo;
				}
			}
		}

		/// <summary>
		/// Returns the AIS transceiver's type number (Field 2 in STXAIS message).
		/// </summary>
		public string UnitType {
			get { return (stxais != null) ? stxais [2] : "N/A"; }
		}

		/// <summary>
		/// Returns the Firmware number (Field 3 in STXAIS message).
		/// </summary>
		public string FirmwareVersion {
			get { return (stxais != null) ? stxais [3] : "N/A"; }
		}

		/// <summary>
		/// Returns the uptime as a formatted string (Field 4 in STXAIS message).
		/// </summary>
		public string Uptime {
			get {

				if (stxais != null) {

					string str = stxais [4];

					// Fields shorter than four characters give an empty string, not "N/A", so a
					// present but empty uptime can be told from a missing report.
					if (str.Trim().Length >= 4) {
						str = str.Insert(3, ".");
						str = str.Insert(6, ":");
						str += ":00";
						return str;
					} else {
						return "";
					}

				} else {
					return "N/A";
				}
			}
		}

		public string RadioStatus {
			get { return (stxais != null) ? stxais [5].ToUpper() : "N/A"; }
		}

		public string ForwardPower {
			get { return (stxais != null) ? stxais [6] : "N/A"; }
		}

		public string ReflectedPower {
			get { return (stxais != null) ? stxais [7] : "N/A"; }
		}

		public string InternalStatus {
			get { return (stxais != null) ? stxais [8].ToUpper() : "N/A"; }
		}

		/// <summary>
		/// Returns a TimeSpan instance containing the correct time span. It takes an Nmea Sentence of STXAIS type as input.
		/// </summary>
		public static TimeSpan STXRToTimeSpan ( NmeaSentence stxais ) {
			// Field 4 is laid out as days, hours and minutes. "0121530" becomes "012.15:30:00",
			// which is 12 days, 15 hours and 30 minutes with seconds always zero.
			string str = stxais [4];
			
			if (! str.Equals ("")){
				str = str.Insert(3, ".");
				str = str.Insert(6, ":");
				str += ":00";
				return TimeSpan.Parse (str);
			} else return TimeSpan.MinValue;
				
		}


	}


}

/*
 * Identifies an alarm by a numeric identifier and instance pair, held in the nested ICDAlarmID,
 * plus a time tag. Keys are built from NMEA sentence fields by Parse, which passes strings to the
 * string overload and then to the constructor. Comparison, equality and hashing all go through the
 * ICDAlarmID, so two keys with the same identifier and instance are equal even when their time
 * tags differ.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.Nmea;

namespace Taltezo.HmiLib.ICD.Alarms
{
	/// <summary>
	/// AlarmKey that is unique for every SOGA alarm.
	/// </summary>
	public class TaltezoICDAlarmKey: IAlarmEntryKey
	{
		public struct ICDAlarmID : IComparable
		{
			private uint _id;
			private uint _inst;

			public ICDAlarmID(uint id, uint inst)
			{
				_id = id;
				_inst = inst;
			}

			public uint Identifier
			{
				get { return _id; }
			}

			public uint Instance
			{
				get { return _inst; }
			}

			public static ICDAlarmID Invalid
			{
				get { return new TaltezoICDAlarmKey.ICDAlarmID(uint.MaxValue, ushort.MaxValue); }
			}

			public override string ToString()
			{
				return Identifier.ToString(ENFormat.FrameworkCulture) + "/" + Instance.ToString(ENFormat.FrameworkCulture);
			}

			#region IComparable Members

			/// <summary>
			/// Orders by Identifier first and uses Instance only on a tie, so 3/9 sorts before 4/0;
			/// anything that is not an ICDAlarmID compares as -1, which also makes Equals false for
			/// it.
			/// </summary>
			public int CompareTo(object obj)

			{
				if (obj is ICDAlarmID)
				{
					ICDAlarmID item = (ICDAlarmID)obj;
					int res = Identifier.CompareTo(item.Identifier);
					if (res == 0)
					{
						res = Instance.CompareTo(item.Instance);
					}
					return res;
				}
				return -1;
			}

			#endregion

			public override bool Equals(object obj)
			{
				return this.CompareTo(obj) == 0;
			}

			public override int GetHashCode()
			{
				return this.Identifier.GetHashCode() ^ this.Instance.GetHashCode();
			}
		}

		private ICDAlarmID _id = ICDAlarmID.Invalid;


		public TaltezoICDAlarmKey(uint identifier, uint instance, uint timetag)
		{
			_id = new ICDAlarmID(identifier, instance);
			DateTime utc = GPSTime.UTCRefTime;
			// The time tag is a count of seconds after GPSTime.UTCRefTime; for example 60 gives
			// that reference time plus one minute.
			TimeTag = utc.AddSeconds(timetag);
		}

		public static TaltezoICDAlarmKey Parse(NmeaSentence nmea)
		{
			// When field 2 is EVTHIST the wanted fields sit two places later, so time tag,
			// identifier and instance are read from fields 5, 7 and 8 instead of 3, 5 and 6.
			int ix = nmea[2].Equals("EVTHIST") ? 2 : 0;
			return Parse(nmea[3+ix], nmea[5+ix], nmea[6+ix]);
		}

		public static TaltezoICDAlarmKey Parse(string tt_str, string id_str, string inst_str)
		{
			uint id, inst, tt;
			// The identifier is parsed as hexadecimal, so "1A" gives 26, while instance and time
			// tag are decimal integers; if any of the three fails, null is returned rather than a
			// key.
			if (
				!uint.TryParse(id_str, System.Globalization.NumberStyles.HexNumber, ENFormat.NumberFormat, out id)
				|| !uint.TryParse(inst_str, System.Globalization.NumberStyles.Integer, ENFormat.NumberFormat, out inst)
				|| !uint.TryParse(tt_str, System.Globalization.NumberStyles.Integer, ENFormat.NumberFormat, out tt))
			{
				return null;
			}
			else
			{
				return new TaltezoICDAlarmKey(id, inst, tt);
			}
		}

		public static TaltezoICDAlarmKey InvalidAlarmID
		{
			get { return new TaltezoICDAlarmKey(uint.MaxValue, ushort.MaxValue, 0); }
		}

		public DateTime TimeTag
		{
			get;
			private set;
		}

		#region IAlarmEntryKey Members

		public bool Equals(IAlarmEntryKey obj)
		{
			return this.CompareTo(obj) == 0;
		}

		public override int GetHashCode()
		{
			return this._id.GetHashCode();
		}

		public override string ToString()
		{
			return ToString(true);
		}

		public string ToString(bool addtime)
		{
			return (addtime ? TimeTag.ToString(ENFormat.FrameworkCulture) + ", " : "") + _id.ToString();
		}

		#endregion

		#region IComparable Members

		public int CompareTo(object obj)
		{
			TaltezoICDAlarmKey item = obj as TaltezoICDAlarmKey;
			if (item != null)
			{
				return ID.CompareTo(item.ID);
			}
			return 1;
		}

		public IComparable ID
		{
			get { return _id; }
		}
		#endregion
	}
}

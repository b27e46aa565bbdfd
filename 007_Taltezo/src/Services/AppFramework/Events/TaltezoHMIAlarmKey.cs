/*
 * An alarm key made of an integer ID and a time tag. Equality needs both parts to match, and
 * ordering puts later time tags first, then ascending ID.
 */
using System;
using Taltezo.Services.i18n;


namespace Taltezo.Services.AppFramework.Events
{
	/// <summary>
	/// Implements the AIS-Arc-100 HMI Alarm key.
	/// </summary>
	public class TaltezoHMIAlarmKey : IAlarmEntryKey, IEquatable<IAlarmEntryKey>, IComparable
	{
		public TaltezoHMIAlarmKey(Int32 id, DateTime timetag)
		{
			ID = id;
			TimeTag = timetag;
		}

		public IComparable ID { get; private set; }
		public DateTime TimeTag { get; private set; }

		public override string ToString()
		{
			return string.Format("{0}, {1}", TimeTag.ToString(ENFormat.FrameworkCulture), ID);
		}

		/// <summary>
		/// Combines both parts, which matches Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return ID.GetHashCode() ^ TimeTag.GetHashCode();
		}

		public bool Equals(IAlarmEntryKey obj)
		{
			TaltezoHMIAlarmKey taltezoHMIAlarmKey = obj as TaltezoHMIAlarmKey;
			if (taltezoHMIAlarmKey == null) return false;
			if (!object.Equals(ID, taltezoHMIAlarmKey.ID)) return false;
			return TimeTag.Equals(taltezoHMIAlarmKey.TimeTag);
		}

		public int CompareTo(object obj)
		{
			TaltezoHMIAlarmKey key = obj as TaltezoHMIAlarmKey;
			if (key != null)
			{
				// Note: to make sort descending by date, obj is compared to this
				int compareResult = -TimeTag.CompareTo(key.TimeTag);
				// With equal times, IDs 3 and 5 compare as 3 first.
				return (compareResult == 0) ? ID.CompareTo(key.ID) : compareResult;
			}
			// Any object that is not this key type sorts after this key.
			return -1;
		}
	}
}

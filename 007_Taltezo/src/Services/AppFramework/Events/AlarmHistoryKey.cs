using System;

namespace Taltezo.Services.AppFramework.Events
{
	/// <summary>
	/// Key of one entry in the alarm history: the alarm's own key, the state it entered and when.
	/// Keys with equal parts are equal; they sort newest first, then by the alarm key.
	/// </summary>
	public class AlarmHistoryKey : IAlarmEntryKey
	{
		public AlarmHistoryKey(IAlarmEntryKey key, EventState state, DateTime timeTag)
		{
			Key = key;
			State = state;
			TimeTag = timeTag;
		}

		public IAlarmEntryKey Key { get; private set; }

		public EventState State { get; private set; }

		public DateTime TimeTag { get; private set; }

		public IComparable ID
		{
			get { return Key == null ? null : Key.ID; }
		}

		public bool Equals(IAlarmEntryKey other)
		{
			AlarmHistoryKey key = other as AlarmHistoryKey;
			return key != null && object.Equals(Key, key.Key) && State == key.State && TimeTag == key.TimeTag;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IAlarmEntryKey);
		}

		public override int GetHashCode()
		{
			return (Key == null ? 0 : Key.GetHashCode()) ^ State.GetHashCode() ^ TimeTag.GetHashCode();
		}

		public int CompareTo(object obj)
		{
			AlarmHistoryKey key = obj as AlarmHistoryKey;
			if (key == null)
			{
				return -1;
			}
			int result = -TimeTag.CompareTo(key.TimeTag);
			if (result == 0 && Key != null)
			{
				result = Key.CompareTo(key.Key);
			}
			return result == 0 ? State.CompareTo(key.State) : result;
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}", TimeTag.ToString("s"), Key, State);
		}
	}
}

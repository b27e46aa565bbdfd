/*
 * Pairs a value with a settable double time tag. Two instances are equal when both tag and value
 * match. Ordering sorts by time tag first and falls back to the value only when tags tie. Equals
 * or CompareTo with anything that is not a TimedValue of the same T throws ArgumentException.
 */
using System;

namespace Taltezo.Services.Statistics
{
	/// <summary>
	/// Summary description for TimedValue.
	/// </summary>
	public class TimedValue<T> : IComparable where T : IComparable
	{
		private double timetag;
		private T val;

		public TimedValue(TimedValue<T> tv) : this(tv.Value, tv.TimeTag)
		{
		}

		public TimedValue(T val, double tt)
		{
			this.val = val;
			this.timetag = tt;
		}

		public T Value
		{
			get { return val; }
			set { val = value; }
		}

		public double TimeTag
		{
			get { return timetag; }
			set { timetag = value; }
		}

		public override bool Equals(object obj)
		{
			if (obj is TimedValue<T>)
			{
				TimedValue<T> tv = obj as TimedValue<T>;
				return (timetag == tv.TimeTag) && (val.Equals(tv.val));
			}
			else
				throw new ArgumentException();
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			if (obj is TimedValue<T>)
			{
				int ret;
				TimedValue<T> tv = obj as TimedValue<T>;
				// Equal pairs return 0 before any tag comparison; otherwise tags 5.0 and 7.0 give
				// -1 whatever the values are.
				if (this.Equals(tv))
					ret = 0;
				else if (timetag < tv.timetag)
					ret = -1;
				else if (timetag > tv.timetag)
					ret = 1;
				else
					ret = val.CompareTo(tv.val);
				return ret;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		#endregion
	}
}

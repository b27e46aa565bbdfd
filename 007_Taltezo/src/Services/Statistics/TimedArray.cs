using System;
using System.Collections.Generic;
using Taltezo.Services.Statistics;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Statistics
{
	/// <summary>
	/// Summary description for TimedArray.
	/// </summary>
	public class TimedArray
	{
		/// <summary>
		/// Keeps readings within an age limit and a count limit. Running sum and sum of squares
		/// mean Average and Variance need no pass over the queue. Time tags, now and the age limit
		/// are all in seconds.
		/// </summary>
		Queue<TimedValue<double>> q = null;
		double max_age;
		int max_size;

		public TimedArray() : this(10.0, 10)
		{
		}

		public TimedArray(TimeSpan ts, int max_size) : this(ts.TotalSeconds, max_size)
		{
		}

		public TimedArray(double max_age, int max_size)
		{
			this.max_age = max_age;
			this.max_size = max_size;
			// max_size also sets the initial queue capacity, and a negative size makes the Queue
			// constructor throw.
			q = new Queue<TimedValue<double>>(max_size);
		}


		public void Reset()
		{
			q.Clear();
			sum = 0;
			sum_sqr = 0;
		}

		public double AgeLimit
		{
			get
			{
				return max_age;
			}
			set
			{
				if (max_age != value)
				{
					max_age = value;
				}
			}
		}

		public int Size
		{
			get
			{
				return max_size;
			}
			set
			{
				this.max_size = value;	
			}
		}

		public int Count
		{
			get
			{
				return q.Count;
			}
		}

		/// <summary>
		/// Returns the average of all arrays, or Double.NaN if there are no values in the
		/// in the arrays
		/// </summary>
		public double Average
		{
			get
			{
				if (q.Count > 0)
					return sum / q.Count;
				else
					return Double.NaN;
			}
		}

		/// <summary>
		/// Returns the standard deviation of all arrays, or Double.NaN if there are no
		/// values in the arrays
		/// </summary>
		public double StandardDeviation
		{
			get
			{
				double v = Variance;
				if (!Double.IsNaN(v))
					return Math.Sqrt(v);
				else
					return Double.NaN;
			}
		}

		/// <summary>
		/// Returns the variance of all arrays, or NaN if there are no
		/// values in the arays
		/// </summary>
		public double Variance
		{
			get
			{
				// Sample variance from the running sums. Example: values 2 and 4 give sum 6 and
				// sum_sqr 20, so (20 - 36/2)/(2 - 1) = 2. Fewer than two values give NaN.
				if (q.Count > 1)
					return (sum_sqr - sum * sum / q.Count)/(q.Count-1);
				else
					return Double.NaN;

			}
		}

		double sum = 0, sum_sqr = 0;
		public double Sum
		{
			get
			{
				return sum;
			}
		}

		public double SumSqr
		{
			get
			{
				return sum_sqr;
			}
		}

		public void Add(TimedValue<double> v)
		{
			Add(v, GPSTime.GPSNow);
		}

		public void Add(TimedValue<double> v, double now)
		{
			// A NaN reading is dropped, but Trim still runs, so old entries still age out.
			if (!Double.IsNaN(v.Value))
			{
				// A reading is queued only when its tag is later than that of the entry Peek
				// returns, which is the oldest queued one.
				if (q.Count == 0 || (v.TimeTag > q.Peek().TimeTag))
				{
					q.Enqueue(v);
					sum += v.Value;
					sum_sqr += v.Value * v.Value;
				}
			}
			this.Trim(now);
		}

		public void Trim()
		{
			Trim(GPSTime.GPSNow);
		}

		public void Trim(double now)
		{
			// Entries with a tag at or before now - max_age go first, e.g. a 10 s age at now 100
			// drops tags up to 90. Then the oldest are dropped until at most max_size remain. A
			// NaN now removes nothing. Changes to AgeLimit or Size take effect only at the next
			// Trim.
			if (!Double.IsNaN(now))
			{
				double t = now - max_age;
				while ((q.Count > 0) && (q.Peek().TimeTag <= t))
				{
					double v = q.Dequeue().Value;
					sum -= v;
					sum_sqr -= v * v;
				}

				while (q.Count > max_size)
				{
					double v = q.Dequeue().Value;
					sum -= v;
					sum_sqr -= v * v;
				}
	
			}
		}

		/// <summary>
		/// Return the oldest element in the queue. Do not remove from queue. Returns null if
		/// queue is empty.
		/// </summary>
		public TimedValue<double> Oldest
		{
			get
			{
				if (q.Count == 0)
					return null;
				else
					return q.Peek();
			}
		}
	}
}

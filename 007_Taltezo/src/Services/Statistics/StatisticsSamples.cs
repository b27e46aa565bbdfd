/*
 * Keeps a running count, sum, sum of squares, minimum, maximum and last value of the samples fed
 * to AddSample, and derives the average, population variance and standard deviation from those
 * totals on demand. ClearSamples restores the starting state. Every derived property returns 0
 * while no sample has been added.
 */
using System;

namespace Taltezo.Services.Statistics
{
	/// <summary>
	/// Statistics class. Calculates Min, Max, Average,
	/// variance, standard deviation.
	/// </summary>
	public class StatisticsSamples
	{
		private double total;
		private int count;
		/// <summary>
		/// Start at the opposite extremes so that the first sample always replaces both min and
		/// max.
		/// </summary>
		private double max = Double.MinValue;
		private double min = Double.MaxValue;
		private double vartmp;
		private double lastsample;

		public StatisticsSamples()
		{
		}

		public void AddSample(double sample)
		{
			count++;
			total += sample;
			// Sum of squares, used by Variance as the mean of squares.
			vartmp += sample * sample;
			if (sample < min)
				min = sample;
			if (sample > max)
				max = sample;
			lastsample = sample;
		}

		public void ClearSamples()
		{
			this.total = 0;
			this.count = 0;
			vartmp = 0;
			this.lastsample = 0;
			this.max = Double.MinValue;
			this.min = Double.MaxValue;
		}

		public double Average
		{
			get 
			{
				if (count > 0)
				{
					return total/count;
				}
				else
				{
					return 0;
				}
			}
		}

		public double Min
		{
			get
			{ if (count > 0)
			  {
				  return min;
			  }
			  else
			  {
				  return 0;
			  }
			}
		}

		public double Max
		{
			get
			{ if (count > 0)
			  {
				  return max;
			  }
			  else
			  {
				  return 0;
			  }
			}
		}

		public double Variance
		{
			get
			{
				if (count > 0)
				{
					// Mean of squares minus square of the mean: samples 1, 2, 3 give 14/3 - 4 =
					// 0.667. The clamp keeps floating-point cancellation from producing a small
					// negative value, which would make StandardDeviation return NaN.
					return Math.Max(0, vartmp/count - Average*Average);
				}
				else
				{
					return 0;
				}
			}
		}

		public int NumberOfSamples
		{
			get { return count; }
		}

		public double LastSample
		{
			get { return lastsample; }
		}

		public double StandardDeviation
		{
			get
			{
				if (count > 0)
				{
					return Math.Sqrt(Variance);
				}
				else
				{
					return 0;
				}
			}
		}

	}
}

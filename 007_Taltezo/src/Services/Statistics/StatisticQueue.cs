using System;
using System.Diagnostics;
using System.Collections;

namespace Taltezo.Services.Statistics
{
	#region class StatisticQueue

	/// <summary>
	/// Keeps samples covering a rolling time window, with running min, max, sum and sum of squares
	/// and derived statistics; shared state is guarded by the queue's SyncRoot.
	/// </summary>
	public class StatisticQueue
	{
		#region local sample class

		internal class Sample
		{
			private double _val;
			private DateTime _t;

			public double Val {set{_val = value;} get{return _val;} }
			public DateTime Time {set{_t = value;} get{return _t;}}

			public Sample(){}
			
			public Sample(double val, DateTime t)
			{
				_val = val;
				_t = t;
			}
		}

		#endregion
		
		#region Private data

		/// <summary>
		/// Upper bound on the half-cycles ComputeCycles records; its arrays have this fixed size.
		/// </summary>
		private const int _maxCyc = 512;
		private Queue      _queue;
		/// <summary>
		/// Mirrors the last added sample, so Timespan is newest time minus oldest queued time.
		/// </summary>
		private Sample     _newest;
		private TimeSpan   _maxTimespan;

		double _min;
		double _max;
		double _sum;
		double _sumSqr;
		double _rms;
		double _average;
		double _standardDeviation;

		double _averagePeriod;
		double _maxCycleValue;
		double _maxCyclePeriod;
		double _realtime;

		int _cycleCount;

		private bool _isUpdateManual;

		#endregion

		#region Real time sample

		public double Realtime { get { return _realtime; } }

		#endregion

		#region SampleCount

		public int SampleCount
		{
			get { return _queue.Count; }
		}

		#endregion

		#region TimeSpan

		public TimeSpan Timespan
		{
			get 
			{ 
				if (_queue.Count == 0)
					return TimeSpan.Zero;
				return _newest.Time - ((Sample)_queue.Peek()).Time;
			}
		}
		public TimeSpan MaxTimespan { get { return _maxTimespan; } }

		#endregion
		
		#region Min

		/// <summary>
		/// The value is NaN when min tracking is switched off; until then it starts at 0 after
		/// Reset, so an all-positive series reports 0 as its minimum.
		/// </summary>
		public double Min
		{
			get 
			{ 
				if(_calcMin)
				{
					return _min;
				}
				return Double.NaN;
			}
		}
		
		#endregion

		#region Max

		public double Max
		{
			get 
			{ 
				if(_calcMax)
				{
					return _max;
				}
				return Double.NaN;
			}
		}

		#endregion

		#region AbsMax

		/// <summary>
		/// Computed from the raw fields even when min/max tracking is disabled.
		/// </summary>
		public double AbsMax
		{
			get 
			{
				return Math.Max(Math.Abs(_max), Math.Abs(_min));
			}
		}

		#endregion

		#region Average

		public double Average 
		{
			get 
			{
				return _average;
			}
		}

		#endregion
		
		#region StandardDeviation

		public double StandardDeviation 
		{
			get 
			{
				if(_calcStDev)
				{
					return _standardDeviation;
				}
				return Double.NaN;
			}
		}

		#endregion

		#region RMS

		public double RMS 
		{
			get 
			{
				if(_calcRMS)
				{
					return _rms;
				}
				return Double.NaN;
			}
		}

		#endregion

		#region AveragePeriod

		public double AveragePeriod 
		{
			get 
			{
				return _averagePeriod;
			}
		}

		#endregion

		#region MaxCycle

		public double MaxCycle 
		{
			get 
			{
				return _maxCycleValue;
			}
		}

		#endregion

		#region MaxCyclePeriod

		public double MaxCyclePeriod 
		{
			get 
			{
				return _maxCyclePeriod;
			}
		}

		#endregion

		#region HalfCycleCount

		/// <summary>
		/// After Reset this holds Int32.MinValue until ComputeCycles has run.
		/// </summary>
		public double HalfCycleCount 
		{
			get 
			{
				return _cycleCount;
			}
		}

		#endregion

		#region IsUpdateManual

		/// <summary>
		/// When true, AddSample skips UpdateStatistics and the caller must invoke it.
		/// </summary>
		public bool IsUpdateManual
		{
			set{_isUpdateManual = value;}
			get{return _isUpdateManual;}
		}
		#endregion

		#region Constructors

		private bool _calcMin = true;
		private bool _calcMax = true;
		private bool _calcRMS = true;
		private bool _calcStDev = true;

	    public StatisticQueue(int hours, int minutes, int seconds)
		{
			_queue = new Queue();
			_newest = new Sample();
			_maxTimespan = new TimeSpan(hours, minutes, seconds);
			Reset();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// A sign change between consecutive samples; a zero followed by a nonzero value also
		/// counts.
		/// </summary>
		private bool IsNewCycle(double a, double b)
		{
			return ((a >= 0 && b < 0) || (a <= 0 && b > 0)) ? true : false;
		}

		/// <summary>
		/// Peak-to-trough height measured from zero: a max below zero and a min above zero are
		/// clamped to 0, e.g. (5, 2) gives 5.
		/// </summary>
		private double DiffZ(double dMax, double dMin)
		{
			if (dMin >= 0.0) dMin = 0.0;
			if (dMax <= 0.0) dMax = 0.0;
			return dMax - dMin;
		}

		/// <summary>
		/// Both bounds are inclusive.
		/// </summary>
		private double Highest(double[] dArr, int frmIdx, int toIdx)
		{
			double h = dArr[frmIdx];
			for (int i=frmIdx; i<=toIdx; i++)
			{
				h = Math.Max(h, dArr[i]);
			}
			return h;
		}

		private double Lowest(double[] dArr, int frmIdx, int toIdx)
		{
			double l = dArr[frmIdx];
			for (int i=frmIdx; i<=toIdx; i++)
			{
				l = Math.Min(l, dArr[i]);
			}
			return l;
		}

		#endregion

		#region Public methods

		public void Reset() 
		{
			_max=0;
			_min=0;
			_average = Double.NaN;
			_sum=0;
			_sumSqr=0;
			_standardDeviation = Double.NaN;
			_rms = Double.NaN;
			_averagePeriod = Double.NaN;
			// Sentinel showing cycles have not yet been computed.
			_cycleCount = Int32.MinValue;
			_maxCyclePeriod = 0;
			_maxCycleValue  = 0;

			_queue.Clear();
		}

		public void AddSample(double val) 
		{
			AddSample(val, DateTime.Now);
		}

		public void AddSample(double val, DateTime t)
		{
			// NaN and infinite samples are dropped so they do not poison the running sums.
			if(Double.IsNaN(val) || Double.IsInfinity(val)) 
				return;

			_realtime = val;
			
			// add sample to end of queue
			lock(_queue.SyncRoot)
			{
			_newest.Time = t;
			_newest.Val = val;

			_queue.Enqueue( new Sample(val, t) );

			// quick fix for min/max
			if (val > _max) 
				_max = val;
			else if(val < _min)
				_min = val;

			_sum += val;
			_sumSqr += Math.Pow(val, 2);

			// remove old samples from queue
			while (Timespan > _maxTimespan) 
			{
				Sample old = (Sample)_queue.Dequeue();
				_sum -= old.Val;
				_sumSqr -= Math.Pow(old.Val, 2);
				// remove sample if it contains min or max value
				if(_calcMax || _calcMin)
				{
					// Only rescans when an evicted value may have been the extreme; the remaining
					// samples then give the new extremes.
					if(old.Val >= _max || old.Val <= _min) // new max/min
					{
						_max = _min = ((Sample)_queue.Peek()).Val;
						// Find max/min of remaining samples
						foreach(Sample s in _queue) 
						{
							if(s.Val > _max) 
							{
								_max = s.Val;
							}
							else if(s.Val < _min) 
							{
								_min = s.Val;
							}
						}
					}
				}

			}
			}
			// update statistics
			if (!_isUpdateManual)
			{
				UpdateStatistics();
			}
		}

		/// <summary>
		/// Population standard deviation about the mean, and RMS from the running sum of squares.
		/// </summary>
		public void UpdateStatistics() 
		{
			
			if (_queue.Count == 0) 
				return;

			double sumsqr = 0;
			lock(_queue.SyncRoot)
			{
				_average = _sum/_queue.Count;
				sumsqr=0; 
				if (_calcStDev || _calcRMS) 
				{
					foreach (Sample s in _queue) 
					{
						sumsqr += Math.Pow(s.Val-_average, 2);
					}
					_standardDeviation = Math.Sqrt(sumsqr/_queue.Count);
					_rms = Math.Sqrt(_sumSqr/_queue.Count);
				}
			}
		}

		/// <summary>
		/// Circular mean of headings in degrees via unit vectors, so 350 and 10 average to 0 rather
		/// than 180; the sd output is an angular spread in degrees.
		/// </summary>
		public double AverageHeading(ref double sd, ref double min, ref double max)
		{
			double x = 0;
			double y = 0;
			double avX=0;
			double avY=0;
			double avHdg=0;
			double dif=0;
			double difSqr=0;

			lock(_queue.SyncRoot)
			{
				foreach (Sample s in _queue) 
				{
					x += Math.Cos((s.Val*Math.PI)/180);
					y += Math.Sin((s.Val*Math.PI)/180);
				}
			
				avX = x/_queue.Count;
				avY = y/_queue.Count;

				// Atan2 yields -180..180, so the result is shifted into 0..360.
				avHdg = Math.Atan2(avY, avX)*180/Math.PI;

				if (avHdg < 0) 
					avHdg += 360;

				dif=0;
				double maxDif = 0;
				double minDif = 360;

				x=y=0;	
				foreach (Sample s in _queue) 
				{
					x += Math.Pow(Math.Cos(((s.Val-avHdg)*Math.PI)/180), 2);
					y += Math.Pow(Math.Sin(((s.Val-avHdg)*Math.PI)/180), 2);
					// find the max and min values
					dif = s.Val - avHdg;
					if (Math.Abs(dif)>180) 
					{
						dif -= Math.Sign(dif)*360;
					}
					if (dif > maxDif) 
					{
						maxDif = dif;
						max = s.Val;
					}
					else if (dif < minDif) 
					{
						minDif = dif;
						min = s.Val;
					}
				}
			}
			double xs=0;
			double ys=0;

			xs = Math.Sqrt(x/_queue.Count);
			ys = Math.Sqrt(y/_queue.Count);

			sd = Math.Atan2(ys, xs)*180/Math.PI;
			max %= 360;
			min %= 360; 

			return avHdg;
		}

//------------------------------------------------
// Calculating average cycle frequency and average
// cycle height, at the same time.
// Method used in classifying sea state.
// ------------------------------------------------

		public void ComputeCycles() 
		{
			try 
			{
				double[] tmax = new double[_maxCyc]; // tops
				double[] tmin = new double[_maxCyc]; // bottoms
				int[] cycles = new int[_maxCyc];     // number of samples in each part-cycle
				int half = 0;
				int NumberOfSamples = 0;

				Sample ownSamp = new Sample();

				_averagePeriod = 0;
				_cycleCount = 0;

				lock(_queue.SyncRoot)
				{
					try 
					{
						// Splits the window into half-cycles at each zero crossing, recording the
						// top, bottom and sample count of each.
						foreach (Sample newSamp in _queue) 
						{
							if (NumberOfSamples==0) 
							{
								ownSamp = newSamp;
								NumberOfSamples++; 
							}
							else 
							{
								if (half>=_maxCyc) break;
								try 
								{
									tmax[half] = Math.Max(newSamp.Val, tmax[half]);
									tmin[half] = Math.Min(newSamp.Val, tmin[half]);
									cycles[half]++; // also counting the last sample of the cycle
								} 
								catch(Exception e) 
								{
									throw e;
								}
							
								try 
								{
									// If cycle:
									if (IsNewCycle(ownSamp.Val, newSamp.Val)) 
									{
										half++;
										if (half>=_maxCyc) break;
										tmax[half]=0;
										tmin[half]=0;
										cycles[half]=0;
									}

									// Update old val
									ownSamp = newSamp;
									NumberOfSamples++;   // NB!: Summing number of samples (same thing as _queue.Count)

								} 
								catch(Exception e) 
								{
									throw e;
								}

							}// else (if NumberOfSamples==0) 
						} // foreach   
					} // try
					catch(Exception e) 
					{
						throw new Exception("Max cycle count exhausted");
					}

				} // lock

				_cycleCount = half;

				// This value is overwritten below by cycleAvg2.
				double aCycleAt = (_cycleCount <= 2)?0:2*((double)_queue.Count/_cycleCount);
				double cycleAvg1=0;

				for(int i=0;i<_cycleCount;i++) 
				{
					cycleAvg1+=cycles[i];
				}
				cycleAvg1/=_cycleCount;
				double cycleAvg2=0;
				// Compute average ignoring areas with very "invalid" values
				for(int i=0;i<_cycleCount;i++) 
				{
					// Half-cycles of five or more times the mean length are left out of the sum.
					if(cycles[i]<cycleAvg1*5) 
						cycleAvg2+=cycles[i];
				}
				// Dividing by half the count turns the average half-cycle length into a full-cycle
				// length in samples.
				cycleAvg2/=_cycleCount/2.0;
				aCycleAt=cycleAvg2;
				// Mean seconds per sample, used to turn sample counts into seconds.
				double period = Timespan.TotalSeconds / _queue.Count; // Time per sample
				if(aCycleAt>0) 
				{
					_averagePeriod=aCycleAt*period;
				}

				// With three or fewer half-cycles the window-wide extremes are used in place of
				// per-cycle ones.
				if (_cycleCount <= 3) 
				{
					//If there are three half cycles or less, take the max and min from the original queue
					_maxCycleValue = DiffZ(_max, _min);
					if(_cycleCount <= 2) 
					{
						_maxCycleValue = 0;
					} 
					else
					{
						_maxCyclePeriod = 0;
						for (int i=0; i<half; i++) 
						{
							_maxCyclePeriod += cycles[i];
						}
						_maxCyclePeriod *= period;
					}
				} 

				else if (_cycleCount < _maxCyc) 
				{
					double diff = 0;

					// Get the first set of measurements
					_maxCycleValue = DiffZ(Highest(tmax, 0, 2), Lowest(tmin, 0, 2)); // Gets the max value of the tops and min value of the bottoms from 0 to 2
					_maxCyclePeriod = 0;
					for (int i=0; i<3; i++) {
						_maxCyclePeriod += cycles[i];
					}
					_maxCyclePeriod *= period;

					// Get the rest of the measurements
					for (int i=1; i<=_cycleCount-3; i++) {
						diff = DiffZ(Highest(tmax, i, i + 1), Lowest(tmin, i, i+1));
						if (diff > _maxCycleValue) {
							_maxCycleValue = diff;
							_maxCyclePeriod = 0;
							for (int j=0; j<2; j++) {
								_maxCyclePeriod += cycles[i + j];
							}
							_maxCyclePeriod *= period;
						}
					}
					
					// Last window spans four half-cycles ending at the final recorded one.
					diff = DiffZ(Highest(tmax, _cycleCount - 4, _cycleCount - 4 + 3), Lowest(tmin, _cycleCount - 4, _cycleCount - 4 + 3));
					if (diff > _maxCycleValue) {
						_maxCycleValue = diff;
						_maxCyclePeriod = 0;
						for (int j=0; j<3; j++) {
							_maxCyclePeriod += cycles[_cycleCount - 4 + j];
						}
						_maxCyclePeriod *= period;
					}
				}

			}
			catch(Exception e) 
			{
				Debug.WriteLine(e.Message);
				_averagePeriod = Double.NaN;
				_maxCycleValue = Double.NaN;
				_maxCyclePeriod = Double.NaN;

				_cycleCount = 0;
			}
			
		}// function ComputeCycles end

		/// <summary>
		/// Histogram of the samples, rescaled so the fullest bin is 255; an empty queue returns all
		/// zeros.
		/// </summary>
		public int[] ComputeFrequencyDistribution(int bins, float loLimit, float hiLimit) 
		{
			int[] dist = new int[bins];
			
			lock(_queue.SyncRoot)
			{
				if (_queue.Count == 0)
					return dist;
			
				float range = (hiLimit-loLimit)/bins;
				// normalize and convert to int
				foreach (Sample s in _queue) 
				{
					// The bin comes from the distance above loLimit in bin widths; e.g. loLimit 0,
					// range 1 and Val 3.4 give bin 2.
					int idx = (int)Math.Round((s.Val-loLimit)/range) - 1;
					if (idx >= 0 && idx <= bins-1) 
					{
						dist[idx]++;
					}
				}
			
				// scale to max 255
				int max=Int32.MinValue;
				foreach (int val in dist) 
				{
					if (val > max) 
						max = val;
				}
				if (max > 0) 
				{
				for (int i=0; i<dist.Length; i++)
				{
					dist[i] = (int)(255.0f*dist[i]/max);
				}
			}
		}
			return dist;
		}

	  // Calculates the longest time that a value in a StatisticQueue is in an Interval of choice
	  // [threshold,infinity)
	  // Input
	  //   "durationThreshold" is a (double), that must be the minimum duration of peaks we are interested in.
	  //   Peaks shorter than this duration is simply ignored.
	  //
	  //   "threshold" is a double that is the lower limit of the measurements we want to monitor
	  //
	  // Output
	  //   returns the duration in seconds of the last completed peak, NaN if there is none
	  //   "peak" will hold the highest value of all the peaks, remains "NEGATIVE_INFINITY" when a peak is not found

		public double FindPeakTimespanSec(double durationThreshold, double threshold, ref double peak)
		{
			DateTime start = new DateTime();
			TimeSpan duration = new TimeSpan(0,0,0,0,0);
			bool inPeak = false;
			double peakValue = Double.NegativeInfinity;
			peak = Double.NegativeInfinity;

			lock(_queue.SyncRoot)
			{
				foreach (Sample s in _queue)
				{
					if ( Math.Abs(s.Val) > threshold)
					{
						if (Math.Abs(s.Val) > peakValue && inPeak==false)
						{
							duration = new TimeSpan(0,0,0,0,0);
							start = s.Time;
							inPeak = true;
							peakValue = s.Val;
						}
						else if (s.Val > peakValue)
						{
							peakValue = s.Val;
						}
					}
					else
					{
						if (inPeak)
						{
							duration = s.Time-start;
							if (duration.TotalSeconds>=durationThreshold)
							{
								if (peakValue > peak)
								{
									peak = peakValue;
								}
							}
							peakValue=Double.NegativeInfinity;
							inPeak=false;
						}
					}
				}
			}

			// Assigning peakValue here has no effect on what the method returns.
			if (duration.TotalSeconds==0.0)
			{
				peakValue=Double.NaN;
			}
			
			if (duration.TotalSeconds!=0.0)
			{
				return duration.TotalSeconds;
			}
			return Double.NaN;
		}
		#endregion
	}
	#endregion  
}

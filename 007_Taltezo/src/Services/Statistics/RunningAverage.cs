using System;

namespace Taltezo.Services.Statistics
{
    /// <summary>
    /// Support for calculating average, min, max, standard deviation on the fly.
    /// </summary>
    public class RunningAverage : IRunningAverage<double>
    {
        /// <summary>
        /// Running mean and variance using Welford's update, so no sample list is kept.
        /// </summary>
        public delegate double Normalizer(double v);
        //
        // Fields
        private double _newM;
        private double _oldM;
        private double _newS;
        private double _oldS;
        private double _min;
        private double _max;
        //
        // Constructor
        //
        public RunningAverage()
        {
            Reset();
        }
        
        //
        // Add a new value for further calculation
        public void AddSample(double sample)
        {
            // NaN samples are ignored and do not count.
            if (double.IsNaN(sample))
                return;
            // Locks on the instance itself, so outside code locking the same object can contend
            // with it.
            lock (this)
            {
                if (sample < Min)
                    Min = sample;
                if (sample > Max)
                    Max = sample;
                ++Count;
                if (Count == 1)
                {
                    // The first sample starts the mean; S stays zero until a second sample
                    // arrives.
                    _oldM = _newM = sample;
                    _oldS = 0;
                }
                else
                {
                    // Example: samples 2 then 4 give mean 3 and S 0+(4-2)*(4-3)=2, so variance
                    // 2/(2-1)=2.
                    _newM = _oldM + (sample - _oldM) / Count;
                    _newS = _oldS + (sample - _oldM) * (sample - _newM);
                    _oldM = _newM;
                    _oldS = _newS;
                }
                LastSample = sample;
            }
        }
        //
        // Restart measuring
        //
        public virtual void Reset()
        {
            Count = 0;
            // Min and max start at the opposite extremes so the first sample replaces both; with
            // no samples they keep these extremes.
            _max = Double.MinValue;
            _min = Double.MaxValue;
            // Average is NaN until a sample is added.
            _newM = _oldM = double.NaN;
            _newS = _oldS = double.NaN;
            LastSample = double.NaN;
        }

        // Methods
        //
        public double LastSample { get; private set; }


        // Returns the arithmetic mean of the sample space
        //
        public double Average
        {
            get { return _newM; }
        }


        //
        // Variance of the sample space
        //
        private double Variance
        {
            get
            {
                // Sample variance with Count-1; zero and one sample give 0.
                return ( Count <= 1 ) ? 0.0 : _newS / (Count - 1);
            }
        }


        //
        // Sample standard deviation of the sample space
        //
        public double StandardDeviation
        {
            get
            {
                return Math.Sqrt( Variance );
            }
        }
        //
        //
        // Number of samples, readonly.
        public uint Count { get; protected set; }

        //
        // Min value, readonly.    
        public double Min
        {
            get { return _min; }
            protected set { _min = value; }
        }

        //
        // Max value, readonly.
        public double Max
        {
            get { return _max; }
            protected set { _max = value; }
        }
    }
}

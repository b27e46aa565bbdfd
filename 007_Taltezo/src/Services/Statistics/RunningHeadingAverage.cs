namespace Taltezo.Services.Statistics
{
    using System;
    using Taltezo.Services.Conversion;
    using Taltezo.Services.i18n;

    /// <summary>
    /// Implements a running average and standard deviation
    /// of headings, taking the wrap-around at +/- PI into account.
    /// </summary>
    public class RunningHeadingAverage : IRunningAverage<Double>
    {

        private double _max = Double.MinValue;
        private double _min = Double.MaxValue;
        private double _last = Double.NaN;
        /// <summary>
        /// _oldM/_newM hold the running mean in radians and _oldS/_newS the running sum of squared
        /// deviations. Min and max start at the opposite extremes so that the first sample replaces
        /// both.
        /// </summary>
        private double _oldM, _newM, _oldS, _newS;
        
        public delegate Double Normalizer(Double val);

        /// <summary>
        /// You may add a method that should be called for
        /// each added sample. This may be used to adjust 
        /// the value. E.g. mod 360 degrees.
        /// </summary>
        private Normalizer normalize = null;
        private Double DefaultNormalizer(Double val){ return val; }

        public RunningHeadingAverage() : this(AngleUnit.Radians) { }
        public RunningHeadingAverage(AngleUnit un){
            AngleUnit = un;
            normalize = DefaultNormalizer;
            Reset();
        }
      
        public void Reset(){
            Count = 0;
            _oldM = _newM = Double.NaN;
            _oldS = _newS = 0.0;
            _max = Double.MinValue;
            _min = Double.MaxValue;
            _last = Double.NaN;

        }

        /// <summary>
        /// When you create the average object, you may specify the angle unit. When you later on call the IRunningAverage.AddSample(), all samples will be computed in this unit. Returning values will also be and in both cases will be normalized. 
        /// </summary>
        public AngleUnit AngleUnit {get;private set;}

        /// <summary>
        /// Allows you to change angle unit after creation of the object. 
        /// </summary>
        /// <param name="au">The new angle unit</param>
        public void SetAngleUnit(AngleUnit au){
            // Stored state stays in radians. The unit only affects how later samples without an
            // explicit unit are read and how results are returned.
            this.AngleUnit = au;
        }
      
        /// <summary>
        /// Sets a method that may be invoked for each sample that is added. This allows you to normalize the values before further use. 
        /// </summary>
        /// <param name="n">The normalizer, or null to use the default one</param>
        public void SetNormalizer(Normalizer n){
            if (n != null) normalize = n; 
            else normalize = DefaultNormalizer;
        }
        
        public void AddSample(Double sample) {
            AddSample(sample, this.AngleUnit);
        }

        /// <summary>
        /// NaN samples are ignored and do not change Count. Degrees are converted to radians before
        /// the normalizer runs.
        /// </summary>
        public void AddSample(Double sample, AngleUnit au) {
           
            //
            // Set Initial values of all variables
            // 
            if(!(Double.IsNaN(sample))){

                if(au == Taltezo.Services.i18n.AngleUnit.Degrees){
                    sample = Units.DegToRad(sample);   
                }

                if(normalize != null){
                    sample = normalize(sample);
                }
            
                Count = Count + 1;

                if (Count == 1) {

                    _oldM = sample;
                    // The first sample is wrapped by one turn at most. For example, 4.0 rad
                    // becomes 4.0 - 2π ≈ -2.28.
                    if(_oldM < -Math.PI) _oldM += 2 * Math.PI;
                    else if(_oldM > Math.PI) _oldM -= 2 * Math.PI;
                    sample = _oldM;
                    _newM = _oldM;
                    _max = sample;
                    _min = sample;
                    _oldS = 0.0;
                    
                } else {
                	//
                	// Collect Values
                	//
                    
                    if(sample - _oldM > Math.PI) sample -= 2 * Math.PI;
                    else if(sample - _oldM < -Math.PI) sample += 2 * Math.PI;
                    
                    // At this point the sample lies within PI of the current mean. With mean 3.0
                    // and sample -3.0, the sample becomes 3.28, so the mean moves to 3.14 instead
                    // of 0.
                    _newM = _oldM + (sample - _oldM) / Count;
                    // Welford update. It needs both the old and the new mean, so the assignments
                    // below must come after it.
                    _newS = _oldS + (sample - _oldM) * (sample - _newM);

                    _oldM = _newM;
                    _oldS = _newS;

                }

                // Min and max compare shifted values, which can lie outside ±PI; their getters
                // pass them through the normalizer.
                if (sample > _max) _max = sample;
                if (sample < _min) _min = sample;

                LastSample = sample;
            }
        }
        public UInt32 Count {get; set;}

        /// <summary>
        /// Gives the sample added in last call to AddSample()
        /// </summary>
        public Double LastSample {
            get {
                if(!(double.IsNaN(_last))){
                    return this.AngleUnit==AngleUnit.Degrees?Units.RadToDeg(_last):_last;
                } 

                return _last;
            }
            private set { _last = value; }
        }

        /// <summary>
        /// Returns the Average value of the running average
        /// </summary>
        public Double Average { 
            get { 
                if (Count > 0) {
                    // With the default identity normalizer, the mean is returned unwrapped and can
                    // lie beyond ±PI.
                    return (this.AngleUnit==AngleUnit.Degrees?Units.RadToDeg(normalize(_newM)):normalize(_newM));
                }
                return Double.NaN;
            }
        }

        public Double Max { get { return (this.AngleUnit==AngleUnit.Degrees?Units.RadToDeg(normalize(_max)):normalize(_max)); } }
        public Double Min { get { return (this.AngleUnit == AngleUnit.Degrees ? Units.RadToDeg(normalize(_min)) : normalize(_min)); } }
        
        public Double StandardDeviation { get {return Math.Sqrt(Variance); } }
        private Double Variance { 
            get { 
                if (Count > 1) {
                    // This is the sample variance, dividing by n - 1. It is 0 with fewer than two
                    // samples.
                    return _newS / (Count - 1); 
                }
                return 0;
            }
        }
    
    }
}

/*
 * Keeps a rolling time series of numeric samples, plus the axis settings that a SciChart chart
 * binds to, and raises PropertyChanged only for settings whose value actually changes. AddSample
 * stamps each value with the local clock and appends it to a FIFO series capped at
 * TIME_WINDOWS_SAMPLES points. Setting the Y visible range picks a tick step from the range width
 * through CalculateDeltaFromRange and writes it into the major and minor Y deltas. Those deltas
 * therefore follow the range unless they are set again afterwards.
 */
using System;
using System.ComponentModel;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;

namespace Taltezo.Apps.MRC.Controller
{
    public class DataPresentationChartViewModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Largest number of points the series keeps; once it is full, appending a new point
        /// discards the oldest one.
        /// </summary>
        private const int TIME_WINDOWS_SAMPLES = 300;

        #endregion

        #region Fiels and Constants

        private XyDataSeries<DateTime, Double> _dataSet;
        private IRange<DateTime> _xVisibleRange;
        private TimeSpan _xMinorDelta;
        private TimeSpan _xMajorDelta;
        private IRange<Double> _yVisibleRange;
        private Double _yMinorDelta;
        private Double _yMajorDelta;
        private String _title;
        private Boolean _isQualityReduced;

        #endregion

        #region Construction and Destruction

        public DataPresentationChartViewModel(UInt16 dataInterval)
        {
            _dataSet = new XyDataSeries<DateTime, Double>();
            _dataSet.FifoCapacity = TIME_WINDOWS_SAMPLES;

            // Both axes start as zero-width ranges, where start equals end.
            ChartXVisibleRange = new DateRange(DateTime.Now, DateTime.Now);
            ChartYVisibleRange = new DoubleRange(0.0, 0.0);

            ChartXMajorDelta = TimeSpan.FromSeconds(10.0);
            ChartXMinorDelta = TimeSpan.FromSeconds(10.0);

            // These two lines must come after the Y range assignment. Setting ChartYVisibleRange
            // to 0..0 gives Diff 0 and step 0.1, so minor becomes 0.05 and major 0.1, which these
            // lines then overwrite with 1.0.
            ChartYMajorDelta = 1.0;
            ChartYMinorDelta = 1.0;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the series object itself, so appends and clears reach whatever is bound to it
        /// directly; no PropertyChanged is raised for this property.
        /// </summary>
        public IDataSeries<DateTime, Double> ChartData
        {
            get { return _dataSet; }
        }

        public IRange<DateTime> ChartXVisibleRange
        {
            get
            {
                return _xVisibleRange;
            }
            set
            {
                // IRange has no equality operator, so != compares references, and a new range
                // object with the same bounds still raises the event; a null value is ignored and
                // the old range is kept.
                if (value != null && _xVisibleRange != value)
                {
                    _xVisibleRange = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartXVisibleRange"));
                }
            }
        }

        public TimeSpan ChartXMinorDelta
        {
            get
            {
                return _xMinorDelta;
            }
            set
            {
                if (_xMinorDelta != value)
                {
                    _xMinorDelta = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartXMinorDelta"));
                }
            }
        }

        public TimeSpan ChartXMajorDelta
        {
            get
            {
                return _xMajorDelta;
            }
            set
            {
                if (_xMajorDelta != value)
                {
                    _xMajorDelta = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartXMajorDelta"));
                }
            }
        }

        public IRange<Double> ChartYVisibleRange
        {
            get
            {
                return _yVisibleRange;
            }
            set
            {
                // Null is ignored, and a new object with equal bounds still counts as a change,
                // because this is a reference comparison.
                if (value != null && _yVisibleRange != value)
                {
                    _yVisibleRange = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartYVisibleRange"));

                    // Example: a range of 0 to 8 has Diff 8, which gives step 2.0, so minor
                    // becomes 1.0 and major 2.0; each of these raises its own event, after the
                    // range event, only if its value changed.
                    Double yStep = CalculateDeltaFromRange(value);
                    ChartYMinorDelta = yStep / 2.0; 
                    ChartYMajorDelta = yStep;
                }
            }
        }

        public Double ChartYMinorDelta
        {
            get
            {
                return _yMinorDelta;
            }
            set
            {
                if (_yMinorDelta != value)
                {
                    _yMinorDelta = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartYMinorDelta"));
                }
            }
        }

        public Double ChartYMajorDelta
        {
            get
            {
                return _yMajorDelta;
            }
            set
            {
                if (_yMajorDelta != value)
                {
                    _yMajorDelta = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartYMajorDelta"));
                }
            }
        }

        public String ChartTitle
        {
            get
            {
                return _title;
            }
            set
            {
                // The ordinal comparison is case-sensitive, so a change of letter case alone
                // raises the event; assigning null over null raises nothing.
                if (!String.Equals(_title, value, StringComparison.Ordinal))
                {
                    _title = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ChartTitle"));
                }
            }
        }

        public Boolean IsQualityReduced
        {
            get
            {
                return _isQualityReduced;
            }
            set
            {
                if (_isQualityReduced != value)
                {
                    _isQualityReduced = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsQualityReduced"));
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The timestamp is the local time of the call, not a time supplied by the caller. The
        /// quality flag reflects only the latest sample, so one valid sample clears a reduced state
        /// left by an earlier invalid one.
        /// </summary>
        public void AddSample(Double value, Boolean valid)
        {
            _dataSet.Append(DateTime.Now, value);
            IsQualityReduced = !valid;
        }

        /// <summary>
        /// Empties the series but leaves the axis ranges, deltas, title and quality flag as they
        /// were.
        /// </summary>
        public void ClearSamples()
        {
            _dataSet.Clear();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raises PropertyChanged with the given arguments; when there are no subscribers, nothing
        /// happens.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Maps a range width to a tick step through fixed thresholds; each band covers widths
        /// below its limit and at or above the previous one, so Diff 300 falls under 500 and yields
        /// 100. A NaN width keeps the default 1.0, a negative width counts as below 0.5 and yields
        /// 0.1, and any width of 500 or more yields 150.
        /// </summary>
        private static Double CalculateDeltaFromRange(IRange<Double> range)
        {
            Double yStep = 1.0;
            if (!Double.IsNaN(range.Diff))
            {
                if (range.Diff < 0.5)
                {
                    yStep = 0.1;
                }
                else if (range.Diff < 1.0)
                {
                    yStep = 0.2;
                }
                else if (range.Diff < 2.5)
                {
                    yStep = 0.5;
                }
                else if (range.Diff < 5.0)
                {
                    yStep = 1.0;
                }
                else if (range.Diff < 7.5)
                {
                    yStep = 1.5;
                }
                else if (range.Diff < 10.0)
                {
                    yStep = 2.0;
                }
                else if (range.Diff < 25.0)
                {
                    yStep = 5.0;
                }
                else if (range.Diff < 50.0)
                {
                    yStep = 10.0;
                }
                else if (range.Diff < 75.0)
                {
                    yStep = 15.0;
                }
                else if (range.Diff < 100.0)
                {
                    yStep = 20.0;
                }
                else if (range.Diff < 250.0)
                {
                    yStep = 25.0;
                }
                else if (range.Diff < 500.0)
                {
                    yStep = 100.0;
                }
                else
                {
                    yStep = 150.0;
                }
            }

            return yStep;
        }

        #endregion
    }
}

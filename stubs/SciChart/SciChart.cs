// Stand-in for the SciChart chart library (Abt.Controls.SciChart, commercial, WPF): the ranges and
// the first-in-first-out XY data series that 002's DataPresentationChartViewModel calls, plus the
// point lists that 002's WinForms chart view draws from. Nothing is drawn here.
using System;
using System.Collections.Generic;

namespace Abt.Controls.SciChart
{
    /// <summary>A visible range of an axis.</summary>
    public interface IRange<T>
    {
        T Min { get; }
        T Max { get; }
        /// <summary>Max - Min as a number (seconds for times).</summary>
        double Diff { get; }
    }

    public class DoubleRange : IRange<double>
    {
        public DoubleRange(double min, double max) { Min = min; Max = max; }
        public double Min { get; private set; }
        public double Max { get; private set; }
        public double Diff { get { return Max - Min; } }
    }

    public class DateRange : IRange<DateTime>
    {
        public DateRange(DateTime min, DateTime max) { Min = min; Max = max; }
        public DateTime Min { get; private set; }
        public DateTime Max { get; private set; }
        public double Diff { get { return (Max - Min).TotalSeconds; } }
    }
}

namespace Abt.Controls.SciChart.Model.DataSeries
{
    public interface IDataSeries<TX, TY>
    {
        IList<TX> XValues { get; }
        IList<TY> YValues { get; }
    }

    /// <summary>
    /// XY points in append order; with a FifoCapacity set, appending past it drops the oldest point.
    /// </summary>
    public class XyDataSeries<TX, TY> : IDataSeries<TX, TY>
    {
        private readonly List<TX> _x = new List<TX>();
        private readonly List<TY> _y = new List<TY>();

        public int? FifoCapacity { get; set; }

        public IList<TX> XValues { get { lock (_x) return _x.ToArray(); } }
        public IList<TY> YValues { get { lock (_x) return _y.ToArray(); } }

        public void Append(TX x, TY y)
        {
            lock (_x)
            {
                _x.Add(x);
                _y.Add(y);
                if (FifoCapacity.HasValue && _x.Count > FifoCapacity.Value)
                {
                    _x.RemoveAt(0);
                    _y.RemoveAt(0);
                }
            }
        }

        public void Clear()
        {
            lock (_x)
            {
                _x.Clear();
                _y.Clear();
            }
        }
    }
}

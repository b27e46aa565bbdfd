/*
 * Plots four calibration measurements (GNSS heading, gyro compass, antenna baseline, height
 * difference) as stacked time graphs that share one time axis. Setting CalibrationPeriod gives all
 * four graphs the same window length, reference time and grid spacing. AddSample converts the
 * headings from radians to degrees and plots every value at the base time plus its second offset.
 * It fits the Y ranges around the first usable values and redraws all graphs. Clear resets the
 * counters and graphs for a new run, and the label formatters turn the X axis into a countdown
 * with one caption near the middle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Taltezo.Services.Conversion;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Wizards
{
    public partial class CalibrationWizardGraphs : CaldeviaUserControl
    {
        /// <summary>
        /// Fixed when the control is created and never reset, so every sample time and reference
        /// time is an offset from this one instant.
        /// </summary>
        private DateTime _baseTime = DateTime.Now;
        /// <summary>
        /// Counts samples since the last Clear; only the first sample sets the Y ranges of the
        /// heading and baseline graphs.
        /// </summary>
        private uint _sampleCount;
        private int _calibrationPeriod;
        /// <summary>
        /// The height difference is handled apart because it can be NaN: its axis is fitted to the
        /// first non-NaN value rather than to the first sample.
        /// </summary>
        private bool _baseHeightDiffGraphAxisSet;
        /// <summary>
        /// Per-graph flag telling whether the caption has already been returned in the current pass
        /// over X labels; XLabelFormatter adds entries on first use.
        /// </summary>
        private Dictionary<TimeGraph, bool> _xLabelReturned = new Dictionary<TimeGraph, bool>();

        #region Constructor(s)

        public CalibrationWizardGraphs()
        {
            // Must run first because it creates the graph fields used below.
            InitializeComponent();

            // Add label formatters
            gnssHeadingGraph.LabelFormatter = this.GnssHeadingLabelFormatter;
            gyroHeadingGraph.LabelFormatter = this.GyroHeadingLabelFormatter;
            baseLengthGraph.LabelFormatter = this.BaseLengthLabelFormatter;
            baseHeightDiffGraph.LabelFormatter = this.BaseHeightDiffLabelFormatter;
            
            // Set the color of the graph
            UpdateGraphColours(gnssHeadingGraph);
            UpdateGraphColours(gyroHeadingGraph);
            UpdateGraphColours(baseLengthGraph);
            UpdateGraphColours(baseHeightDiffGraph);

            // Set the line colour of each graph
            gnssHeadingGraph.AddGraphColor(0, CaldeviaColourTypes.ForegroundHigh);
            gyroHeadingGraph.AddGraphColor(0, CaldeviaColourTypes.ForegroundHigh);
            baseLengthGraph.AddGraphColor(0, CaldeviaColourTypes.ForegroundHigh);
            baseHeightDiffGraph.AddGraphColor(0, CaldeviaColourTypes.ForegroundHigh);
        }

        #endregion Constructor(s)

        /// <summary>
        /// Replaces the designer's fixed colours with the theme colours; the warning lines and the
        /// time marker share one colour.
        /// </summary>
        private void UpdateGraphColours(TimeGraph graph)
        {
            graph.DescriptionColor = CaldeviaColours.LabelText;
            graph.GraphBackgroundColor = CaldeviaColours.ControlBackground;
            graph.GridColor = CaldeviaColours.LightBackground;
            graph.LabelColor = CaldeviaColours.LabelText;
            graph.LowerWarningLineColor = CaldeviaColours.UnsafeBackground;
            graph.TimeMarkerColor = CaldeviaColours.UnsafeBackground;
            graph.UpperWarningLineColor = CaldeviaColours.UnsafeBackground;
        }

        /// <summary>
        /// Window lengths, reference times and grid spacing keep their old values until
        /// CalibrationPeriod is set again.
        /// </summary>
        public void Clear()
        {
            _sampleCount = 0;
            _calibrationPeriod = 0;
            _baseHeightDiffGraphAxisSet = false;

            // Reset all graphs
            gnssHeadingGraph.Reset();
            gyroHeadingGraph.Reset();
            baseLengthGraph.Reset();
            baseHeightDiffGraph.Reset();
        }

        #region Properties

        public int CalibrationPeriod
        {
            set
            {
                _calibrationPeriod = value;
                // Buffer and display both equal the period in seconds, so each graph holds exactly
                // one period of samples.
                gnssHeadingGraph.TimeWindowBuffer = gnssHeadingGraph.TimeWindowDisplay = gyroHeadingGraph.TimeWindowBuffer = gyroHeadingGraph.TimeWindowDisplay = baseLengthGraph.TimeWindowBuffer = baseLengthGraph.TimeWindowDisplay = baseHeightDiffGraph.TimeWindowBuffer = baseHeightDiffGraph.TimeWindowDisplay = _calibrationPeriod;
                // The reference time marks the end of the period; for example, a period of 120
                // puts it at base time plus 120 s, and samples at times 0 to 120 fill the window.
                gnssHeadingGraph.ReferenceTime = gyroHeadingGraph.ReferenceTime = baseLengthGraph.ReferenceTime = baseHeightDiffGraph.ReferenceTime = _baseTime.AddSeconds(_calibrationPeriod);
                // Integer division gives four vertical grid intervals: 120 gives 30, while 10
                // gives 2 and drops the remainder.
                gnssHeadingGraph.VerticalGridSpacing = gyroHeadingGraph.VerticalGridSpacing = baseLengthGraph.VerticalGridSpacing = baseHeightDiffGraph.VerticalGridSpacing = _calibrationPeriod / 4;
            }
        }

        #endregion Properties

        #region Methods

        // Add sampled data to the graphs
        public void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
        {
            gnssHeadingGraph.AddSample(Units.RadToDeg(gnssHeading), _baseTime.AddSeconds(time));
            gyroHeadingGraph.AddSample(Units.RadToDeg(gyroHeading), _baseTime.AddSeconds(time));
            baseLengthGraph.AddSample(baseLength, _baseTime.AddSeconds(time));
            baseHeightDiffGraph.AddSample(baseHeightDiff, _baseTime.AddSeconds(time));

            // Set the Y axis range around the first sample received
            if (++_sampleCount == 1)
            {
                gnssHeadingGraph.YMin = Units.RadToDeg(gnssHeading) - 0.1;
                gnssHeadingGraph.YMax = Units.RadToDeg(gnssHeading) + 0.1;
                gyroHeadingGraph.YMin = Units.RadToDeg(gyroHeading) - 0.1;
                gyroHeadingGraph.YMax = Units.RadToDeg(gyroHeading) + 0.1;
                baseLengthGraph.YMin = baseLength - 0.1;
                baseLengthGraph.YMax = baseLength + 0.1;
            }

            // Checked on every sample until a non-NaN height difference arrives, then never again
            // until Clear.
            if (!(double.IsNaN(baseHeightDiff)) && !_baseHeightDiffGraphAxisSet)
            {
                baseHeightDiffGraph.YMin = baseHeightDiff - 0.1;
                baseHeightDiffGraph.YMax = baseHeightDiff + 0.1;
                _baseHeightDiffGraphAxisSet = true;
            }

            // Every graph is refreshed at the GNSS graph's reference time, which the
            // CalibrationPeriod setter makes equal for all four graphs.
            gnssHeadingGraph.RefreshGraph(gnssHeadingGraph.ReferenceTime);
            gyroHeadingGraph.RefreshGraph(gnssHeadingGraph.ReferenceTime);
            baseLengthGraph.RefreshGraph(gnssHeadingGraph.ReferenceTime);
            baseHeightDiffGraph.RefreshGraph(gnssHeadingGraph.ReferenceTime);
        }

        private String GnssHeadingLabelFormatter(TimeGraph.LabelTypes labelType, double value)
        {
            if (labelType != TimeGraph.LabelTypes.X)
                return null;

            return XLabelFormatter(gnssHeadingGraph, value);
        }

        private String GyroHeadingLabelFormatter(TimeGraph.LabelTypes labelType, double value)
        {
            if (labelType != TimeGraph.LabelTypes.X)
                return null;

            return XLabelFormatter(gyroHeadingGraph, value);
        }

        private String BaseLengthLabelFormatter(TimeGraph.LabelTypes labelType, double value)
        {
            if (labelType != TimeGraph.LabelTypes.X)
                return null;

            return XLabelFormatter(baseLengthGraph, value);
        }

        private String BaseHeightDiffLabelFormatter(TimeGraph.LabelTypes labelType, double value)
        {
            if (labelType != TimeGraph.LabelTypes.X)
                return null;

            return XLabelFormatter(baseHeightDiffGraph, value);
        }

        /// <summary>
        /// The value is seconds along the window, and the labels count down: 0 shows the full
        /// period and the period shows "0". Only the first value within ±1 s of the midpoint gets
        /// the caption, and an end label clears the flag again. For a period of 120, values from 59
        /// to 61 qualify, but only the first of them gets the caption. Every other value returns an
        /// empty string.
        /// </summary>
        private String XLabelFormatter(TimeGraph graph, double value)
        {
            if (!_xLabelReturned.ContainsKey(graph))
                _xLabelReturned.Add(graph, false);

            if (value == 0)
            {
                _xLabelReturned[graph] = false;
                return _calibrationPeriod.ToString();
            }
            else if (value == _calibrationPeriod)
            {
                _xLabelReturned[graph] = false;
                return "0";
            }
            else if (!_xLabelReturned[graph] && value >= (_calibrationPeriod / 2.0 - 1) && value <= (_calibrationPeriod / 2.0 + 1))
            {
                _xLabelReturned[graph] = true;
                return graph.XDescription;
            }

            return "";
        }

        #endregion Methods

        #region Event handlers

        private void CalibrationWizardGraphs_Resize(object sender, EventArgs e)
        {
            // Each graph gets a quarter of the height, less a 3 px margin on each side. A height
            // of 303 gives 75 px rows with 69 px graphs at y = 3, 78, 153 and 228, the same
            // positions the designer uses.
            int height = this.Height/4;
            int margins = 3;
            gnssHeadingGraph.Location = new Point(margins, margins);
            gnssHeadingGraph.Size     = new Size(Width-margins*2, height-margins*2);

            gyroHeadingGraph.Location = new Point(margins, height+margins);
            gyroHeadingGraph.Size     = new Size(Width - margins * 2, height - margins * 2);

            baseLengthGraph.Location = new Point(margins, 2 * height + margins);
            baseLengthGraph.Size = new Size(Width - margins * 2, height - margins * 2);

            baseHeightDiffGraph.Location = new Point(margins, 3 * height + margins);
            baseHeightDiffGraph.Size = new Size(Width - margins * 2, height - margins * 2);
        }

        #endregion Event handlers

    }
}

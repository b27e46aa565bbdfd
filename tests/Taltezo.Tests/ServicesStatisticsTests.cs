/*
 * Checks StatisticQueue on timestamped samples: that samples older than its window are left out of
 * the count, average, min, max and RMS, and that peak search measures runs of samples above a
 * threshold and keeps each run's highest value. It also checks that AverageHeading reports min and
 * max around the average across north, and that a frequency distribution is scaled to bytes. Each
 * test builds its own queue, adds samples one second apart, and then queries it.
 */
using System;
using Taltezo.Services.Statistics;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesStatisticsTests
    {
        [Fact]
        public void StatisticQueueSummarisesTheSamplesInItsWindow()
        {
            var q = new StatisticQueue(0, 0, 10);
            DateTime t0 = new DateTime(2020, 1, 1, 12, 0, 0);
            // The later samples are 20 to 23 s after t0, so this one is outside the 10 s window
            // and leaves the average undisturbed.
            q.AddSample(100, t0);                       // falls out of the 10 s window
            double[] values = { 1, -1, 3, -3 };
            for (int i = 0; i < values.Length; i++)
                q.AddSample(values[i], t0.AddSeconds(20 + i));
            q.UpdateStatistics();
            Assert.Equal(4, q.SampleCount);
            Assert.Equal(0, q.Average, 9);
            Assert.Equal(-3, q.Min);
            Assert.Equal(3, q.Max);
            // The squares 1 + 1 + 9 + 9 give 20, and 20 / 4 = 5, so the RMS is √5 even though the
            // average is 0.
            Assert.Equal(Math.Sqrt(5), q.RMS, 9);
        }

        [Fact]
        public void PeakSearchMeasuresEveryExcursionAboveTheThreshold()
        {
            var q = new StatisticQueue(0, 1, 0);
            DateTime t0 = new DateTime(2020, 1, 1, 12, 0, 0);
            double[] values = { 0, 5, 5, 0, 0, 8, 8, 8, 0 };   // peaks of 2 s and 3 s
            for (int i = 0; i < values.Length; i++)
                q.AddSample(values[i], t0.AddSeconds(i));
            double peak = 0;
            // The runs are 5,5 at 1 to 2 s and 8,8,8 at 5 to 7 s; the longer run gives 3, and its
            // value 8 is returned in peak.
            Assert.Equal(3, q.FindPeakTimespanSec(1, 2, ref peak));
            Assert.Equal(8, peak);
        }

        [Fact]
        public void PeakSearchKeepsTheHighestValueOfARisingPeak()
        {
            var q = new StatisticQueue(0, 1, 0);
            DateTime t0 = new DateTime(2020, 1, 1, 12, 0, 0);
            double[] values = { 0, 3, 9, 4, 0 };
            for (int i = 0; i < values.Length; i++)
                q.AddSample(values[i], t0.AddSeconds(i));
            double peak = 0;
            // The run 3, 9, 4 at 1 to 3 s gives 3, and peak holds its highest value, 9, rather
            // than its first or last value.
            Assert.Equal(3, q.FindPeakTimespanSec(1, 2, ref peak));
            Assert.Equal(9, peak);
        }

        [Fact]
        public void AverageHeadingFindsMinAndMaxAcrossNorth()
        {
            var q = new StatisticQueue(0, 1, 0);
            DateTime t0 = new DateTime(2020, 1, 1, 12, 0, 0);
            double[] values = { 355, 5, 30 };        // average near 10
            for (int i = 0; i < values.Length; i++)
                q.AddSample(values[i], t0.AddSeconds(i));
            double sd = 0, min = 0, max = 0;
            q.AverageHeading(ref sd, ref min, ref max);
            // 355 counts as the minimum and 30 as the maximum because the headings wrap through
            // north around an average near 10°, not by plain numeric order.
            Assert.Equal(355, min);
            Assert.Equal(30, max);
        }

        [Fact]
        public void FrequencyDistributionStartsAtTheLowerLimit()
        {
            var q = new StatisticQueue(0, 1, 0);
            DateTime t0 = new DateTime(2020, 1, 1, 12, 0, 0);
            double[] values = { 11, 12, 12, 13 };
            for (int i = 0; i < values.Length; i++)
                q.AddSample(values[i], t0.AddSeconds(i));
            // The four values split 1:2:1 across three bins, scaled so the fullest bin is 255;
            // half of 255 gives 127.
            Assert.Equal(new[] { 127, 255, 127 }, q.ComputeFrequencyDistribution(3, 10, 13));
        }
    }
}

/*
 * Renders controls to bitmaps with StatusPanelTests.Draw and checks single pixels: the BarMeter
 * fill against its value, and the CompassVessel own-ship at two headings. It also checks the
 * compass heading readout for normalisation, smoothing, NaN and the north-reference switch.
 * Satellite colours are checked in the day and night colour modes. The colour mode is global, so
 * the last test sets it back to DayWhite in a finally block.
 */
using System;
using System.Drawing;
using System.Linq;
using Taltezo.HmiLib.Views.Controls;
using Taltezo.HmiLib.Views.SatelliteView;
using Taltezo.Services.Conversion;
using Taltezo.Services.SatLib;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The bar meter and the compass drawn under Xvfb, the compass heading readout, and the satellite colours of the sky plot.</summary>
    public class GaugeTests
    {
        [Fact]
        public void BarIsDrawnToItsShareOfTheMaximumAndNotAtAllBeyondIt()
        {
            // A horizontal meter of 200 × 40 px; the pixels sampled at y = 21 lie in the lower
            // half of the bar.
            using (var meter = new BarMeter { Size = new Size(200, 40) })
            {
                // The track runs from x = 8 to 192; the base colour fills the lower half of the bar (y = 20 to 22).
                int bar = CaldeviaColours.GetColour(meter.BarColour).ToArgb();
                // At 4 the fill covers x = 30 but not x = 120. At 8 it reaches x = 120. At 11,
                // beyond the maximum, not even x = 30 is filled.
                meter.BarValue = 4;
                using (Bitmap four = StatusPanelTests.Draw(meter))
                {
                    Assert.Equal(bar, four.GetPixel(30, 21).ToArgb());
                    Assert.NotEqual(bar, four.GetPixel(120, 21).ToArgb());
                }
                meter.BarValue = 8;
                using (Bitmap eight = StatusPanelTests.Draw(meter))
                    Assert.Equal(bar, eight.GetPixel(120, 21).ToArgb());
                meter.BarValue = 11;
                using (Bitmap over = StatusPanelTests.Draw(meter))
                    Assert.NotEqual(bar, over.GetPixel(30, 21).ToArgb());
            }
        }

        [Fact]
        public void AnUprightMeterAtZeroIsDrawnWithoutABar()
        {
            // An upright meter keeps its default value, so nothing should be filled at the centre
            // pixel.
            using (var meter = new BarMeter { Size = new Size(40, 200) })
            using (Bitmap empty = StatusPanelTests.Draw(meter))
                Assert.NotEqual(CaldeviaColours.GetColour(meter.BarColour).ToArgb(), empty.GetPixel(20, 100).ToArgb());
        }

        [Fact]
        public void CompassTurnsItsOwnShipAndReadsOutTheNormalisedHeadingSmoothedBelowItsLastDecimal()
        {
            // HeadingFormat "0.0" gives one decimal place, which sets the 0.1 degree threshold for
            // smoothing.
            using (var compass = new CompassVessel { ShowStaticHeadingLabel = true, HeadingFormat = "0.0", UseSmoothing = true, Size = new Size(200, 200) })
            {
                // The own-ship triangle turns with the heading: its bow half lies above the dial centre at 0 and below it at 180.
                compass.Heading = 0;
                using (Bitmap north = StatusPanelTests.Draw(compass))
                {
                    compass.Heading = Math.PI;
                    using (Bitmap south = StatusPanelTests.Draw(compass))
                    {
                        // (92, 66) is beside the bow tip at 0 (dial background, as at (30, 100)) and inside the stern at 180.
                        Assert.Equal(north.GetPixel(30, 100), north.GetPixel(92, 66));
                        Assert.NotEqual(south.GetPixel(30, 100), south.GetPixel(92, 66));
                    }
                }
                // The heading readout is the child value display named "Hdg".
                CaldeviaValueDisplay readout = compass.Controls.OfType<CaldeviaValueDisplay>().Single(d => d.ValueName == "Hdg");
                // A negative heading is wrapped into the range 0 to 2π: −π/2 becomes 1.5π, which
                // reads 270.0.
                compass.Heading = -Math.PI / 2;
                Assert.Equal(1.5 * Math.PI, compass.Heading, 9);
                Assert.Equal("270.0", readout.Value);

                compass.Heading = 1.5 * Math.PI + Units.DegToRad(0.05);     // below 0.1 degree: kept
                Assert.Equal(1.5 * Math.PI, compass.Heading, 9);
                // 0.2 degrees is above the 0.1 degree step, so the new heading is taken and the
                // readout changes.
                compass.Heading = 1.5 * Math.PI + Units.DegToRad(0.2);
                Assert.Equal("270.2", readout.Value);
                // NaN passes through unchanged rather than being wrapped.
                compass.Heading = double.NaN;
                Assert.True(double.IsNaN(compass.Heading));
            }
        }

        [Fact]
        public void CompassReadoutFollowsTheNorthReferenceWhenItIsSwitched()
        {
            using (var compass = new CompassVessel { HeadingFormat = "0.0", Size = new Size(200, 200) })
            {
                CaldeviaValueDisplay readout = compass.Controls.OfType<CaldeviaValueDisplay>().Single(d => d.ValueName == "Hdg");
                compass.Heading = Units.DegToRad(90.0);
                compass.MagneticHeading = Units.DegToRad(95.0);
                // Switching the reference alone updates the readout; no heading is set again
                // between the two checks.
                compass.UseMagneticNorth = true;
                Assert.Equal("95.0", readout.Value);
                compass.UseMagneticNorth = false;
                Assert.Equal("90.0", readout.Value);
            }
        }

        [Fact]
        public void SatelliteColourFollowsTheSystemAndTheNightMode()
        {
            try
            {
                // Day colours are fixed values in DayWhite mode.
                CaldeviaColours.SetColourMode(ColourMode.DayWhite);
                Assert.Equal(Color.DarkCyan, SatelliteColour.GetColour(SatelliteSystem.GPS));
                Assert.Equal(Color.DarkBlue, SatelliteColour.GetColour(SatelliteSystem.Glonass));
                Assert.Equal(Color.FromArgb(130, 80, 0), SatelliteColour.GetColour(SatelliteSystem.CorrSat));
                Assert.Equal(Color.DarkGray, SatelliteColour.NotTracked);
                // A system without a colour, such as Beidou, throws ArgumentException.
                Assert.Throws<ArgumentException>(() => SatelliteColour.GetColour(SatelliteSystem.Beidou));

                // At night satellites not tracked or not used take the night form of the masked colour.
                CaldeviaColours.SetColourMode(ColourMode.Night);
                Assert.Equal(CaldeviaColours.GetColour(SatelliteColour.Masked), SatelliteColour.NotTracked);
                Assert.Equal(SatelliteColour.NotTracked, SatelliteColour.NotUsed);
                Assert.NotEqual(SatelliteColour.NotTracked, SatelliteColour.Rejected);
            }
            finally
            {
                // Restores the shared colour mode so that later drawing tests see day colours.
                CaldeviaColours.SetColourMode(ColourMode.DayWhite);
            }
        }
    }
}

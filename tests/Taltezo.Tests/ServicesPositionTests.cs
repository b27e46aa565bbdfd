/*
 * Checks that latitude and longitude text is written in degrees, minutes and seconds and parses
 * back to the same degrees, that a southern UTM offset moves only the northing, and that heights
 * stay labelled and written in feet. Position format, UTM options and culture units are shared
 * static settings, so each test saves the setting it changes and restores it in a finally block to
 * keep other tests unaffected.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>Position text as the formatters write it and the parsers read it.</summary>
    public class ServicesPositionTests
    {
        [Fact]
        public void PositionFormattedAndParsedBack()
        {
            double lat = -33.8568, lon = 151.2153;
            var g = new Geog(Units.DegToRad(lat), Units.DegToRad(lon), 12.5);
            // 33.8568° splits into 33° and 0.8568 × 60 = 51.408', and 0.408 × 60 = 24.48", with
            // the negative latitude written as S.
            Assert.Equal("S 33°51'24.48\"", Position.FormatLatitude(g, 2, PositionFormat.DecimalSeconds));
            // 0.2153 × 60 = 12.918', written with four decimals, while the positive longitude
            // gives E.
            Assert.Equal("E 151°12.9180'", Position.FormatLongitude(g, 2, PositionFormat.DecimalMinutes));

            PositionFormat saved = Position.CurrentFormat;
            try
            {
                Position.SetCurrentFormat(PositionFormat.DecimalSeconds);
                // The expected value is -lat, that is 33.8568, compared to five decimal places.
                Assert.Equal(-lat, Strings.PositionToDegrees(Strings.DegreesToString(lat, false, true)), 5);
                Position.SetCurrentFormat(PositionFormat.DecimalMinutes);
                Assert.Equal(lon, Strings.PositionToDegrees(Strings.DegreesToString(lon, false, true)), 5);
            }
            finally { Position.SetCurrentFormat(saved); }
        }

        [Fact]
        public void SouthernUtmCopiedWithoutFalseNorthing()
        {
            UTMOptions saved = new UTMOptions(Position.UTMOptions);
            try
            {
                // Only FalseNorthing is set here, so the other UTM options take their default
                // values for this test.
                Position.SetUTMOptions(new UTMOptions { FalseNorthing = false });
                UTM south = new UTM(new Geog(Units.DegToRad(-33.8568), Units.DegToRad(151.2153), 0));
                // The second argument moves north and the third east, so 100 and 0 should change
                // only the northing.
                UTM moved = UTM.Offset(south, 100, 0);
                Assert.Equal(south.Northing + 100, moved.Northing, 3);
                Assert.Equal(south.Easting, moved.Easting, 3);
            }
            finally { Position.SetUTMOptions(saved); }
        }

        [Fact]
        public void HeightIsWrittenInTheUnitItIsLabelledWith()
        {
            UnitsDefinition units = ENFormat.FrameworkCulture.Units;
            DistanceUnit saved = units.ShortDistance;
            try
            {
                // Fathoms and cables are set as the short distance unit, yet the height label and
                // value stay in feet.
                foreach (DistanceUnit unit in new[] { DistanceUnit.Fathoms, DistanceUnit.Cables })
                {
                    units.ShortDistance = unit;
                    Assert.Equal("ft", Position.HeightUnit);
                    // 10 / 0.3048 = 32.808, rounded to 32.81.
                    Assert.Equal("32.81", Position.FormatHeight(10.0));    // 10 m in feet
                }
            }
            finally { units.ShortDistance = saved; }
        }
    }
}

/*
 * Checks CaldeviaCultureInfo's unit change notification and the number and speed formatting
 * helpers.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesUnitsTests
    {
        [Fact]
        public void CultureReportsUnitChangesAndWritesNumbersItsWay()
        {
            var culture = new CaldeviaCultureInfo();
            Assert.Equal(SpeedUnit.Knots, culture.Units.Speed);         // nautical by default
            object sender = null;
            int changes = 0;
            culture.UnitSystemChanged += (s, e) => { sender = s; changes++; };
            culture.Units.Speed = SpeedUnit.KilometersPerHour;
            // Setting the same unit a second time must not raise UnitSystemChanged again, and the
            // sender is the Units object, not the culture.
            culture.Units.Speed = SpeedUnit.KilometersPerHour;
            Assert.Equal(1, changes);
            Assert.Same(culture.Units, sender);

            // Grouping is written with a space and decimals with a point; text that is not a
            // number reads as NaN.
            Assert.Equal("1 234.50", ENFormat.DoubleToString(1234.5, "#,0.00"));
            Assert.Equal(0.25, ENFormat.StringToDouble("0.25"));
            Assert.True(double.IsNaN(ENFormat.StringToDouble("n/a")));
            // The input is in metres per second: 10 × 3600 / 1852 ≈ 19.44 knots, shown with one
            // decimal.
            Assert.Equal("19.4", Speed.FormatSpeed(10.0));               // 10 m/s in knots
        }
    }
}

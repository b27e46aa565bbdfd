using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>Positions through the geodesy library (the native swlibDLL stand-in) and the formatters.</summary>
    public class ServicesGeoTests
    {
        [Fact]
        public void GeographicToUtmAndBack()
        {
            var g = new Geog(Units.DegToRad(60.0), Units.DegToRad(3.0), 0);
            var utm = new UTM(g, new UTMOptions(), EllipsoidType.WGS_1984);
            Assert.True(UTM.IsValid(utm));
            Assert.Equal(500000.0, utm.Easting, 3);          // on the central meridian of zone 31
            Assert.Equal(6651411.19, utm.Northing, 1);     // 0.9996 x meridian arc to 60 N
            Assert.Equal("31N", UTM.ZoneAndSuffix(g, new UTMOptions()));

            var p = new Geog(Units.DegToRad(-33.8568), Units.DegToRad(151.2153), 0);
            UTM u = p.ToUTM(new UTMOptions(), EllipsoidType.WGS_1984);
            Assert.True(u.IsSouth);
            Geog back = u.ToGeog();
            Assert.Equal(p.Latitude, back.Latitude, 9);
            Assert.Equal(p.Longitude, back.Longitude, 9);
        }

        [Fact]
        public void PositionFormattedAndParsedBack()
        {
            double lat = -33.8568, lon = 151.2153;
            var g = new Geog(Units.DegToRad(lat), Units.DegToRad(lon), 12.5);
            Assert.Equal("S 33°51'24.48\"", Position.FormatLatitude(g, 2, PositionFormat.DecimalSeconds));
            Assert.Equal("E 151°12.9180'", Position.FormatLongitude(g, 2, PositionFormat.DecimalMinutes));

            Position.SetCurrentFormat(PositionFormat.DecimalSeconds);
            Assert.Equal(-lat, Strings.PositionToDegrees(Strings.DegreesToString(lat, false, true)), 5);
            Position.SetCurrentFormat(PositionFormat.DecimalMinutes);
            Assert.Equal(lon, Strings.PositionToDegrees(Strings.DegreesToString(lon, false, true)), 5);
        }
    }
}

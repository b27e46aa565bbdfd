/*
 * Checks the geodesy library against known answers: a UTM projection and its inverse, the direct
 * and inverse geodesic on WGS 84, an ED50 datum shift, an ECEF round trip, and the ellipsoid
 * factory. All angles are radians, built with the Deg factor.
 */
using System;
using Taltezo.Services.GeoLib;
using Taltezo.Services.GeoLib.Calculations;
using Xunit;

namespace Taltezo.Tests
{
    public class NativeGeocalcTests
    {
        const double Deg = Math.PI / 180;

        [Fact]
        public void NorwegianPositionGoesToZone32AndBack()
        {
            Geog g = new Geog(60 * Deg, 5 * Deg, 0);
            UTM utm = new UTM(g, new UTMOptions(), EllipsoidType.WGS_1984);

            // By the plain six-degree rule, 5° E falls in zone 31 with central meridian 3°.
            // Between 56° and 64° N, however, zone 32 is widened west to 3° E, so the expected
            // central meridian is 9°.
            Assert.Equal(9 * Deg, utm.CentralMeridian, 12);
            Assert.Equal(6658157.2, utm.Northing, 1);
            Geog back = utm.ToGeog();
            Assert.Equal(g.Latitude, back.Latitude, 8);
            Assert.Equal(g.Longitude, back.Longitude, 8);
        }

        [Fact]
        public void GeodesicBetweenFlindersPeakAndBuninyong()
        {
            // Vincenty's published example: 54 972.271 m at 306 deg 52' 05.37".
            Geog flinders = new Geog(-(37 + 57 / 60.0 + 3.7203 / 3600) * Deg, (144 + 25 / 60.0 + 29.5244 / 3600) * Deg, 0);
            // Degrees, minutes and seconds are summed into degrees before scaling to radians, and
            // the southern latitudes are negated.
            Geog buninyong = new Geog(-(37 + 39 / 60.0 + 10.1561 / 3600) * Deg, (143 + 55 / 60.0 + 35.3839 / 3600) * Deg, 0);
            ConformalSphere calc = new ConformalSphere();
            double azimuth, elevation, distance;

            Assert.Equal(GeocalcResult.Success, calc.AzElDist(flinders, buninyong, EllipsoidType.WGS_1984, out azimuth, out elevation, out distance, true));
            Assert.Equal(54972.271, distance, 3);
            Assert.Equal((306 + 52 / 60.0 + 5.37 / 3600) * Deg, azimuth, 6);

            Geog moved;
            // Moving from the first point along the found azimuth for the found distance must land
            // on the second point, to 9 decimals of a radian, about 6 mm on the ground.
            Assert.Equal(GeocalcResult.Success, calc.MovePoint(flinders, azimuth, 0, distance, EllipsoidType.WGS_1984, out moved, true));
            Assert.Equal(buninyong.Latitude, moved.Latitude, 9);
            Assert.Equal(buninyong.Longitude, moved.Longitude, 9);
        }

        [Fact]
        public void DatumShiftAndEcefGoThereAndBack()
        {
            Geog wgs = new Geog(58 * Deg, 2 * Deg, 30);
            Geog ed50 = Geocalc.Transform(wgs, DatumShiftType.WGS84_TO_ED50);
            // The latitude change in degrees, times about 111 km per degree, gives the northward
            // shift in metres, which is expected to lie between 50 and 150.
            Assert.InRange((ed50.Latitude - wgs.Latitude) / Deg * 111000, 50, 150);
            Geog back = Geocalc.Transform(ed50, DatumShiftType.ED50_TO_WGS84);
            Assert.Equal(wgs.Latitude, back.Latitude, 10);
            Assert.Equal(wgs.Altitude, back.Altitude, 3);

            Ecef ecef = new Ecef(wgs);
            Assert.Equal(wgs.Longitude, ecef.ToGeog(EllipsoidType.WGS_1984).Longitude, 12);
            Assert.Equal(30, ecef.ToGeog(EllipsoidType.WGS_1984).Altitude, 4);
        }

        [Fact]
        public void UnknownEllipsoidIsRefused()
        {
            // A cast from 40 must make the factory throw ArgumentException rather than return an
            // ellipsoid.
            Assert.Throws<ArgumentException>(() => EllipsoidFactory.GetEllipsoid((EllipsoidType)40));
            Assert.Equal(6378388, EllipsoidFactory.GetEllipsoid(EllipsoidType.INTERNATIONAL_1924).SemiMajorAxis);
        }
    }
}

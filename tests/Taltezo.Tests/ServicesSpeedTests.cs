/*
 * Checks that SmoothSpeed averages velocity samples inside its age window into speed and course
 * over ground and their components along and across the heading, and that its ETE gives no arrival
 * when the speed is too low.
 */
using System;
using Taltezo.Services.Calculations;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.GeoLib.Calculations;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesSpeedTests
    {
        [Fact]
        public void SpeedOverGroundIsAveragedOverTheAgeWindow()
        {
            var speed = new SmoothSpeed(new Loxodrome(), 10, 25, 20);
            double now = GPSTime.GPSNow;                        // time tags are GPS seconds
            // Trim(now) should drop this sample because it is older than the window.
            speed.Update(new Cart(10, 0, 0), 0, now - 30);      // older than the 20 s window
            speed.Update(new Cart(2, 2, 0), Math.PI / 4, now - 1);
            speed.Update(new Cart(4, 4, 0), Math.PI / 4, now);
            speed.Trim(now);
            Assert.Equal(2, speed.HistoryLength);
            // The two kept velocities (2,2) and (4,4) average to (3,3), whose length is √18 ≈
            // 4.243 and whose direction is π/4.
            Assert.Equal(Math.Sqrt(18), speed.SOG, 9);
            Assert.Equal(Math.PI / 4, speed.COG, 9);
            Assert.Equal(Math.Sqrt(18), speed.SL, 9);        // all of it along the ship
            Assert.Equal(0, speed.ST, 9);
        }

        [Fact]
        public void EteBelowTheSpeedLimitIsNeverReached()
        {
            var speed = new SmoothSpeed(new Loxodrome());
            // Speed 0.01 is below the 0.1 limit, so the ETE result is double.MaxValue and onCourse
            // comes back false.
            speed.Update(new Cart(0.01, 0, 0), 0, GPSTime.GPSNow);   // below the 0.1 ETE limit
            bool onCourse;
            double ete = speed.ETE(new Geog(Units.DegToRad(59), Units.DegToRad(10), 0),
                new Geog(Units.DegToRad(60), Units.DegToRad(10), 0), out onCourse);
            Assert.Equal(double.MaxValue, ete);
            Assert.False(onCourse);
        }
    }
}

using System;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class TargetDistanceTests
    {
        [Fact]
        public void DistanceAndBearingRunFromTheOwnMonitoringPointToTheTarget()
        {
            double lat = 60.0 * Math.PI / 180, lon = 5.0 * Math.PI / 180;
            OwnVesselTarget own = new OwnVesselTarget(new Mmsi(257000000));
            own.SetPosition(new Geog(lat, lon, 0), 1000);
            own.Heading = Math.PI / 2;
            // The bow point lies 50 m ahead of the reference point: with the ship heading east it
            // is 50 m east of the position.
            MonitoringPoint reference = new MonitoringPoint(MonitoringPointID.NavRefPoint, "NRP", new Cart(0, 0, 0));
            MonitoringPoint bow = new MonitoringPoint(MonitoringPointID.MP1, "Bow", new Cart(50, 0, 0));
            own.AddMonitoringPoint(reference);
            own.AddMonitoringPoint(bow);
            own.SelectedReferencePoint = reference;
            own.SelectedMonitoringPoint = bow;

            // A mark 250 m east of the own position: 200 m from the bow.
            UserdefinedTarget mark = new UserdefinedTarget(new Mmsi(1));
            double primeVertical = 6378137.0 / Math.Sqrt(1 - 0.00669437999014 * Math.Pow(Math.Sin(lat), 2));
            mark.SetPosition(new Geog(lat, lon + 250.0 / (primeVertical * Math.Cos(lat)), 0), 1000);
            mark.Name = "Mark";

            double distance, bearing;
            string name;
            Assert.True(TargetCalc.CalcDTandBT(own, mark, 1.0, true, out distance, out bearing, out name));
            Assert.InRange(distance, 199.5, 200.5);
            Assert.Equal(90.0, bearing * 180 / Math.PI, 0);
            Assert.Equal("Bow to Mark", name);

            // Relative to the heading the mark is dead ahead; below the low limit nothing is given.
            TargetCalc.CalcDTandBT(own, mark, 1.0, false, out distance, out bearing, out name);
            Assert.Equal(0.0, Math.Sin(bearing), 2);
            TargetCalc.CalcDTandBT(own, mark, 500.0, true, out distance, out bearing, out name);
            Assert.True(double.IsNaN(distance));
        }
    }
}

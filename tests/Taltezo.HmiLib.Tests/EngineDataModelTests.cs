/*
 * Builds a system PVT record from the data pool by hand and passes it to PosIntegrityData.Update.
 * The test then checks how position, fix age, integrity status, sensor status and constellation
 * flags are mapped. A second update on the same instance checks that an invalid position becomes
 * NaN and that an integrity alarm comes through.
 */
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.Services.AppFramework;
using Taltezo.Services.DataStructures.DapNavEngine;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class EngineDataModelTests
    {
        [Fact]
        public void SystemSolutionFromTheDataPoolBecomesThePositionIntegrity()
        {
            // According to the assertions below, position flags 2 | 64 set GPS and DGPS but not
            // Glonass.
            SxSystemPVT pvt = new SxSystemPVT
            {
                bValidPosition = true,
                dFixTime = 1000.5,
                dLastValidGnssFix = 998.0,
                uiPositionFlags = 2u | 64u,
                fEPE2D = 1.5f,
                IntegrityFlag = SxIntFlag.Warning,
                StatusPosVel = SxSystemStatusFlag.Reduced
            };
            pvt.Position.lat = 1.0;
            pvt.Position.lon = 0.2;
            pvt.Position.hgt = 12.0;
            pvt.HErrorEll.fMaxStd = 2.0f;
            pvt.HErrorEll.fMinStd = 1.0f;

            PosIntegrityData integrity = new PosIntegrityData();
            Assert.True(integrity.Update(pvt));

            Assert.Equal(1.0, integrity.Position.Latitude, 9);
            Assert.Equal(12.0, integrity.Position.Altitude, 9);
            // The fix age is fix time minus last valid GNSS fix: 1000.5 − 998.0 = 2.5.
            Assert.Equal(2.5, integrity.GNSSFixAge, 9);
            // A Warning integrity flag maps to Caution, and Reduced position/velocity status maps
            // to Reduced.
            Assert.Equal(SystemStatus.Caution, integrity.IntegrityStatus);
            Assert.Equal(SensorStatus.Reduced, integrity.PVTSensorStatus);
            Assert.True(integrity.GPS && integrity.DGPS && !integrity.Glonass);

            // An invalid position is kept as an unknown one, and the integrity alarm comes through.
            pvt.bValidPosition = false;
            pvt.IntegrityFlag = SxIntFlag.Alarm;
            // This update reuses the same instance, so the NaN latitude shows that the earlier
            // valid position was replaced.
            integrity.Update(pvt);
            Assert.True(double.IsNaN(integrity.Position.Latitude));
            Assert.Equal(SystemStatus.Unsafe, integrity.IntegrityStatus);
        }
    }
}

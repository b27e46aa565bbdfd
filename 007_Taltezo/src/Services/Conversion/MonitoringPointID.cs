/*
 * Monitoring point IDs fixed from 0 to 14, with MP1 to MP8 taking 6 to 13 and Unknown 14.
 */
namespace Taltezo.Services.Conversion
{
  public enum MonitoringPointID
  {
    Origin = 0,
    Antenna = 1,
    Antenna2 = 2,
    AntennaC = 3,
    NavRefPoint = 4,
    IMU = 5,
    MP1 = 6,
    MP2 = 7,
    MP3 = 8,
    MP4 = 9,
    MP5 = 10,
    MP6 = 11,
    MP7 = 12,
    MP8 = 13,
    Unknown = 14,

  }
}

/*
 * Interval choices: AsAutonomous is 0, TenMin to TwoSec are 1 to 9, Shorter is 10 and Longer is
 * 11.
 */
namespace Taltezo.Services.Ais
{
  public enum ReportingInterval : int
  {
    AsAutonomous = 0,
    TenMin,
    SixMin,
    ThreeMin,
    OneMin,
    ThirtySec,
    FifteenSec,
    TenSec,
    FiveSec,
    TwoSec,
    Shorter,
    Longer,
  }
}

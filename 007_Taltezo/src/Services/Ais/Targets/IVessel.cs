using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais.Targets
{
  /// <summary>
  /// This interface is shared between AIS class- and class B vessels. Allows us to
  /// abstract away the class A / class B vessel difference in the GUI and related code.
  /// </summary>
  public interface IVessel
  {
    //These three are needed to calculate the alarms, eta, etc. If either is missing, there's nothing to work with, so we won't know about the vessel.
    double SpeedOverGround { get; }
    /// <summary>
    /// Units of course and speed are not fixed here; check the implementation before mixing them
    /// with the radian-based geodetic calculations.
    /// </summary>
    double CourseOverGround { get; }
    Geog Position { get; }
  }
}

namespace Taltezo.Services.GeoLib
{
  /// <summary>
  /// Success is zero; callers check for it before using out values.
  /// </summary>
  public enum GeocalcResult
  {

    /// <summary>
    /// Good result, known solution ("antipodal points") where Direct task is returning duplicates.
    /// </summary>
    Success = 0,

    /// <summary>
    /// Illegal input parameters, either in geographic coordinates or internal or auxillary variables.
    /// </summary>
    IllegalInput,

    /// <summary>
    /// Arithmentic operation error caused by dival by zero.
    /// </summary>
    DivideByZero,

    /// <summary>
    /// Input parameters seem not to be illegal, but can not be used as proper input. (.. but see below).
    /// </summary>
    SuspiciousInput,

    /// <summary>
    /// Result thought to be as accurate as ±26.6 mm.
    /// Which is degrading to ±65.8 mm calculated over the ±2500 m lengths. 
    /// </summary>
    DegradedAccuracy,

    /// <summary>
    /// Method not capable of calculating azimuth from points of defined equal longitudes.
    /// </summary>
    LongitudeUndefined,

    /// <summary>
    /// Integers passed in method GeocalcMethods. are not relating to anything ..the underlaying framework should be considered.
    /// </summary>
    EllipsoidUnknown,

    /// <summary>
    /// Numerically unable to converge to any known solution.
    /// </summary>
    NoConvergence
  }
}

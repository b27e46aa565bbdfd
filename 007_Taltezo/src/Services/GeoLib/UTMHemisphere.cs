using System;

namespace Taltezo.Services.GeoLib
{
  /// <summary>
  /// Enum used to specify the hemisphere used
  /// </summary>
  public enum UTMHemisphere
  {
    /// <summary>
    /// Unknown is zero and therefore the default.
    /// </summary>
    Unknown,
    Northern,
    Southern
  }
}

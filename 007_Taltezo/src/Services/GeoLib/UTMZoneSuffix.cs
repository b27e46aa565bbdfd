using System;

namespace Taltezo.Services.GeoLib
{
  /// <summary>
  /// Enum used to specify the UTM zone suffix, either none, hemisphere or belt.
  /// </summary>
  public enum UTMZoneSuffix
  {
    /// <summary>
    /// None is the default.
    /// </summary>
    None,           // No zone/belt extension
    Hemisphere,     // N/S zone extension
    Belt            // Belt/band extension
  }
}

namespace Taltezo.Services.GeoLib
{
  public enum UtmZoneMode
  {
    /// <summary>
    /// Normal UTM zoning. A border zone converts to the most popular zone
    /// </summary>
    AutoExtended = 0,
    
    /// <summary>
    /// Normal UTM zoning. A border zone may change between the neighbouring zones.
    /// </summary>
    Auto = 1,
        
    /// <summary>
    /// A zone offset may be specified by the user to produce a relative user defined
    /// UTM grid, e.g. ship-based UTM grid. This may produce coordinate values which are
    /// garbage in any absolute sense.
    /// </summary>
    Manual = 2,

    /// <summary>
    /// The last value, apart from the three zoning modes.
    /// </summary>
    CONSISTENCY_CHECK = 3,
    /// <summary>
    /// The zone follows from the central meridian nearest to the position.
    /// </summary>
    CM = 4,
    /// <summary>
    /// Universal Polar Stereographic, for the polar regions outside the UTM zones.
    /// </summary>
    UPS = 5,
  }
}

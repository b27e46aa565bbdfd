namespace Taltezo.Services.GeoLib
{
  /// <summary>
  /// Ellipsoid definitions, values as retreived from Catia from NMA (Statens Kartverk).
  /// Facit version 4.0.52 is calculating correct distances for all of theese ellipsoids.
  /// </summary>
  public enum EllipsoidType
  {
    /// <summary>
    /// Some members share values: WGS_1984 and WGS84 are both 1, INTERNATIONAL_1924 and ED_50 are
    /// both 3, so ToString and switch statements cannot tell them apart.
    /// </summary>
    UNKNOWN = -1,

    /// <summary>
    /// Reserved for TalteZo default selection.
    /// </summary>
    DEFAULT = 0, 
    WGS_1984 = 1,
    WGS84 = 1,
    HAYFORD_1910 = 2,
    INTERNATIONAL_1924 = 3,
    ED_50 = 3,
    NORSK_MODIFISERT_BESSEL = 4,
    CLARKE_1866 = 5,
    AIRY_1830 = 6,
    MODIFIED_AIRY = 7,
    AUSTRALIAN_NATIONAL = 8,
    BESSEL_1841 = 9,
    BESSEL_1841_NAMIBIA = 10,
    CLARKE_1880 = 11,
    EVEREST_BRUNEI = 12,
    EVEREST_1830 = 13,
    EVEREST_1956 = 14,
    EVEREST_1948 = 15,
    EVEREST_1969 = 16,
    FISCHER_1960 = 17,
    MODIFIED_FISCHER_1966 = 18,
    FISCHER_1968 = 19,
    GRS_1967 = 20,
    GRS_1980 = 21,
    HELMERT_1906 = 22,
    HOUGH = 23,
    KRASSOVSKY = 24,
    SOUTH_AMERICAN_1969 = 25,
    WGS_1960 = 26,
    WGS_1966 = 27,
    WGS_1972 = 28,
    /// <summary>
    /// The last value, 29, which marks the end of the list.
    /// </summary>
    CONSISTENCY_CHECK = 29
  }
}

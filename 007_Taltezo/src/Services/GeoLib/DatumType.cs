namespace Taltezo.Services.GeoLib
{
  /// <summary>
  /// Unknown is -1, so the default value of zero is Default, not Unknown.
  /// </summary>
  public enum DatumType
  {
    Unknown = -1,
    Default,
    WGS84,
    ED50,
    ED50_NSEA,
    ED87,
    NAD27,
    MINNA,
    ARATU_BAHIA,
    ARATU_CAMPOS,
    ARATU_ES,
    ARATU_SANTOS,
    SIRGAS2000,
    CONSISTENCY_CHECK,
    // Datums that the configuration can choose for output; they follow CONSISTENCY_CHECK so that
    // its value still matches the native library.
    PZ90,
    AGD84,
    ainABC,
    ainCLL,
    ainDGR,
    ainJKL,
    ainM02,
    ainSGL,
    ainUSA
  }
}

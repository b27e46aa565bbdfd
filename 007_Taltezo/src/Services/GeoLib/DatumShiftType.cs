/*
 * Datum shift directions. WGS84_TO_NAD27 is 0 and each later member is one higher, so
 * CONSISTENCY_CHECK is 20 and NoShift is 21.
 */
namespace Taltezo.Services.GeoLib
{
  public enum DatumShiftType
  {
    WGS84_TO_NAD27 = 0,
    NAD27_TO_WGS84,
    WGS84_TO_ED50,
    WGS84_TO_ED87,
    ED50_TO_WGS84,
    ED50_TO_ED87,
    ED87_TO_WGS84,
    ED87_TO_ED50,
    WGS84_TO_MINNA,
    MINNA_TO_WGS84,
    WGS84_TO_ARATU_BAHIA,
    ARATU_BAHIA_TO_WGS84,
    WGS84_TO_ARATU_CAMPOS,
    ARATU_CAMPOS_TO_WGS84,
    WGS84_TO_ARATU_ES,
    ARATU_ES_TO_WGS84,
    WGS84_TO_ARATU_SANTOS,
    ARATU_SANTOS_TO_WGS84,
    WGS84_TO_SIRGAS2000,
    SIRGAS2000_TO_WGS84,
    /// <summary>
    /// Adding a member above this line shifts the numbers of CONSISTENCY_CHECK and NoShift.
    /// </summary>
    CONSISTENCY_CHECK,
    NoShift,
  }
}

/*
 * Numeric type codes from FNONE 0 to FDOUBLE 7, each assigned explicitly.
 */
namespace Taltezo.Services.Conversion
{
  public enum DataType
  {
    FNONE = 0,
    FI8 = 1,
    FI16 = 2,
    FI32 = 3,
    FFLOAT = 4,
    FBYTE = 5,
    FWORD = 6,
    FDOUBLE = 7
  }
}

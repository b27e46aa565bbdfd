/*
 * Format codes in which each value is a distinct bit from 0x1 to 0x8, and NONE is 0.
 */
namespace Taltezo.Services.MRU
{
  public enum MRU5DataFormat
  {
    NONE = 0x0000, MRUBIN = 0x0001, EM3000 = 0x0002, SPBIN22 = 0x0004, SPBIN3 = 0x0008
  }
}

/*
 * Two accuracy levels, with Low stored as 0 and High as 1.
 */
namespace Taltezo.Services.Ais
{
  public enum PositionAccuracy : int
  {
    Low = 0,
    High,
  }
}

/*
 * Where a position comes from, numbered from Internal 0 to Supplied 4.
 */
namespace Taltezo.Services.Ais
{
  public enum PositionSource : int
  {
    Internal = 0,
    External,
    Surveyed,
    None,
    Supplied,
  }
}

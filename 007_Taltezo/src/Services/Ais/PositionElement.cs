/*
 * Selects one coordinate component: Latitude 0, Longitude 1, Height 2.
 */
namespace Taltezo.Services.Ais
{
  public enum PositionElement : int
  {
    Latitude = 0,
    Longitude,
    Height,
  }
}

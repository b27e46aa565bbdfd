/*
 * Timing source: External 0, Internal 1, None 2.
 */
namespace Taltezo.Services.Ais
{
  public enum TimingSource : int
  {
    External = 0,
    Internal,
    None
  }
}

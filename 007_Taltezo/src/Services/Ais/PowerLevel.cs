/*
 * Two power settings, with High as 0 and Low as 1.
 */
namespace Taltezo.Services.Ais
{
  public enum PowerLevel : int
  {
    High = 0,
    Low,
  }
}

/*
 * The same two values as PowerLevel: High is 0 and Low is 1.
 */
namespace Taltezo.Services.Ais
{
  public enum PwrLevel : int
  {
    High = 0,
    Low,
  }
}

/*
 * Two priorities numbered from 1, so High is 1 and Low is 2, and the default value 0 matches
 * neither.
 */
namespace Taltezo.Services.Ais
{
  public enum Priority : int
  {
    High = 1,
    Low,
  }
}

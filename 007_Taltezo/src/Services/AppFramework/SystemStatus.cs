/*
 * Overall state: Safe 0, Caution 1, Unsafe 2, Unknown 3.
 */
namespace Taltezo.Services.AppFramework
{
  public enum SystemStatus
  {
    Safe,
    Caution,
    Unsafe,
    Unknown
  }
}

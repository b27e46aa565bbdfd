/*
 * Sensor states with implicit values, from Invalid 0 to Disabled 5.
 */
namespace Taltezo.Services.AppFramework
{
  public enum SensorStatus
  {
    Invalid,
    Reduced,
    Normal,
    Unknown,
    NotAvailable,
    Disabled
  }
}

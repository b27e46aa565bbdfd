/*
 * Severity in numeric order, from Unknown 0 to Emergency 4, so values can be compared.
 */
namespace Taltezo.Services.AppFramework.Events
{
  public enum EventSeverity
  {
    Unknown = 0,
    Info = 1, 
    Warning= 2,
    Alarm= 3,
    Emergency= 4
  }
}

/*
 * Kind of event report, with fixed values Activation 0 to Acknowledge 3.
 */
namespace Taltezo.Services.AppFramework.Events
{
  public enum EventCategory
  {
    Activation = 0,
    Deactivation = 1,
    Once = 2,
    Acknowledge = 3
  }   
}

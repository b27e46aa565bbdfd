/*
 * Configuration scope: System 0, User 1, Application 2, Custom 3.
 */
namespace Taltezo.Services.Configuration
{
  public enum ConfigurationType
  {
    System,
    User,
    Application,
    Custom
  }
}

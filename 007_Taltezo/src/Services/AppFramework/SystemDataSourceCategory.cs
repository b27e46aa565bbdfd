/*
 * Kind of data source, from Normal 0 to KSXServices 4.
 */
namespace Taltezo.Services.AppFramework
{
  public enum SystemDataSourceCategory
  {
    Normal,
    Replay,
    Simulation,
    Debug,
    KSXServices
  }
}

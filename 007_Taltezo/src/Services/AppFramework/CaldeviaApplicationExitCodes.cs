/*
 * Process exit codes: NORMAL 0, ERROR 1 and STOP 0x100 (256).
 */
namespace Taltezo.Services.AppFramework
{
  public enum CaldeviaApplicationExitCodes : int
  {
    NORMAL = 0x000, ERROR = 0x0001, STOP=0x100
  }
}

/*
 * Synchronisation state, from UtcDirect 0 to NoVdlSyncRef 4.
 */
namespace Taltezo.Services.Ais
{
  public enum SyncState : int
  {
    UtcDirect = 0,
    UtcIndirect,
    SyncWithBs,
    Semaphore,
    NoVdlSyncRef,
  }
}

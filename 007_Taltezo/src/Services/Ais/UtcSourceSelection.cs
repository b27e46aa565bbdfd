/*
 * UTC source choices numbered 0 to 5, with X as 4 and Z as 5.
 */
namespace Taltezo.Services.Ais
{
  public enum UtcSourceSelection : int
  {
    External = 0,
    Internal,
    ExternalWithUtcFallback,
    InternalWithUtcFallback,
    X,
    Z,
  }
}

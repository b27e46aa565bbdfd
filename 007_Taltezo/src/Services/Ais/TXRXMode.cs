/*
 * Three transmit and receive mode combinations, numbered 0 to 2.
 */
namespace Taltezo.Services.Ais
{
  public enum TXRXMode : int
  {
    TXABRXAB = 0,
    TXARXAB,
    TXBRXAB,
  }
}

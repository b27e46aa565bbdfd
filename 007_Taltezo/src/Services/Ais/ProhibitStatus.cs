/*
 * Outcome codes: Success is 0 and the four failure reasons are 1 to 4.
 */
namespace Taltezo.Services.Ais
{
  public enum ProhibitStatus : int
  {
    Success = 0,
    FailInternalReservation,
    FailNotAllowed,
    FailDisabledChannel,
    FailInvalidTsp,
  }
}

/*
 * Decodes message type 11 through the VdlMsg4 decoder, passing 11 as its message ID.
 */
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais {
  public class VdlMsg11:VdlMsg4 {
    public VdlMsg11(NmeaSentence s) : base(s, 11) {
    }
  }
}

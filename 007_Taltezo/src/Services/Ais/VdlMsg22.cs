/*
 * Decodes an AIS message 22 payload into channel numbers, channel modes, transmit power, either a
 * pair of area corners or a pair of destination MMSIs, bandwidth flags and a transitional zone
 * size. The constructor records the sentence's common fields and decodes only when the sentence is
 * complete. ProcessMessage then reads every field in wire order through the small Get helpers.
 * Each helper pulls a fixed bit width from vdlmsg and advances the shared bitsandbytes cursor. The
 * properties only expose what that pass stored, and Reset returns every field to its default.
 */
using Taltezo.Services.Nmea;
using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais {
  public class VdlMsg22 : AisMessage {

    public enum ChannelMode {Tx, Rx, TxRx, Unknown};

    /// <summary>
    /// -1 marks a channel number that has not been decoded.
    /// </summary>
    int channel_a = -1;
    int channel_b = -1;
    ChannelMode mode_a = ChannelMode.Unknown;
    ChannelMode mode_b = ChannelMode.Unknown;
    bool power;
    /// <summary>
    /// Corners hold radians. Until an unaddressed message is decoded, they carry the out-of-range
    /// sentinel of 91 degrees latitude and 181 degrees longitude.
    /// </summary>
    Geog topright;
    Geog bottomleft;
    uint address1;
    uint address2;
    bool addressed;
    bool bandwidth12khz_a, bandwidth12khz_b;
    byte transitional_size = 0;
    public VdlMsg22(NmeaSentence s) {
      SetCommonFields(s, 22);
      if (Complete == true)
        Decode();
    }

    public override void Reset() {
      channel_a = -1;
      channel_b = -1;
      mode_a = ChannelMode.Unknown;
      mode_b = ChannelMode.Unknown;
      power = false;
      bottomleft = new Geog(Conversion.Units.DegToRad(91), Conversion.Units.DegToRad(181), 0.0);
      topright = new Geog(Conversion.Units.DegToRad(91), Conversion.Units.DegToRad(181), 0.0);
      addressed = true;
      address1 = 0;
      address2 = 0;
      bandwidth12khz_a = false;
      bandwidth12khz_b = false;
      transitional_size = 0;
    }
    protected override bool ProcessMessage() {
      // Payloads with fewer than 21 elements are rejected before any bits are read.
      if (vdlmsg.Length < 21) return (false);
      VdlMessage.bitsandbytes bits = new VdlMessage.bitsandbytes();
      // The reads must stay in this order. Each call starts where the previous one stopped, so
      // moving or dropping one shifts every later field.
      GetVDLMsgID(ref bits);
      GetRepeatIndicator(ref bits);
      GetSourceMMSI(ref bits);
      GetSpare(ref bits, 2);
      channel_a = GetChannelNumber(ref bits);
      channel_b = GetChannelNumber(ref bits);
      byte m = GetChannelMode(ref bits);
      // Example: mode 1 gives channel A TxRx and channel B Rx, while the values 3 to 15 leave both
      // Unknown.
      switch (m) {
        case 0:
          mode_a = ChannelMode.TxRx;
          mode_b = ChannelMode.TxRx;
          break;
        case 1:
          mode_a = ChannelMode.TxRx;
          mode_b = ChannelMode.Rx;
          break;
        case 2:
          mode_a = ChannelMode.Rx;
          mode_b = ChannelMode.TxRx;
          break;
        default:
          mode_a = ChannelMode.Unknown;
          mode_b = ChannelMode.Unknown;
          break;
      }
      power = GetBit(ref bits);
      int e_lon = GetLongitude(ref bits);
      int n_lat = GetLatitude(ref bits);
      int e_lon2 = GetLongitude(ref bits);
      int n_lat2 = GetLatitude(ref bits);
      addressed = GetBit(ref bits);
      // The same 70 bits carry either two destination MMSIs or two area corners, chosen by the
      // addressed flag that follows them.
      if (addressed == true) {
        // An MMSI is the 18-bit longitude field followed by the top 12 bits of the 17-bit latitude
        // field, 30 bits in all. For example, e_lon 1 and n_lat 32 give (1 << 12) | 1 = 4097.
        address1 = (uint)((e_lon << 12) | (n_lat >> 5));
        address2 = (uint)((e_lon2 << 12) | (n_lat2 >> 5));
        // The corners get the sentinel here because their bits were used as addresses.
        topright = new Geog(Conversion.Units.DegToRad(91), Conversion.Units.DegToRad(181), 0.0);
        bottomleft = new Geog(Conversion.Units.DegToRad(91), Conversion.Units.DegToRad(181), 0.0);
      }
      else {
        this.address1 = 0;
        this.address2 = 0;
        // The corners are two's complement (18-bit longitude, 17-bit latitude); the shifts
        // sign-extend them, so western and southern corners come out negative.
        topright = new Geog(ToRadians(n_lat << 15 >> 15), ToRadians(e_lon << 14 >> 14), 0.0);
        // The second coordinate pair becomes the bottom-left corner, decoded the same way as the
        // first.
        bottomleft = new Geog(ToRadians(n_lat2 << 15 >> 15), ToRadians(e_lon2 << 14 >> 14), 0.0);
      }
      this.bandwidth12khz_a = GetBit(ref bits);
      this.bandwidth12khz_b = GetBit(ref bits);
      transitional_size = GetTransitionalZoneSize(ref bits);
      // The trailing 23 spare bits are consumed but not kept.
      GetSpare(ref bits, 23);
      return (true);
    }

    double ToRadians(int val) {
      // Positions are in 1/600 degree. For example, 3000 gives 5 degrees (about 0.0873 radians),
      // and -600 gives -1 degree.
      return (Conversion.Units.DegToRad((double)val / 600.0));
    }
    /** 
	   * Gets channel number
	   */
    protected int GetChannelNumber(ref VdlMessage.bitsandbytes bab) {
      // Channel numbers are 12-bit unsigned values, from 0 to 4095.
      int val = 0;
      bab = VdlMessage.breakbyte(vdlmsg, ref val, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);
      return (val);
    }
    protected byte GetChannelMode(ref VdlMessage.bitsandbytes bab) {
      int val = 0;
      bab = VdlMessage.breakbyte(vdlmsg, ref val, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
      return ((byte)(val & 255));
    }
    protected bool GetBit(ref VdlMessage.bitsandbytes bab) {
      int val = 0;
      bab = VdlMessage.breakbyte(vdlmsg, ref val, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
      // Only a 1 bit yields true.
      return (val == 1);
    }
    protected int GetLongitude(ref VdlMessage.bitsandbytes bab) {
      int val = 0;
      // The 18 bits are returned unsigned; ProcessMessage sign-extends them when they are used as
      // a coordinate.
      bab = VdlMessage.breakbyte(vdlmsg, ref val, 0, 18, bab.ucCurrentPos, bab.ucCurrentByte);
      return (val);
    }
    protected int GetLatitude(ref VdlMessage.bitsandbytes bab) {
      int val = 0;
      bab = VdlMessage.breakbyte(vdlmsg, ref val, 0, 17, bab.ucCurrentPos, bab.ucCurrentByte);
      return (val);
    }
    protected byte GetTransitionalZoneSize(ref VdlMessage.bitsandbytes bab) {
      int val = 0;
      bab = VdlMessage.breakbyte(vdlmsg, ref val, 0, 3, bab.ucCurrentPos, bab.ucCurrentByte);
      return ((byte)(val & 255));
    }

    public int ChannelA { get { return (channel_a); } }
    public int ChannelB { get { return (channel_b); } }
    public ChannelMode ChannelModeA { get { return (mode_a); } }
    public ChannelMode ChannelModeB { get { return (mode_b); } }

    public bool HighPower { get { return (power); } }
    public Geog TopRightArea { get { return (topright); } }
    public Geog BottomLeftArea { get { return (bottomleft); } }
    public bool AddressedMessage { get { return (addressed); } }
    public uint FirstDestinationMMSI { get { return address1; } }
    public uint SecondDestinationMMSI { get { return address2; } }
    public bool ChannelABandwidth12kHz { get { return (bandwidth12khz_a); } }
    public bool ChannelBBandwidth12kHz { get { return (bandwidth12khz_b); } }
    public byte TransitionalZoneSize { get { return (transitional_size); } }
  }
}

using
System;

namespace Taltezo.Services.MRU {
#region Mru5pProtocols

/// <summary>
/// Selects the output protocol on the serial port. Zero turns output off.
/// </summary>
public enum  Mru5pProtocols : int
{
    MRU5P_P_OFF = 0,   ///<summary> No output on CALDEVIA port (default)</summary>
    /// <summary>
    /// Sends nothing but still reads incoming messages.
    /// </summary>
    MRU5P_P_LISTEN = 1,   ///<summary> No output + sniff incoming caldevia port messages</summary>
    MRU5P_P_MRUBIN = 2,   ///<summary> Taltezo MRU binary ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_NMEAP = 3,   ///<summary> Proprietary NMEA ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_SOUND = 4,   ///<summary> Sound+Heave old message ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_TSS1 = 5,   ///<summary> TSS old message (TSS336C, [MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_EM3000 = 6,   ///<summary> EM3000 old message ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_ATLAS = 7,   ///<summary> Atlas SeaBeam/HydroSweep message ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_BIN23 = 8,   ///<summary> Taltezo MRU binary VF32 message ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    MRU5P_P_PFHEAVE = 9, ///<summary> Atlas Fansweep message ([MRU configuration]_[version number]_[date-time]_[serial no].pdf</summary>
    // Protocols the MRC tool's port lines name (NMEAN, BIN25, BIN26, RDID).
    Nmea0182 = 10,
    BinaryProprietary2x = 11,
    BinaryProprietary3x = 12,
    RdiAdcp = 13,
    // Names the configuration screens use: the first four are the protocols above under their screen names.
    None = MRU5P_P_OFF,
    Mru4pSlave = MRU5P_P_LISTEN,
    Mru4p = MRU5P_P_MRUBIN,
    Nmea = MRU5P_P_NMEAP,
    BinaryMru5Input = 14,
    BinaryMru5Output = 15,
    TransducData = 16,
    TransducDataLC2 = 17,
    CatcUnit1Taltezo = 18,
    Apogee = 19
};
#endregion
}

/*
 * Bit values for service modes and constellations. The combined members are ORs of the single
 * bits, e.g. G2_SG = GPS 0x10 | ClockOrb 0x8 | G2 0x4 = 0x1C.
 */
namespace Taltezo.HmiLib.Models.DataEntities
{
    public enum DrametixMode
    {
        Unknown = 0,
        HP=0x1,
        XP=0x2,
        G2=0x4,
        GPS=0x10,
        GLONASS=0x20,
        ClockOrb=0x8,
        L1=0x40,
        G2_SG=(GPS | ClockOrb | G2),
        G2_SGG = (GPS | GLONASS | G2 |ClockOrb ),
        GPS_GLONASS=(GPS|GLONASS),
        HP_GPS=(HP|GPS),
        XP_GPS = (XP | GPS),
        XP_GPS_GLONASS = (XP | GPS | GLONASS),
        G2_GPS = (G2 | GPS),
        G2_GPS_GLO = (G2|GPS|GLONASS),
        HP_XP_GPS = (HP|XP|GPS),
        HP_G2_GPS = (HP|G2|GPS),
        HP_G2_GPS_GLO = (HP|G2|GPS|GLONASS),

        XP_G2_GPS = (XP | G2 | GPS),
        XP_G2_GPS_GLO = (XP | G2 | GPS|GLONASS),
        XP_SG = (XP | GPS | ClockOrb),
        /// <summary>
        /// XP_SGG = XP 0x2 | GPS 0x10 | GLONASS 0x20 | ClockOrb 0x8 = 0x3A.
        /// </summary>
        XP_SGG = (XP | GPS | GLONASS | ClockOrb),
    }

}

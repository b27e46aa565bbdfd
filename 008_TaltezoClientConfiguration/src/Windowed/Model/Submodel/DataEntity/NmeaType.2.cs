/*
 * Explicitly numbered NMEA sentence types: zero is the unknown value, ALL is 1, and the sentence
 * codes run without gaps from 2 to 27. Moving a line therefore changes no stored number.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum NmeaType
    {
        _UNKNOWN = 0,    // not implemented, keep first!

        ALL = 1,

        ZDA = 2,
        GGA = 3,
        GLL = 4,
        VTG = 5,
        HDG = 6,
        HDT = 7,
        GST = 8,

        GSA = 9,

        GRS = 10,
        MWV = 11,
        MWD = 12,

        P20 = 13,
        P21 = 14,
        P22 = 15,
        P23 = 16,
        P24 = 17,

        ROT = 18,

        VBW = 19,

        GBS = 20,
        GNS = 21,

        DTM = 22,
        RMC = 23,
        GSV = 24,

        PSKRB = 25,
        PKONR = 26,

        XDR = 27,
    }
}

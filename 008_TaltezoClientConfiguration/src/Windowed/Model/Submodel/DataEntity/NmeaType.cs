/*
 * Members are numbered implicitly from _UNKNOWN at 0, so any stored number depends on this order.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum NmeaType
    {
        _UNKNOWN,
        ALL,
        ZDA,
        GGA,
        GLL,
        VTG,
        HDG,
        HDT,
        HDM,
        GST,
        GSA,
        GRS,
        MWV,
        MWD,
        P20,
        P21,
        P22,
        P23,
        P24,
        P25,
        P26,
        P27,
        ROT,
        VBW,
        GBS,
        GNS,
        DTM,
        RMC,
        GSV,
        PSKRB,
        PKONR,
        PSKPS,
        XDR,
        THS,
        /// <summary>
        /// ALR keeps slot 34, so HCR stays 35 and ALERT stays 36. Its error-level Obsolete
        /// attribute makes any use of ALR fail to compile.
        /// </summary>
        [System.Obsolete("Use ALERT instead", true)]
        ALR,
        HCR,
        ALERT
    }
}

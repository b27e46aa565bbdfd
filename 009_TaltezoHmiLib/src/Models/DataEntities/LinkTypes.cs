namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Values follow the numbers in the side comments; the members after LT_NO_OF_FMT take the next
    /// sequential values.
    /// </summary>
    public enum LinkTypes
    {
        UNKNOWN = 0

        ,LT_OUTPUT_ONLY_FMT = 1
	    ,LT_SBAS_FMT			/* 2: SBAS correction source */
	    ,LT_RTCM_FMT			/* 3: RTCM type 1, 9/18-21 correction source */
	    ,LT_SCF_FMT			/* 4: TalteZo/MRU Status & Correction Format */
	    ,LT_TN_FMT			/* 5: SxDT Transponder platform data */
	    ,LT_TNDG_FMT			/* 6: SxDT Transponder platform data with heading */
	    ,LT_TNDV_FMT			/* 7: SxDT Transponder platform data with velocity */
	    ,LT_TNHDG_FMT			/* 8: SeaHub Heading platform data*/
	    ,LT_HP_FMT			/* 9: Drametix HP/XP format */
	    ,LT_NO_OF_FMT			/* # link formats */
        ,LT_CMR_FMT			/* TalteZo Compact Measurement Record */
	    ,LT_RTCM3_FMT			/* RTCM 3.x type correction source */
        ,RLT_FMT_TMDA //Not sent over interfaces, replay only
        ,RLT_FMT_NO //Not sent over interfaces, replay only
    }
}

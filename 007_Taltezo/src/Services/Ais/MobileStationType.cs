namespace Taltezo.Services.Ais
{
	public enum MobileStationType
	{
		AllExceptA = 0,		/*!< STATIONTYPE_ALL_EXCEPT_CLASSA */
		Future = 1,			/*!< STATIONTYPE_RESERVED_FUTURE */
		ClassB = 2,			/*!< STATIONTYPE_CLASSB */
		SAR = 3,			/*!< STATIONTYPE_SEARCH_AND_RESCUE */
		AtoN = 4,			/*!< STATIONTYPE_ATON */
		ClassBCS = 5,		/*!< STATIONTYPE_CLASSB_CS */
		IWW = 6,			/*!< STATIONTYPE_INLANDWATERWAY */
		Regional1 = 7,		/*!< STATIONTYPE_REGIONAL1 */
		Regional2 = 8,		/*!< STATIONTYPE_REGIONAL2 */
		Regional3 = 9,		/*!< STATIONTYPE_REGIONAL3 */
	}
}

/*
 * Lists the kinds of AIS installation: base, limited base, simplex and duplex repeaters,
 * receive-only station, Class A/B mobile and AtoN station, coded 0 to 6.
 */
namespace Taltezo.Services.Ais
{
	public enum DeviceType
	{
		AISBaseStation = 0,			/*!< DEVICE_TYPE_AISBASESTATION */
		LimitedBaseStation = 1,		/*!< DEVICE_TYPE_LIMITEDBASESTATION */
		SimplexRepeaterStation = 2, /*!< DEVICE_TYPE_SIMPLEXREPEATERSTATION */
		DuplexRepeaterStation = 3,	/*!< DEVICE_TYPE_DUPLEXREPEATERSTATION */
		ReceivingStation = 4,		/*!< DEVICE_TYPE_RECEIVINGSTATION */
		MobileClassAB = 5,			/*!< DEVICE_TYPE_MOBILE_SOTDMA */
		AtoN = 6,					/*!< DEVICE_TYPE_ATON_REPEATERSTATION */
	}
}

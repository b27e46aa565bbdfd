namespace Taltezo.Services.Ais
{
	public enum AisTdmaSyncType
	{
		SOTDMA = 0,  	//!< SOTDMA
		ITDMA = 1,	//!< ITDMA
		FTDMA = 2,      //!< FTDMA
        RTDMA = 3,      //!< RTDMA
		Undefined = 4	//!< Undefined
	}
}

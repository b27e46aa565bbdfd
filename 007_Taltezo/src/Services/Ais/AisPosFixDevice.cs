namespace Taltezo.Services.Ais
{
	public enum AisPosFixDevice
	{
		Undefined = 0,  	//!< Undefined
		GPS = 1, 			//!< GPS
		GLONASS = 2,		//!< Glonass
		GPS_GLONASS = 3,    //!< Combined GPS/GLONASS
		LoranC = 4, 		//!< Loran-C
		Chayka = 5, 		//!< Chayka
		Integrated = 6, 	//!< Integrated navigation system
		Surveyed = 7,		//!< Surveyed
        Galileo	= 8,		//!< Galileo, See A.1.7.9, Table 50.
        IntGNSS = 15  		//!< IntGNSS
    }
}

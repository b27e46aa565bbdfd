namespace Taltezo.Services.Ais
{
	public enum AisStationType
	{
		AllTypes = 0,   	//!< ALL TYPES OF STATIONS
		Reserved = 1,		//! RESERVED FOR FUTURE USE
		ClassB = 2,		//!< ALL TYPES OF CLASS B "MOBILE" STATIONS
		Sar = 3,			//!< SAR AIRBORNE MOBILE STATION
		AtoN = 4, 		//!< ATON STATIONS
		ClassBCS = 5,		//!< ALL TYPES OF Class B "CS" STATIONS
		Iww = 6,			//!< IWW STATIONS
		Regional1 = 7,	//!< RESERVED FOR REGIONAL APPLICATIONS
		Regional2 = 8,	//!< RESERVED FOR REGIONAL APPLICATIONS
		Regional3 = 9,	//!< RESERVED FOR REGIONAL APPLICATIONS
		Future1 = 10,		//!< RESERVED FOR FUTURE USE
		Future2 = 11,		//!< RESERVED FOR FUTURE USE
		Future3 = 12,		//!< RESERVED FOR FUTURE USE
		Future4 = 13,		//!< RESERVED FOR FUTURE USE
		Future5 = 14,		//!< RESERVED FOR FUTURE USE
						
		Future6 = 15		//!< RESERVED FOR FUTURE USE
	};
}

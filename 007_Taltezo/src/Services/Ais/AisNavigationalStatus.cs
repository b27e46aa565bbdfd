namespace Taltezo.Services.Ais
{
	public enum AisNavigationalStatus
	{
		UnderWayUsingEngine = 0,		//! \brief Under way using engine
		AtAnchor = 1,					//! \brief At anchor
		NotUnderCommand = 2,			//! \brief Not under command
		RestrictedManoeuvrability = 3,	//! \brief Resctricted manoeuvrability
		ConstrainedByHerDrahght = 4,	//! \brief Constrained by her draught
		Moored = 5,						//! \brief Moored
		Aground = 6,					//! \brief Aground
		EngagedInFishing = 7,			//! \brief Engaged in Fishing
		UnderWaySailing = 8,			//! \brief Under way sailing
															
		ReservedForFutureHSC = 9,		//! \brief Reserved for future HSC
		ReservedForFutureWIG = 10,
		Reserved_11 = 11,				//! \brief Reserved for future amendment of navigational status ships carrying dangerous goods (CSS) 
		Reserved_12 = 12,				//! \brief Reserved for future amendment of navigational status ships carrying dangerous goods (CSS)
		Reserved_13 = 13,               //! \brief Reserved for future use
		Reserved_14 = 14,               //! \brief Reserved for future use
		Default = 15,					//! \brief Default
	}
}

namespace Taltezo.Services.Ais
{
	public enum AisChannel
	{
		Undefined = 0,      //!< undefined
		A,					//!< VHF A
        B,					//!< VHF B
        Any,				//!< Any/all channels
        AB					//!< Both channels
	}
}

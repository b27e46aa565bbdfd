namespace Taltezo.Services.Ais
{
	public enum BxChannel
	{
		NoPreference = 0,	//!< NO PREFERENCE
		ChannelA = 1,		//!< USE CHANNEL A
		ChannelB = 2,		//!< USE CHANNEL B
		Both = 3			//!< USE BOTH

	}
}

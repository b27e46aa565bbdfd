namespace Taltezo.Services.Ais
{
	public enum ChannelSelectionExt
	{
		A = 0,			//!< Channel A 
		B = 1,			//!< Channel B
		EveryChannel = 2,	//!< All channels
		NoChannel = 3	//!< No channel
	}
}

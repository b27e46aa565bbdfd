namespace Taltezo.Services.Ais
{
	public enum ChannelSelection
	{
		A = 0,	//!< Channel A
        B = 1	//!< Channel B
	}
}

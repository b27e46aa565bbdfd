namespace Taltezo.Services.Ais
{
	public enum Bandwidth
	{
		ByChannelNumber = 0,	//!< bandwidth selected by the channel number value in msg23 
        TwelvePtFivekHz = 1		//!< 12.5 kHz band around the center frequency used by "freq1_lower" and "freq2_lower" in msg23.
	};
}

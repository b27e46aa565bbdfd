namespace Taltezo.Services.Ais
{
	public enum Output2
	{
		NoOutput = 0,		//!< NO OUTPUT
		OncePerFrame = 1,	//!< OUTPUT ONCE EVERY FRAME
		NextFrameOnly = 2,	//!< OUTPUT DURING NEXT FRAME ONLY
	};
}

namespace Taltezo.Services.Ais
{
	public enum Output1
	{
		NoOutput = 0,		//!< NO OUTPUT 
		Continuous = 1,		//!< CONTINUOUS OPERATION
		NextFrameOnly = 2,	//!< OUTPUT DURING NEXT FRAME ONLY
	};
}

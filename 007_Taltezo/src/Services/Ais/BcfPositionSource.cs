namespace Taltezo.Services.Ais
{
	public enum BcfPositionSource
	{
		Surveyed = 0,	//!< co-ordinates from surveyed position
		Internal = 1,	//!< internal position system (GPS etc.)
		External = 2,	//!< from AIS device connected to base station
		InternalEpfd = 3,	//!< internal base station EPFD replies position where external EPFD replies position
		ExternalEfpd = 4,	//!< external EPFD replies positions where available
		InternalEfpdFbSurveyed = 5,	//!< internal EPFD replies positions where available else surveyed position
		InternalEfpdFbExtEfpd = 6,	//!< internal EPFD replies positions where available else external EPFD replies position
		ExternalEfpdFbSurveyed = 7,	//!< external EPFD replies positions where available else surveyed position
		ExternalEfpdFbInt = 8,		//!< external EPFD replies positions where available else internal EPFD replies position
	}
}

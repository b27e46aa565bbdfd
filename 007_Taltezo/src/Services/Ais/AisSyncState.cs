namespace Taltezo.Services.Ais
{
	public enum AisSyncState
	{
		UTCDirect = 0,		//!< UTC Direct
		UTCIndirect = 1,	//!< UTC Indirect
		BaseStation = 2,	//!< Base station
		OtherStation = 3	//!< Other mobile station
	}
}

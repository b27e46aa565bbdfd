namespace Taltezo.Services.SatLib
{
	/// <summary>
	/// Summary description for SatelliteStatus.
	/// </summary>
	public enum  SatelliteStatus : int	{
	/// <summary>
	/// Zero means the satellite is not tracked.
	/// </summary>
	NotTracked	= 0,
	NotUsed		= 1,
	Rejected	= 2,
	OK			= 3
	};
}

namespace Taltezo.Services.SatLib
{
	/// <summary>
	/// reference for satSatelliteSystem :
	/// </summary>
	public enum  SatelliteSystem : int	{
	/// <summary>
	/// Zero means the system is unknown.
	/// </summary>
	Unknown	= 0,
	CorrSat	= 1,
	Galileo	= 2,
	SBAS	= 3,
	GPS		= 4,
	Glonass	= 5,
	Aiding	= 6,
	Beidou	= 7
	};
}

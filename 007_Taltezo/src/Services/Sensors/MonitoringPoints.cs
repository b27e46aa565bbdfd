namespace Taltezo.Services.Sensors
{
	/// <summary>
	/// Summary description for MonitoringPoints.
	/// </summary>
	public enum MonitoringPoints
	{
		/// <summary>
		/// Zero means no monitoring point.
		/// </summary>
		None = 0x00,
		MRU = 0x01,
		CG	= 0x02,
		MP1	= 0x03,
		MP2	= 0x04
	}
}

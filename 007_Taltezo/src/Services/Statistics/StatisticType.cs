namespace Taltezo.Services.Statistics
{
	/// <summary>
	/// Summary description for StatisticType.
	/// </summary>
	public enum StatisticType
	{
		/// <summary>
		/// Zero means undefined.
		/// </summary>
		Undefined		= 0,
		Min				= 1,
		Max				= 2,
		Average			= 3,
		StandardDeviation = 4,
		RMS				= 5,
		AveragePeriod	= 6,
		RealTime		= 7,
		Period			= 8,
		Peak			= 9
	}
}

namespace Taltezo.Services.i18n
{
	/// <summary>
	/// Summary description for AccelerationUnit.
	/// </summary>
	public enum AccelerationUnit
	{
		/// <summary>
		/// Zero, the default value, is metric.
		/// </summary>
		MetresPerSquareSecond, 
		FeetPerSquareSecond
	}
}

namespace Taltezo.Services.i18n
{
	/// <summary>
	/// Summary description for AngleUnit.
	/// </summary>
	public enum AngleUnit
	{
		/// <summary>
		/// Zero, the default value, is radians.
		/// </summary>
		Radians,
		Degrees
	}
}

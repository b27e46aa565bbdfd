namespace Taltezo.Services.i18n
{
	/// <summary>
	/// Summary description for MagneticFieldUnit.
	/// </summary>
	public enum MagneticFieldUnit
	{
		/// <summary>
		/// Zero, the default value, is tesla.
		/// </summary>
		Tesla,
		Gauss
	}
}

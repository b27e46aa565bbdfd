namespace Taltezo.Services.i18n
{
	/// <summary>
	/// Summary description for FrequencyUnit.
	/// </summary>
	public enum FrequencyUnit
	{
		/// <summary>
		/// Zero, the default value, is kilohertz.
		/// </summary>
		KiloHertz, MegaHertz
	}
}

namespace Taltezo.Services.Security
{
	/// <summary>
	/// Hardware key types. None comes last, so it is not the default value of 0.
	/// </summary>
	public enum LicenseType
	{
		TaltezoHWP,
		Rockey,
		Superpro,
		None
	}
}

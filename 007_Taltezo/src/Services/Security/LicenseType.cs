namespace Taltezo.Services.Security
{
	/// <summary>
	/// Hardware key types. None comes last, so it is not the default value of 0.
	/// Declaration order is priority: when several licences grant a feature, AddFeature and
	/// LicenseTypeOf both pick the lowest value.
	/// </summary>
	public enum LicenseType
	{
		TaltezoHWP,
		Superpro,
		Rockey,
		None
	}
}

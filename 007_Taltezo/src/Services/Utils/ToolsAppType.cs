namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Enumeration of possible types of external Tool Applications.
	/// </summary>
	public enum ToolsAppType
	{
		/// <summary>
		/// Zero means internal.
		/// </summary>
		InternalType	= 0,
		ExternalType	= 1,
		ThirdPartyType	= 2,
		/// <summary>A tool run against an emulated engine; it takes the log path as it is.</summary>
		Emulation		= 3
	}
}

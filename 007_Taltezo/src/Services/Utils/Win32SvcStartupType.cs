namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Summary description for Win32Service.
	/// </summary>
	public enum Win32SvcStartupType
	{
		/// <summary>
		/// Values match the Win32 service start types. 254 and 255 are outside that range and used
		/// only here.
		/// </summary>
		Automatic						= 2,	// Start at OS startup
		Manual							= 3,	// Manually start service
		Disabled						= 4,	// Service is disabled
		NotInstalled 					= 254,	// Service is not installed
		Undefined						= 255	// Service startup type unknown/undefined
	};
}

/*
 * Licensable features: NotSupported -2 and NoneRequired -1 are markers, KeyOnly is 0, features run
 * 1 to 14, and NElements 15 counts the values 0 through 14.
 */
namespace Taltezo.Services.Security
{
	/// <summary>
	/// Summary description for LicensedFeature.
	/// </summary>
	public enum LicensedFeature
	{
		NotSupported	= -2,
		NoneRequired	= -1,
		KeyOnly			= 0,
		VdlMonitor		= 1,
		VesselMonitor	= 2,
		CoverageTool	= 3,
		PssMonitor		= 4,
		RemoteControl	= 5,
		AisRouter		= 6,
		AisDatabase		= 7,
		Gateway			= 8,
        Area            = 9,
		Monitors		= 10,
		Blueforce		= 11,
		VdlMessageTool  = 12,
		AisMonitor      = 13,
		CollisionMonitor = 14,
		NElements		= 15

	}
}

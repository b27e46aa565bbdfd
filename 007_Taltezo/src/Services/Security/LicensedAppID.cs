/*
 * Licensing application IDs stored as short; the negative and zero entries are literals, and the
 * rest mirror LicensedFeature.
 */
namespace Taltezo.Services.Security
{
	/// <summary>
	/// Summary description for caldeviaLicenseAppIDs.
	/// </summary>
	public enum LicensedAppID : short
	{
		le_unsupported = -2,
		le_none_required = -1,
		le_keyonly = 0,
		/// <summary>
		/// From here each value is a LicensedFeature cast to short, so le_vdlmonitor is 1 and
		/// le_nelements is 15; the literals -2, -1 and 0 above match NotSupported, NoneRequired and
		/// KeyOnly only by number.
		/// </summary>
		le_vdlmonitor = (short)LicensedFeature.VdlMonitor,
		le_vesselmonitor = (short)LicensedFeature.VesselMonitor,
		le_coverage = (short)LicensedFeature.CoverageTool,
		le_pssmonitor = (short)LicensedFeature.PssMonitor,
		le_remotectrl = (short)LicensedFeature.RemoteControl,
		le_aisrouter = (short)LicensedFeature.AisRouter,
		le_database = (short)LicensedFeature.AisDatabase,
		le_gateway = (short)LicensedFeature.Gateway,
        le_area = (short)LicensedFeature.Area,
		le_monitors = (short)LicensedFeature.Monitors,
		le_blueforce = (short)LicensedFeature.Blueforce,
		le_vdlmsgtool = (short)LicensedFeature.VdlMessageTool,
		le_aismonitor = (short)LicensedFeature.AisMonitor,
		le_collisionmonitor = (short)LicensedFeature.CollisionMonitor,
		le_nelements = (short)LicensedFeature.NElements
	}
}

/*
 * Read-only set of installation and data folder paths plus the system drive, all exposed as
 * strings.
 */
namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Summary description for ITaltezoEnvironment.
	/// </summary>
	public interface ITaltezoEnvironment
	{
		string ApplicationPath		{ get; }
		string CommonTaltezoDataPath	{ get; }
		string ApplicationDataPath	{ get; }
		string MapPath				{ get; }
		string SeabedMapsRoot		{ get; }
		string RootPath				{ get; }
		string SystemDrive			{ get; }
	}
}

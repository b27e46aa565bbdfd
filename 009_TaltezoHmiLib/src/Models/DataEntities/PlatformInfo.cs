/*
 * Reads the operating system image build number and build date from a fixed INI file on disk. The
 * file is read once, when Instance is first accessed, and the values are cached in a single shared
 * instance. A missing key gives an empty build number. A missing or unparsable date gives
 * DateTime.MinValue.
 */
using System;
using System.Globalization;
using Taltezo.Services.Configuration;

namespace Taltezo.HmiLib.Models.DataEntities
{
	public class PlatformInfo
	{
		const string PLATFORM_INFO_INIFILE = @"c:\WERUNTIME.INI";
		const string RUN_TIME_ID_SECTION = "RunTimeID";
		const string OS_IMAGE_BUILD_NO_NAME = "RunTimeOEMRev";
		const string OS_IMAGE_BUILD_DATE_NAME = "WEBuildDate";

		static PlatformInfo _instance;
		string _osImageBuildNo = "";
		/// <summary>
		/// DateTime.MinValue stays here whenever the INI date cannot be parsed, so callers can
		/// treat it as "unknown".
		/// </summary>
		DateTime _osImageBuildDate = DateTime.MinValue;

		PlatformInfo()
		{
			IniFile ini = new IniFile(PLATFORM_INFO_INIFILE);

			_osImageBuildNo = ini.GetString(RUN_TIME_ID_SECTION, OS_IMAGE_BUILD_NO_NAME, "");
            string dateAsString = ini.GetString(RUN_TIME_ID_SECTION, OS_IMAGE_BUILD_DATE_NAME, "");
			DateTime buildDate;
			// Parsing uses the invariant culture, so the result does not depend on the machine's
			// regional settings.
			if (DateTime.TryParse(dateAsString, CultureInfo.InvariantCulture, DateTimeStyles.None, out buildDate))
			{
				_osImageBuildDate = buildDate;
			}

		}

		public string OsImageBuildNo
		{
			get
			{
				return _osImageBuildNo;
			}
		} 

		public DateTime OsImageBuildDate
		{
			get
			{
				return _osImageBuildDate;
			}
		}

		public static PlatformInfo Instance
		{
			get
			{
				// The file is read only on the first access; later INI changes are not seen until
				// the process restarts.
				if (_instance == null)
					_instance = new PlatformInfo();
				return _instance;
			}
		}
	}
}

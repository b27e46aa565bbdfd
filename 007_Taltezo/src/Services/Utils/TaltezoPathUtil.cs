using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Where the running application and its data live: the program folder, the shared Taltezo
	/// data folder under the common application data, and the application's own folder in it.
	/// </summary>
	public static class TaltezoPathUtil
	{
		private const string COMPANY_FOLDER = "Taltezo";

		private static Assembly EntryAssembly
		{
			get { return Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly(); }
		}

		/// <summary>Folder of the program that is running.</summary>
		public static string ApplicationPath
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		/// <summary>Name of the program that is running, without extension.</summary>
		public static string ApplicationName
		{
			get { return EntryAssembly.GetName().Name; }
		}

		/// <summary>The data folder shared by all Taltezo programs.</summary>
		public static string CommonTaltezoData
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMPANY_FOLDER); }
		}

		/// <summary>The running program's own folder in the shared data folder.</summary>
		public static string ApplicationDataPath
		{
			get { return Path.Combine(CommonTaltezoData, ApplicationName); }
		}

		/// <summary>Data of the product the running program belongs to.</summary>
		public static string ProductDataPath
		{
			get { return ApplicationDataPath; }
		}

		/// <summary>
		/// Root of the drive that holds user data: E, else D, else the drive of the shared data
		/// folder. It ends with a separator.
		/// </summary>
		public static string DataDrive
		{
			get
			{
				if (IsFixedDriveAvailable("E")) return "E:" + Path.DirectorySeparatorChar;
				if (IsFixedDriveAvailable("D")) return "D:" + Path.DirectorySeparatorChar;
				return Path.GetPathRoot(CommonTaltezoData);
			}
		}

		public static bool IsFixedDriveAvailable(string letter)
		{
			return DriveInfo.GetDrives().Any(d => d.DriveType == DriveType.Fixed
				&& d.Name.StartsWith(letter + ":", StringComparison.OrdinalIgnoreCase));
		}

		public static string ExpandEnvironmentVariables(string path)
		{
			return Environment.ExpandEnvironmentVariables(path);
		}
	}
}

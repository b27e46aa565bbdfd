/*
 * Wraps the native FBWF libraries as a process-wide singleton. The singleton tracks whether the
 * libraries are available and whether the filter is on for the current and next session. The
 * private constructor looks for both DLLs in the system folder and calls Query to read the state.
 * It also writes the default cache threshold when the stored one reads below the minimum. The
 * threshold lives in two places: the native cache setting, and the registry PagedPoolSize value,
 * which holds the threshold plus 50 MB. The getter reads only the registry copy back.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Win32
{
	/// <summary>
	/// Functions for using FBWF (File Based Write Filter).
	/// </summary>
	public sealed class Fbwf
	{
		#region Externs
		/// <summary>
		/// This is the only import bound to DLLFILE; the rest use LIBFILE, and the constructor
		/// requires both files before any call is made.
		/// </summary>
		[DllImport(DLLFILE)] 
		static extern int ConfigureFbwf();
		[DllImport(LIBFILE)] 
		static extern int FbwfEnableFilter();
		[DllImport(LIBFILE)] 
		static extern int FbwfDisableFilter();
		[DllImport(LIBFILE)] 
		static extern int FbwfIsFilterEnabled(ref uint pCurrentSession, ref uint pNextSession); 
		[DllImport(LIBFILE)] 
		static extern int FbwfCommitFile(string volume, string path);
		[DllImport(LIBFILE)] 
		static extern int FbwfSetCacheThreshold(int threshold);
		#endregion

		#region Constants
		private const String DLLFILE = "fbwfdll.dll";
		private const String LIBFILE = "fbwflib.dll";
		private const string PAGEDPOOLSIZE_KEY = @"SYSTEM\CurrentControlSet\Control\Session Manager\Memory Management";
		private const int MEGABYTES = 1024*1024;
		/// <summary>
		/// These are the threshold bounds in MB that the setter enforces; 64 is what the
		/// constructor writes when the stored threshold reads below 16.
		/// </summary>
		private const int FBWF_MIN_CACHE_THRESHOLD = 16;
		private const int FBWF_DEFAULT_CACHE_THRESHOLD = 64;
		private const int FBWF_MAX_CACHE_THRESHOLD = 1024;

		/// <summary>
		/// While this is false no native call is attempted. The constructor sets it from the file
		/// checks, and Query clears it on native errors.
		/// </summary>
		private bool _available = false;
		#endregion

		static readonly Fbwf _instance = new Fbwf();
		private Fbwf()
		{
			// First check that dll's are present
			string dllfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System),DLLFILE);
			// LIBFILE is looked up in the same folder, and only once DLLFILE has been found; both
			// must exist for availability.
			_available = File.Exists(dllfile);
			if (_available)
			{
				Console.WriteLine(dllfile+" found");
				string libfile = Path.Combine(Path.GetDirectoryName(dllfile),LIBFILE);
				_available = File.Exists(libfile);
			}
			// Query does nothing when the libraries were not found, so both flags keep their
			// default false.
			Query();
			uint th = GetFBWFThresholdFromPagedPoolSize();
			// A missing PagedPoolSize, or one of 50 MB or less, yields 0 from the helper, so the
			// default threshold is written. A failure there is only traced, so this step never
			// makes construction throw.
			if (_available && th<FBWF_MIN_CACHE_THRESHOLD)
			{
				try
				{
					Threshold = FBWF_DEFAULT_CACHE_THRESHOLD;
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.Message);
				}
			}
			if (!_available)
			{
				IsEnabled = false;
				IsNextSessionEnabled = false;
			}
		}
		public static Fbwf Instance
		{
			get{ return _instance; }
		}
		/// <summary>
		/// The size of FBWF's cache in MB. Range between 16 and 1024 MB.
		/// PagedPoolSize in registry is also updated. The change will not take effect until
		/// you reboot the unit.
		/// </summary>
		public uint Threshold
		{
			get { return GetFBWFThresholdFromPagedPoolSize(); }
			set
			{
				// The range check runs before any native call, so an out-of-range value changes
				// neither the cache nor the registry.
				if (value<FBWF_MIN_CACHE_THRESHOLD || value>FBWF_MAX_CACHE_THRESHOLD)
					throw new ArgumentOutOfRangeException(string.Format("FBWF Threshold has to be between {0} and {1} MB", FBWF_MIN_CACHE_THRESHOLD, FBWF_MAX_CACHE_THRESHOLD));
				int ret = FbwfSetCacheThreshold((int)value);
				switch (ret)
				{
					// The registry is written only after the native call succeeds. If that write
					// fails, the native threshold is already set and the two copies differ until
					// the next successful write.
					case 0:											//ERROR_SUCCESS
						// Then the pagedpoolsize item in registry needs to be updated as well (::Programs\Public\FBWF\Release\fbwfdll.h)
						if (!SetPagedPoolSize(value)) 
							throw new Exception("Failed to set PagedPoolSize");
						break;
					// Both listed error codes produce the same message; any other code is reported
					// by its number.
					case 1:											//ERROR_FUNCTION_UNSUPPORTED
						throw new Exception("FBWF not enabled for next session");
					case 87:										//ERROR_INVALID_PARAMETER
						throw new Exception("FBWF not enabled for next session");
					default:
						throw new Exception(string.Format("FbwfSetCacheThreshold() returned {0}",ret));
				}
			}
		}

		private static bool SetPagedPoolSize(uint fbwfthreshold)
		{
			RegistryKey mmKey=null;
			bool res = false;
			try
			{
				// Example: a threshold of 64 gives (64+50)*1048576 = 119537664 bytes, stored as a
				// DWORD.
				int pagedpoolsize = ((int)fbwfthreshold+50)*MEGABYTES;
				// The key is opened writable; if it does not exist the method returns false, and
				// the finally closes the key on every path.
				mmKey = Registry.LocalMachine.OpenSubKey(PAGEDPOOLSIZE_KEY,true);
				if (mmKey!=null)
				{
					mmKey.SetValue("PagedPoolSize",pagedpoolsize,RegistryValueKind.DWord);
					res = true;
				}
			}
			finally
			{
				if (mmKey!=null)
					mmKey.Close();
			}
			return res;
		}
		
		/// <summary>
		/// This is the inverse of SetPagedPoolSize: 119537664 bytes is 114 MB, minus 50 gives 64.
		/// Integer division drops partial megabytes, and a missing value or one of 50 MB or less
		/// returns 0.
		/// </summary>
		private static uint GetFBWFThresholdFromPagedPoolSize()
		{
			uint threshold = 0;
			const int megabyte = 1024*1024;
			RegistryKey mmKey=null;
			try
			{
				mmKey = Registry.LocalMachine.OpenSubKey(PAGEDPOOLSIZE_KEY);
				if (mmKey!=null)
				{
					object o = mmKey.GetValue("PagedPoolSize");
					if (o!=null)
					{
						// The cast expects the value to be stored as a DWORD, which is the form
						// SetPagedPoolSize writes.
						int pagedpoolsize = (int)o;
						// ::Programs\Public\FBWF\Release\fbwfdll.h
						if (pagedpoolsize/megabyte > 50)
							threshold = (uint)((pagedpoolsize/megabyte)-50);
					}
				}
			}
			finally
			{
				if (mmKey!=null)
					mmKey.Close();
			}
			return threshold;
		}
		public override string ToString() 
		{
			return string.Format("Fbwf: Filter is {0}abled. Next session: {1}abled",IsEnabled?"en":"dis",IsNextSessionEnabled?"en":"dis");
		}
        /// <summary>
        /// Returns false without calling native code when the filter is off for the current
        /// session. For C:\data\log.txt the volume is C:\ and the path passed on is \data\log.txt,
        /// since Substring(2) strips the drive letter and colon. Each native error code maps to its
        /// own exception type.
        /// </summary>
        public bool CommitFile(string path)
        {
            if (IsEnabled)
            {
                string volume=Path.GetPathRoot(path);
                if (string.IsNullOrEmpty(volume))
                {
                    volume="C:";
                }
                string storepath=path.Substring(2);
                int ret = FbwfCommitFile(volume,storepath);
                switch (ret)
                {
                    case 0: return true;											//ERROR_SUCCESS
                    case 2: throw new FileNotFoundException("Could not commit file",Path.GetFileName(path));	//ERROR_FILE_NOT_FOUND
                    case 15: throw new DriveNotFoundException(string.Format("{0} is not found or unprotected",volume));	//ERROR_INVALID_DRIVE
                    case 1: throw new InvalidOperationException(string.Format("{0} is unavailable for commit",Path.GetFileName(path)));	//ERROR_FUNCTION_UNSUPPORTED
                    case 87: throw new ArgumentException();										//ERROR_INVALID_PARAMETER
                    case 19: throw new InvalidOperationException(string.Format("{0} is a read-only volume",volume));		//ERROR_WRITE_PROTECT
                    default: throw new Exception(string.Format("FbwfCommitFile returned {0}",ret));
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Code 0 updates both flags. Code 87 is thrown and caught locally to mark the libraries
        /// unavailable, leaving the flags as they were. Any other code marks them unavailable and
        /// clears both flags. Once _available is false, every later call here and in
        /// Enable/DisableFilter is skipped.
        /// </summary>
        public void Query()
		{
			// Get current state of FBWF
			if (_available)
			{
				int ret;
				uint current =0;
				uint next = 0;
				try 
				{     
					ret = FbwfIsFilterEnabled(ref current,ref next);
					switch (ret)
					{
						case 0: 							//ERROR_SUCCESS
							IsEnabled = (current!=0);
							IsNextSessionEnabled = (next!=0);
							break;
						case 87:							//ERROR_INVALID_PARAMETER
							throw new ArgumentException();
						default:
							_available = false;
							IsEnabled = false;
							IsNextSessionEnabled = false;
							break;
					}
				}
				catch (ArgumentException) 
				{
					Trace.WriteLine("ArgumentException");
					_available=false;
				}
				catch (TypeInitializationException) 
				{
					Trace.WriteLine("Invalid signature calling FbwfIsFilterEnabled");
				}
			}
		}
		/// <summary>
		/// Returns true only when the native call returns 0, and then re-reads both flags through
		/// Query instead of assuming them. Other codes return false with no state change.
		/// </summary>
		public bool EnableFilter()
		{
			bool res=false;
			try 
			{     
				int ret=0;
				if (_available)
				{
					ret = FbwfEnableFilter();
					if (ret==0)
					{
						Query();				// Check new state after call
						res = true;
					}
				}
			}
			catch (TypeInitializationException) 
			{
				Trace.WriteLine("Invalid signature calling FbwfEnableFilter");
			}
			return res;
		}
		/// <summary>
		/// Mirrors EnableFilter, including the Query refresh after success.
		/// </summary>
		public bool DisableFilter()
		{
			bool res = false;
			try 
			{     
				int ret=0;
				if (_available)
				{
					ret = FbwfDisableFilter();
					if (ret==0)
					{
						Query();				// Check new state after call
						res = true;
					}
				}
			}
			catch (TypeInitializationException) 
			{
				Trace.WriteLine("Invalid signature calling FbwfDisableFilter");
			}
			return res;
		}
		/// <summary>
		/// These are written only by Query and the constructor, so they reflect the last successful
		/// read, not live driver state.
		/// </summary>
		public bool IsEnabled { get; private set;}
		public bool IsNextSessionEnabled { get; private set; }
	}
}

/*
 * Reads and writes typed values in an INI file through the Win32 profile-string calls, turning
 * each type to text and back. Lookups use the current Section property; the overloads that take a
 * section set Section for a single call and restore it in a finally block. Getters fall back to a
 * caller's default and, when asked, write that default back to the file. Each write goes to disk
 * at once, and Flush syncs only when a write has happened since the last sync.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Versioning;

namespace Taltezo.Services.Configuration
{
    public class IniFile : IConfiguration, IDisposable
    {
        /// <summary>
        /// Set by every write through SetString and cleared by Flush, so Flush skips the sync when
        /// nothing has been written.
        /// </summary>
        bool unFlushedData;
        public string INIPath { get; private set; }
        public string Section { get; set; }
        public IniFile(string path)
        {
            INIPath = path;
            // A path with no extension gets ".ini" added, so "settings" becomes "settings.ini"
            // while "a.cfg" stays as it is.
            if (String.IsNullOrEmpty(Path.GetExtension(INIPath)))
                INIPath += ".ini";
        }

        public bool GetBoolean(string section, string name, bool default_val)
        {
            string tmp = Section;
            // The earlier Section is restored in finally, so it comes back even when the lookup
            // throws; all nine section overloads follow this pattern.
            try
            {
                Section = section;
                return GetBoolean(name, default_val, false);
            }
            finally
            {
                Section = tmp;
            }
        }
        public double GetDouble(string section, string name, double default_val)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return GetDouble(name, default_val, false);
            }
            finally
            {
                Section = tmp;
            }
        }
        public string GetString(string section, string name, string default_val)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return GetString(name, default_val, false);
            }
            finally
            {
                Section = tmp;
            }
        }
        public int GetInt(string section, string name, int default_val)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return GetInt(name, default_val, false);
            }
            finally
            {
                Section = tmp;
            }
        }
        public float GetFloat(string section, string name, float default_val)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return GetFloat(name, default_val, false);
            }
            finally
            {
                Section = tmp;
            }
        }

        public bool SetBoolean(string section, string name, bool value)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return SetBoolean(name, value);
            }
            finally
            {
                Section = tmp;
            }
        }
        public bool SetDouble(string section, string name, double value)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return SetDouble(name, value);
            }
            finally
            {
                Section = tmp;
            }
        }
        public bool SetString(string section, string name, string value)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return SetString(name, value);
            }
            finally
            {
                Section = tmp;
            }
        }
        public bool SetInt(string section, string name, int value)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return SetInt(name, value);
            }
            finally
            {
                Section = tmp;
            }
        }
        public bool SetFloat(string section, string name, float value)
        {
            string tmp = Section;
            try
            {
                Section = section;
                return SetFloat(name, value);
            }
            finally
            {
                Section = tmp;
            }
        }

        public bool GetBoolean(string name, bool default_value)
        {
            return GetBoolean(name, default_value, false);
        }
        public double GetDouble(string name, double default_val)
        {
            return GetDouble(name, default_val, false);
        }
        public string GetString(string name, string default_val)
        {
            return GetString(name, default_val, false);
        }
        public int GetInt(string name, int default_val)
        {
            return GetInt(name, default_val, false);
        }
        public float GetFloat(string name, float default_val)
        {
            return GetFloat(name, default_val, false);
        }

        #region IConfiguration Members
        public bool GetBoolean(string name, bool default_val, bool create)
        {
            // The default is passed in its text form, so a missing key already returns "TRUE" or
            // "FALSE" from GetString; matching ignores case, and any text other than TRUE, such as
            // "yes", gives false.
            string str = GetString(name, default_val ? "TRUE" : "FALSE");
            if (String.IsNullOrEmpty(str))
            {
                if (create)
                    SetBoolean(name, default_val);
                return default_val;
            }
            else if (str.ToUpper().Equals("TRUE"))
                return true;

            return false;
        }

        public double GetDouble(string name, double default_val, bool create)
        {
            // Values use ENFormat with eight decimals, so the stored text does not depend on the
            // machine's culture.
            string str = GetString(name, i18n.ENFormat.DoubleToString(default_val, "0.00000000"));
            if (String.IsNullOrEmpty(str))
            {
                if (create)
                    SetDouble(name, default_val);
                return default_val;
            }
            else
                return i18n.ENFormat.StringToDouble(str);

        }

        public string GetString(string name, string default_val, bool create)
        {
            // The buffer holds 255 characters, which caps the length of any value that can be read
            // back.
            StringBuilder buffer = new StringBuilder(255);
            Win32.Kernel32.GetPrivateProfileString(Section, name, default_val, buffer, (uint)255, INIPath);
            string result = buffer.ToString();
            // An empty result counts as missing and is replaced by the default, which is written
            // to the file only when create is true.
            if (String.IsNullOrEmpty(result))
            {
                result = default_val;
                if (create)
                    SetString(name, default_val);
            }
            return result;

        }

        public int GetInt(string name, int default_val, bool create)
        {
            int result = default_val;
            // An empty default makes a missing key fail TryParse; "12" gives 12, while "12.5" or a
            // missing key gives default_val and, with create, writes it.
            string sval = GetString(name, "");
            if (int.TryParse(sval, out result))
                return result;
            else
            {
                if (create)
                    SetInt(name, default_val);
                return default_val;
            }
        }

        public float GetFloat(string name, float default_val, bool create)
        {
            // Floats share the double path for both reading and writing, so they are stored with
            // the same eight-decimal text.
            return (float)GetDouble(name, default_val, create);
        }


        /// <summary>
        /// Both are empty because every Set call writes to the file at once, so there is no batch
        /// to open or commit.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }


        public bool SetBoolean(string name, bool value)
        {            
            return SetString(name, value ? "TRUE" : "FALSE");

        }

        public bool SetDouble(string name, double value)
        {
            return SetString(name, i18n.ENFormat.DoubleToString(value, "0.00000000"));

        }

        public bool SetString(string name, string value)
        {
            unFlushedData = true;
            return Win32.Kernel32.WritePrivateProfileString(Section, name, value, INIPath);

        }

        public bool SetInt(string name, int value)
        {
            return SetString(name, value.ToString());

        }

        public bool SetFloat(string name, float value)
        {
            return SetDouble(name, value);

        }

        /// <summary>
        /// RemoveValue, GetValueNames and ApplicationName are not supported by this class and throw
        /// NotSupportedException.
        /// </summary>
        public void RemoveValue(string name)
        {
            throw new NotSupportedException();
        }



        #endregion

        #region IConfiguration Members


        public string[] GetValueNames()
        {
            throw new NotSupportedException();
        }

        public string ApplicationName
        {
            get { throw new NotSupportedException(); }
        }


        public void Flush()
        {
            if (unFlushedData)
            {
                // Runs FileMgmt.Sync only after a write, then clears the flag so a second Flush
                // without new writes does nothing.
                Taltezo.Services.Win32.FileMgmt.Sync();
                unFlushedData = false;
            }
        }


        #endregion

        /// <summary>
        /// Holds no resources and does not call Flush, so callers must flush before dropping the
        /// object.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

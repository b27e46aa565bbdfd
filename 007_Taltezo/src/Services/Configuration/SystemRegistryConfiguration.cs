/*
 * Configuration values are stored as named values under
 * HKEY_LOCAL_MACHINE\SOFTWARE\Taltezo\<application name>, and the key is opened and closed on
 * every call. Exceptions are swallowed: reads fall back to the default or an empty array, and
 * SetString reports failure by returning false.
 */
using Microsoft.Win32;
namespace Taltezo.Services.Configuration {
    public class SystemRegistryConfiguration : ConfigurationBase {
        #region --- Construction ---
        public SystemRegistryConfiguration(string application_name) : base(application_name) {
        }

        private string RegistryKeyName {
            get {
                return string.Format(@"SOFTWARE\Taltezo\{0}", ApplicationName);
            }
        }

        #endregion
        #region --- Overridables ---
        /// <summary>
        /// The create flag takes effect only when the whole key is missing; the default is then
        /// written through SetString, which creates the key. A stored value that is not a string
        /// makes the cast throw, so val keeps the default.
        /// </summary>
        public override string GetString(string name, string default_val, bool create) {
            RegistryKey key = null;
            string val = default_val;
            try {
                key = Registry.LocalMachine.OpenSubKey(RegistryKeyName);
                if (key == null) {
                    if (create)
                        SetString(name, default_val);

                    return default_val;
                }
                val = (string) key.GetValue(name, default_val);
                key.Close();
            }
            catch {
                if (key != null)
                    key.Close();
            }
            return val;
        }

        public override bool SetString(string name, string value) {
            RegistryKey key = null;
            try {
                key = Registry.LocalMachine.CreateSubKey(RegistryKeyName);
                if (key == null)
                    return false;
                key.SetValue(name, value);
                key.Close();
            }
            catch {
                if (key != null)
                    key.Close();
                return false;
            }
            return true;
        }

        public override void RemoveValue(string name) {
            RegistryKey key = null;
            try {
                // The key is opened writable for the delete, and passing false to DeleteValue
                // makes a missing value no error.
                key = Registry.LocalMachine.OpenSubKey(RegistryKeyName, true);
                if (key == null)
                    return;
                key.DeleteValue(name, false);
                key.Close();
            }
            catch {
                if (key != null)
                    key.Close();
            }
        }

        public override string[] GetValueNames() {
            RegistryKey key = null;
            string[] names = new string[0];
            try {
                key = Registry.LocalMachine.OpenSubKey(RegistryKeyName);
                if (key == null)
                    return names;
                names = key.GetValueNames();
                key.Close();
            }
            catch {
                if (key != null)
                    key.Close();
            }
            return names;
        }

        #endregion

        /// <summary>
        /// Values are written in SetString as they are set, so nothing remains to flush.
        /// </summary>
        public override void Flush() {
        }
    }
}

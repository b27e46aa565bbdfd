using Microsoft.Win32;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Configuration
{
    /// <summary>
    /// User implementation of IConfiguration using registry storage
    /// </summary>
    public class UserRegistryConfiguration : ConfigurationBase
    {
        public const string APPFW_KEY_NAME = "Application Framework";

        string appname;

        public UserRegistryConfiguration(string application_name)
            :
            base(application_name)
        {
        }

        private string RegistryKeyName
        {
            get { return string.Format("SOFTWARE\\Taltezo\\{0}", ApplicationName); }
        }

        /// <summary>
        /// Any failure while reading is swallowed and yields the default. When the key is absent
        /// and create is set, the default is written first.
        /// </summary>
        public override string GetString(string name, string default_val, bool create)
        {
            RegistryKey key = null;
            string value = default_val;

            try
            {
                // Open the registry key below HKEY_CURRENT_USER
                key = Registry.CurrentUser.OpenSubKey(RegistryKeyName);

                if (key == null)
                {
                    if (create)
                    {
                        SetString(name, default_val);
                    }
                    return default_val;
                }

                // Read the indicated item and return it.  Will throw an SecurityException
                // if we don't have the correct permissions (we have
                // HKEY_CURRENT_USER just for this reason, so we don't need to
                // do anything tricky).  
                value = (string)key.GetValue(name, default_val);

                key.Close();
            }
            catch
            {
                if(key != null)
                    key.Close();
            }

            return value;
        }

        /// <summary>
        /// Returns false, not an exception, when the key cannot be opened or written.
        /// </summary>
        public override bool SetString(string name, string value)
        {
            RegistryKey key = null;

            try
            {
                // Open or create the registry key below HKEY_CURRENT_USER
                key = Registry.CurrentUser.CreateSubKey(RegistryKeyName);

                if (key == null)
                    return false;

                // Write the indicated item.  Will throw an SecurityException
                // if we don't have the correct permissions.
                key.SetValue(name, value);

                key.Close();
            }
            catch
            {
                if (key != null)
                    key.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enumerating and removing values is not available for this store.
        /// </summary>
        public override void RemoveValue(string name)
        {
            throw new System.NotSupportedException();
        }

        public override string[] GetValueNames()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Registry writes happen in SetString, so there is nothing buffered to flush.
        /// </summary>
        public override void Flush()
        {
        }
    }
}

using System;
using System.IO;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Taltezo.Services.Win32;
using Taltezo.Services.Configuration;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Configuration
{
	/// <summary>
	/// Xml configuration
	/// </summary>
	public abstract class XmlConfiguration : IConfiguration, IDisposable
	{
        /// <summary>
        /// Settings are stored as appSettings key/value strings in &lt;ApplicationName&gt;.config
        /// and converted with the framework culture, so a file reads the same under any machine
        /// locale. This folder name is part of every Machine and User path, and changing it leaves
        /// existing files behind.
        /// </summary>
        const string CompanyName = "Taltezo";

        /// <summary>
        /// Occurs when configuration file is updated outside the application.
        /// </summary>
	    public event EventHandler ConfigurationUpdated;
	    
        /// <summary>
        /// Creates a new instance of XmlConfiguration.
        /// </summary>
        /// <param name="applicationName"></param>
        /// <param name="configurationType"></param>
        /// <exception cref="ArgumentException">Missing application name</exception>
	    protected XmlConfiguration(string applicationName, ConfigurationType configurationType) : this(applicationName, configurationType, null)
        {}

        /// <summary>
        /// Creates a new instance of XmlConfiguration.
        /// </summary>
        /// <param name="applicationName"></param>
        /// <param name="directory"></param>
        /// <exception cref="ArgumentException">Missing application name</exception>
        protected XmlConfiguration(string applicationName, string directory)
            : this(applicationName, ConfigurationType.Custom, directory)
        {
        }

        /// <summary>
        /// Creates a new instance of XmlConfiguration.
        /// </summary>
        /// <param name="applicationName"></param>
        /// <param name="configurationType"></param>
        /// <param name="directory"></param>
        /// <exception cref="ArgumentException">Missing application name</exception>
        private XmlConfiguration(string applicationName, ConfigurationType configurationType, string directory)
        {
            // Null or empty names are rejected because the name forms both the file name and the
            // Machine and User folder.
            if (String.IsNullOrEmpty(applicationName))
            {
                throw new ArgumentException("Application name must be provided");
            }

            this.ApplicationName = applicationName;
            this.ConfigurationType = configurationType;

            // ReturnDefaultOnException is static, so every new instance resets it to true for all
            // instances.
            ReturnDefaultOnException = true;

            configFileName = ApplicationName + ".config";

            // Machine uses the shared program data folder and User the roaming profile, each under
            // Taltezo\<name>. Custom uses the given directory, or the working directory when it
            // is null.
            if (configurationType == ConfigurationType.System)
            {
                path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName), applicationName);
            }
            else if (configurationType == ConfigurationType.User)
            {
                path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName), applicationName);
            }
            else if (configurationType == ConfigurationType.Application)
            {
                path = Utils.TaltezoPathUtil.ApplicationDataPath;
            }
            else
            {
                path = directory ?? ".";
            }

            // A failure to create the folder is wrapped with the path and rethrown; there is no
            // fallback location.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception e)
                {
                    throw new Exception(String.Format("Could not create directory {0}. Check the current users permissions. Exception details:{1} ", path, e));
                }
            }

			// At most two opens are tried. A file that cannot be parsed is deleted and the second
			// pass recreates it empty, so its settings are lost. If both attempts fail, configFile
			// stays null: getters take their exception path, setters return false and RemoveValue
			// does nothing.
			int tries = 0;
			while (tries < 2)
			{
				if (!File.Exists(Path.Combine(path, configFileName))) CreateConfigFile(path, configFileName);
				configFileMap = new ExeConfigurationFileMap();
				configFileMap.ExeConfigFilename = Path.Combine(path, configFileName);
				try
				{
					// Counted before the open so that a failing open still uses up an attempt.
					tries++;
					configFile = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
				}
				catch
				{
					configFileMap = null;
					configFile = null;
					try
					{
						File.Delete(Path.Combine(path, configFileName));
					}
					catch
					{
					}
					continue;
				}
				
				break;
			}

			// Created last, because nothing before this point saves.
			suspendedUpdates = new List<UpdateMethodDelegate>();
		}

		private delegate void UpdateMethodDelegate();

        private void CreateConfigFile(string path, string configFileName)
        {
            try
            {
				// A bare configuration root is the smallest document the configuration system will
				// open.
				ConfigXmlDocument doc = new ConfigXmlDocument();

				XmlElement configRoot = doc.CreateElement("configuration");
				doc.AppendChild(configRoot);

				doc.Save(Path.Combine(path, configFileName));
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Could not create config file {0} in folder {1}. Check the current users permissions. Exception details: {2}", configFileName, path, e));
            }
        }

        

        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (ConfigurationUpdated != null)
            {
                ConfigurationUpdated(this, EventArgs.Empty);
            }            
        }

        /// <summary>
        /// If value can't be retreived from configuration this configuration will state weather to return default or exception
        /// </summary>
        public static bool ReturnDefaultOnException
        {
            get;
            set;
        }

		public ConfigurationType ConfigurationType { get; private set; }

		#region IConfiguration Members

	    /// <summary>
	    /// Gets boolean value from configuration
	    /// </summary>
	    /// <param name="name">the key for value</param>
	    /// <param name="default_val">the value to use when value is not defined in configuration</param>
	    /// <returns></returns>
	    public bool GetBoolean(string name, bool default_val)
	    {
	        return GetBoolean(name, default_val, false);
	    }

	    /// <summary>
	    /// Gets double value from configuration
	    /// </summary>
	    /// <param name="name">the key for value</param>
	    /// <param name="default_val">the value to use when value is not defined in configuration</param>
	    /// <returns></returns>
	    public double GetDouble(string name, double default_val)
	    {
	        return GetDouble(name, default_val, false);
	    }

	    /// <summary>
	    /// Gets float value from configuration
	    /// </summary>
	    /// <param name="name">the key for value</param>
	    /// <param name="default_val">the value to use when value is not defined in configuration</param>
	    /// <returns></returns>
	    public float GetFloat(string name, float default_val)
	    {
	        return GetFloat(name, default_val, false);
	    }

	    /// <summary>
	    /// Gets integer value from configuration
	    /// </summary>
	    /// <param name="name">the key for value</param>
	    /// <param name="default_val">the value to use when value is not defined in configuration</param>
	    /// <returns></returns>
	    public int GetInt(string name, int default_val)
	    {
	        return GetInt(name, default_val, false);
	    }

	    /// <summary>
	    /// Gets string value from configuration
	    /// </summary>
	    /// <param name="name">the key for value</param>
	    /// <param name="default_val">the value to use when value is not defined in configuration</param>
	    /// <returns></returns>
	    public string GetString(string name, string default_val)
	    {
	        return GetString(name, default_val, false);
	    }

		/// <summary>
		/// Gets boolean value from configuration
		/// </summary>
		/// <param name="name">the key for value</param>
		/// <param name="default_val">the value to use when value is not defined in configuration</param>
		/// <param name="create">if true and value is not defined in configuration the default value is created</param>
		/// <returns></returns>
		public virtual bool GetBoolean(string name, bool default_val, bool create)
		{
			return GetValue(name, default_val, create);
		}

		/// <summary>
		/// Gets string value from configuration.
		/// </summary>
		/// <returns>
		/// If the section does not exist then the specified default value will be
		/// returned.  If the setting needs to be set upon failure then the default
		/// value will be immediately set.
		/// </returns>
		/// <param name="name">The name of the key.</param> 
		/// <param name="default_val">The default value.</param> 
		/// <param name="create">
		/// If true and value is not defined in configuration the default value is created.
		/// </param>
		public virtual string GetString(string name, string default_val, bool create)
		{
			return GetValue(name, default_val, create);
		}

		/// <summary>
		/// Gets double value from configuration
		/// </summary>
		/// <param name="name">the key for value</param>
		/// <param name="default_val">the value to use when value is not defined in configuration</param>
		/// <param name="create">if true and value is not defined in configuration the default value is created</param>
		/// <returns></returns>
		public double GetDouble(string name, double default_val, bool create)
		{
			return GetValue(name, default_val, create);
		}

		/// <summary>
		/// Gets float value from configuration
		/// </summary>
		/// <param name="name">the key for value</param>
		/// <param name="default_val">the value to use when value is not defined in configuration</param>
		/// <param name="create">if true and value is not defined in configuration the default value is created</param>
		/// <returns></returns>
		public float GetFloat(string name, float default_val, bool create)
		{
			return GetValue(name, default_val, create);
		}

		/// <summary>
		/// Gets integer value from configuration
		/// </summary>
		/// <param name="name">the key for value</param>
		/// <param name="default_val">the value to use when value is not defined in configuration</param>
		/// <param name="create">if true and value is not defined in configuration the default value is created</param>
		/// <returns></returns>
		public int GetInt(string name, int default_val, bool create)
		{
			return GetValue(name, default_val, create);
		}

        /// <summary>
        /// Stops flushes and updates to config file
        /// </summary>
        public void BeginUpdate()
        {
            // Batches do not nest: one EndUpdate ends the batch however many BeginUpdate calls
            // came before it.
            if (!updating)
            {
                updating = true;
            }
        }

		/// <summary>
		/// Resumes flushes and updates to config file
		/// </summary>
		public void EndUpdate()
		{
			if (updating)
			{
				// Cleared before replaying so the queued Save writes instead of queueing itself
				// again.
				updating = false;

				foreach (UpdateMethodDelegate update in suspendedUpdates)
				{
					update();
				}
				suspendedUpdates.Clear();
			}
		}

		/// <summary>
		/// Updates boolean value in configuration
		/// </summary>
		/// <param name="name">name the key for value</param>
		/// <param name="value">the value to store</param>
		/// <returns>true if value was stored</returns>
		public bool SetBoolean(string name, bool value)
		{
			return SetValue(name, value);
		}

		/// <summary>
		/// Updates double value in configuration
		/// </summary>
		/// <param name="name">name the key for value</param>
		/// <param name="value">the value to store</param>
		/// <returns>true if value was stored</returns>
		public bool SetDouble(string name, double value)
		{
			return SetValue(name, value);
		}

		/// <summary>
		/// Updates float value in configuration
		/// </summary>
		/// <param name="name">name the key for value</param>
		/// <param name="value">the value to store</param>
		/// <returns>true if value was stored</returns>
		public bool SetFloat(string name, float value)
		{
			return SetValue(name, value);
		}

		/// <summary>
		/// Updates integer value in configuration
		/// </summary>
		/// <param name="name">name the key for value</param>
		/// <param name="value">the value to store</param>
		/// <returns>true if value was stored</returns>
		public bool SetInt(string name, int value)
		{
			return SetValue(name, value);
		}

		/// <summary>
		/// Updates string value in configuration
		/// </summary>
		/// <param name="name">name the key for value</param>
		/// <param name="value">the value to store</param>
		/// <returns>true if value was stored</returns>
		public bool SetString(string name, string value)
		{
			return SetValue(name, value);
		}

		/// <summary>
		/// Removes value from configuration file
		/// </summary>
		/// <param name="key">Key value to remove </param>
		public void RemoveValue(string key)
        {
            // Errors are swallowed, and while updating the save is only queued.
            if (configFile != null)
            {
                try
                {
                    configFile.AppSettings.Settings.Remove(key);

                    this.Save();
                }
                catch (Exception )
                {
                }
            }
        }

        /// <summary>
        /// Gets all the value names in the configuration store.
        /// </summary>
        /// <returns></returns>
		public string[] GetValueNames()
        {
            // Returns an empty array, not null, when no file is open.
            if (configFile != null)
            {
                return configFile.AppSettings.Settings.AllKeys;
            }
            else
            {
                return new string[] {};
            }
        }


        /// <summary>
        /// The application name
        /// </summary>
        public string ApplicationName
        {
            get;
            private set;
        }

		public void Flush()
		{
			// Syncs only if a Save has happened since the last flush.
			if (unFlushedData)
			{
				FileMgmt.Sync();
				unFlushedData = false;
			}
		}

		/// <summary>
		/// Reloads configuration
		/// </summary>
		/// <remarks>
		/// Call this after external modifications in the configuration file
		/// </remarks>
		public void Reload()
		{
			try
			{
				// The map is rebuilt if a failed open cleared it. On failure both are cleared
				// again, and reads take their exception path until a later Reload succeeds.
				if (configFileMap == null)
				{
					configFileMap = new ExeConfigurationFileMap();
					configFileMap.ExeConfigFilename = Path.Combine(path, configFileName);
				}

				configFile = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);

			}
			catch
			{
				configFileMap = null;
				configFile = null;
			}
		}
		#endregion

		/// <summary>
		/// Saves the settings to the configuration file.
		/// </summary>
		protected void Save()
		{
            // While updating, the save is queued once and runs at EndUpdate.
            if (updating)
            {
                QueueUpdateMethod(Save);
                return;
            }

            // Modified mode writes only changed settings; the flag tells Flush there is data to
            // sync.
            configFile.Save(ConfigurationSaveMode.Modified);
	        unFlushedData = true;
	    }

        /// <summary>
        /// Queues methods to be called when EndUpdate is invoked.
        /// </summary>
        /// <param name="updateMethod">Method to be called when EndUpdate is invoked</param>
        private void QueueUpdateMethod(UpdateMethodDelegate updateMethod)
        {
            // Delegates to the same method on the same instance compare equal, so repeated Save
            // calls collapse into one.
            if (suspendedUpdates.FirstOrDefault(candidate => candidate==updateMethod)==null)
            {
                suspendedUpdates.Add(updateMethod);
            }
        }


        private T GetValue<T>(string key, T defaultValue, bool create)
        {
            try
            {
                // A missing key or a null value gives the default. With create, the default is
                // also written, which saves or queues a save.
                if (this.configFile.AppSettings.Settings[key] == null)
                {
                    if (create)
                    {
                        this.SetValue(key, defaultValue);
                    }
                    return defaultValue;
                }
                else
                {
                    object value = this.configFile.AppSettings.Settings[key].Value;
                    if (value != null)
                    {
                        // Parsed with the framework culture: doubles use its decimal separator,
                        // and booleans accept true or false in any case, so "1" fails and takes
                        // the exception path.
                        return (T)Convert.ChangeType(value, typeof(T), ENFormat.FrameworkCulture); ;
                    }
                    else
                    {
                        if (create)
                        {
                            this.SetValue(key, defaultValue);
                        }
                        return defaultValue;
                    }
                }
            }
            catch (Exception)
            {
                if (!ReturnDefaultOnException)
                {
                    throw new Exception("Could not convert configsetting " + key + " to " + typeof(T));
                }
                else
                {
                    return defaultValue;
                }
            }
        }

        private bool SetValue<T>(string key, T value)
        {
            try
            {
                bool change = false;
                // Stored as text converted with the framework culture.
                if (this.configFile.AppSettings.Settings[key] == null)
                {
                    this.configFile.AppSettings.Settings.Add(key, (string)Convert.ChangeType(value, typeof(string), ENFormat.FrameworkCulture));
                    change = true;
                }
                else
                {
                    object value_object = this.configFile.AppSettings.Settings[key].Value;

                    string valueString = (value_object != null ? (string)Convert.ChangeType(value_object, typeof(string), ENFormat.FrameworkCulture) : "");
                    string setString = (value != null ? (string)Convert.ChangeType(value, typeof(string), ENFormat.FrameworkCulture) : "");

                    // Unchanged text causes no save but still returns true. False only means an
                    // exception occurred.
                    if (setString.CompareTo(valueString) != 0)
                    {
                        this.configFile.AppSettings.Settings[key].Value = setString;
                        change = true;
                    }
                }
                if (change)
                {
                    this.Save();
                }
            }
            catch (Exception)
            {
                return false; 
            }
            return true;
        }

		#region IDisposable Members

		/// <summary>
		/// Finalizes an instance of the <see cref="XmlConfiguration" /> class.
		/// </summary>
		~XmlConfiguration()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="XmlConfiguration"/> class is reclaimed by garbage collection.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// If disposing is false, only the following code is executed.
		/// If disposing is true, both managed and unmanaged resources are released.
		/// </param>
		private void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				this._disposed = true;
			}
		}
		#endregion

		private string path;
		private string configFileName;
		private ExeConfigurationFileMap configFileMap;
		private System.Configuration.Configuration configFile;
		private bool unFlushedData;

        private bool updating;
        private List<UpdateMethodDelegate> suspendedUpdates;

		/// <summary>
		/// Flag: Has Dispose already been called?
		/// </summary>
		private bool _disposed = false;
	}

	/// <summary>
	/// Application file configuration
	/// </summary>
	/// <remarks>
	/// Returns the configuration for the specified application
	/// </remarks>
	public class ApplicationFileConfiguration : XmlConfiguration
	{
		/// <summary>
		/// Returns the default file configuration for the specified application.
		/// </summary>
		/// <remarks>
		/// The default location for the configuration file is
		/// {ApplicationDataPath}\{ApplicationName}.config
		/// </remarks>
		/// <param name="applicationName">name of the application</param>
		public ApplicationFileConfiguration(string applicationName) : base(applicationName, ConfigurationType.Application) { }

		/// <summary>
		/// Returns the file configuration for the specified application and storage directory.
		/// </summary>
		/// <param name="applicationName">name of the application</param>
		/// <param name="directory">file storage directory</param>
		public ApplicationFileConfiguration(string applicationName, string directory) : base(applicationName, directory) { }
	}
}

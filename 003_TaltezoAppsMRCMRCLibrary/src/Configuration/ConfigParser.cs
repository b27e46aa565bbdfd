using System.IO;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.Apps.MRC.MRCLibrary.Configuration
{
    /// <summary>
    /// Merges a user's configuration file into a freshly read default file, so keys missing from
    /// the user file keep their default values.
    /// </summary>
    internal class ConfigParser
    {
        private const string DEFAULT_CONFIG_PATH = "defaultMru.cfu";
        private const string DEFAULT_CONFIG_PATH_MGC = "defaultMgc.cfu";

        /// <summary>
        /// Every successful default read replaces this, so each Default property and each
        /// ReadMruConfiguration call starts from a fresh copy instead of sharing one.
        /// </summary>
        MruConfigFile _configFile;

        public ConfigParser()
        {
            StaticConfigHolder.Init();
        }

        /// <summary>
        /// Gets Default MRU configuration
        /// </summary>
        public MruConfigFile DefaultMruConfiguration
        {
            get
            {
                // Reading this property replaces _configFile, which discards any merge that is in
                // progress.
                return ReadDefaultConfiguration(DEFAULT_CONFIG_PATH) ? _configFile : null;
            }
        }

        /// <summary>
        /// Gets Default MGC configuration
        /// </summary>
        public MruConfigFile DefaultMgcConfiguration
        {
            get
            {
                return ReadDefaultConfiguration(DEFAULT_CONFIG_PATH_MGC) ? _configFile : null;
            }
        }

        /// <summary>
        /// Policy behind method is that it will succede if the default configuartion is read. Adding or reading custom config 
        /// may fail and just ignored
        /// </summary>
        public MruConfigFile ParseMruConfiguration(Stream mruConfig, IMUType mruType)
        {
            if (ReadMruConfiguration(mruConfig, mruType))
            {
                MrcPubSub.MruConfigFile.OnNext(_configFile);
                return _configFile;
            }
            return null;
        }

        /// <summary>
        /// Returns true with only the defaults loaded when mruConfig is null, and false when the
        /// default file is missing or unreadable.
        /// </summary>
        public bool ReadMruConfiguration(Stream mruConfig, IMUType mruType)
        {
            if (ReadDefaultConfiguration(DEFAULT_CONFIG_PATH))
            {
                if (mruConfig != null)
                {
                    // Read file
                    mruConfig.Position = 0;
                    MruConfigFile mruConfigFile = new MruConfigFile();
                    if (mruConfigFile.ReadFile(mruConfig, mruType, false))
                    {
                        bool convertMagicNumber = false;
                        // The status is taken from the first read, before any old-file conversion
                        // replaces mruConfigFile.
                        MagicNumberStatus status = MagicNumberTester.ValidateMagicNumber(mruConfigFile.MagicNumber);

                        // An MGC file swaps the base over to the MGC defaults, and this must
                        // happen before the old-file conversion below, which converts against
                        // _configFile.
                        if (mruConfigFile.IsMgcFile)
                        {
                            if (!ReadDefaultConfiguration(DEFAULT_CONFIG_PATH_MGC))
                            {
                                return false;
                            }
                        }

                        if (status == MagicNumberStatus.Old)
                        {
                            // If file was an old file we must try to read it as such
                            mruConfig.Position = 0;
                            mruConfigFile = new MruConfigFile();
                            // The stream stays open on this branch, and only the current-format
                            // branch below closes it.
                            if (mruConfigFile.ReadAndConvertOldFile(mruConfig, _configFile, true)) // true = Always convert magic number into current version magic number
                            {
                                convertMagicNumber = true;
                            }
                            else return false;
                        }
                        else
                        {
                            // Close file
                            mruConfig.Close();
                            mruConfig.Dispose();
                        }

                        // Eventually: Update current config
                        return ProcessConfigurationFile(mruConfigFile, convertMagicNumber);
                    }
                    else return false;
                }
                else return true;

            }
            else return false;
        }

        /// <summary>
        /// Merges into _configFile, and a false return can leave it only partly updated because
        /// nothing is rolled back.
        /// </summary>
        private bool ProcessConfigurationFile(MruConfigFile mruConfigFile, bool convertMagicNumber)
        {
            // A converted file keeps the default's magic number, so the merged file is written out
            // as the current version.
            if (!convertMagicNumber)
            {
                _configFile.MagicNumber = mruConfigFile.MagicNumber;
            }

            // The status is worked out again from the file being merged, which after a conversion
            // is the converted copy.
            MagicNumberStatus status = MagicNumberTester.ValidateMagicNumber(mruConfigFile.MagicNumber);

            // This is moderatly hairy
            foreach (var key in mruConfigFile.Keys)
            {
                // If key is not registered in the new configuration, add it if the configuration have the correct 
                // current magic number
                if (!_configFile.ContainsKey(key))
                {
                    // Unknown keys are copied only from current-format files, so keys in old or
                    // unrecognised files that the defaults do not define are dropped without an
                    // error.
                    if (status == MagicNumberStatus.Current)
                    {
                        if (!AddLine(mruConfigFile, key))
                        {
                            return false;
                        }
                    }
                    continue;
                }

                // Copy key value to default config
                var value = mruConfigFile.GetValue(key);
                // An empty value keeps the default value and the default comment, because the
                // comment is copied only together with a value.
                if (!string.IsNullOrEmpty(value)) // Empty value can be because of something wrong with the file, or because it is an old file that don't have 
                // all the settings that we expect. Waiting for parser result to give extended messages about it.
                {
                    if (!_configFile.SetValue(key, value))
                    {
                        return false;
                    }

                    // Copy key comment to default config
                    var comment = mruConfigFile.GetComment(key);

                    if (!_configFile.SetComment(key, comment))
                    {
                        return false;
                    }
                }

            }


            return true;
        }

        /// <summary>
        /// The defaults are always parsed as Mru5, whatever type the user file has.
        /// </summary>
        private bool ReadDefaultConfiguration(string path)
        {
            if (File.Exists(path))
            {
                _configFile = new MruConfigFile();
                using (FileStream defaultFile = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return _configFile.ReadFile(defaultFile, IMUType.MRU_5, true);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fails when the source has no raw line for the key or when the target refuses to add it,
        /// and either case stops the whole merge.
        /// </summary>
        private bool AddLine(MruConfigFile mruConfigFile, string key)
        {
            string line = mruConfigFile.GetLine(key);
            if (line != null)
            {
                if (!_configFile.AddLine(key, line))
                {
                    return false;
                }
                else return true;
            }
            else return false;
        }

    }
}

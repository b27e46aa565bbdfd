/*
 * Provides license checks backed by a Rockey4 hardware key, reached either locally or through a
 * network host. The constructor reads the host and client-config path from the registry, creates
 * the key API object, looks for the first key and records its identity and feature states. It then
 * starts a one-shot timer whose handler calls Update and rearms itself with a new random interval.
 * Update re-searches when no handle is held, checks the key, and rewrites the feature table. With
 * CheckFeatures false, every ordinary feature simply follows whether a key handle is held. The key
 * API object is static, so all instances share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Taltezo.Services.Security.Rockey4;
using Microsoft.Win32;
using Taltezo.Services.Configuration;
using Taltezo.Services.Utils;
using System.IO;
using System.Threading;
using System.Timers;

namespace Taltezo.Services.Security
{
    public class RockeyDongle : ICaldeviaLicenseInt, IDisposable
    {
        // all these options could potentially go into Configuration / IniFile
        public readonly string RegistryKeyName = @"SOFTWARE\Taltezo\LicenseKey\Feitian"; // which registry subkey do we use
        /// <summary>
        /// Set by the registry through the LicenseHost setter during GetConfig. "local" or an empty
        /// value selects the local API, and any other value selects the network API.
        /// </summary>
        public string _license_host = "local";                                          // what is the license host -- default to local

        #region lots of stuff
        // some static seeds...
        private Dictionary<UInt32, UInt16[]> seeds = new Dictionary<uint, UInt16[]>();
        // and reference data used for the feature check
        private byte[] udz2ref;

        // map from feature to all other important data
        private Dictionary<LicensedFeature, int[]> udz2feature = new Dictionary<LicensedFeature, int[]>();
        #endregion

        #region Constructor and fields
        public RockeyDongle()
        {
            // Both entries exist from the start, so SetBrand can overwrite them by key and
            // Description always contains them.
            _properties = new Dictionary<string, string>();
            _properties.Add("KeyID", "");
            _properties.Add("KeyType", "");
            // crap coverage of features, so we'll set this manually for the time being.
            CheckFeatures = false;
            // Must run before SearchForDongle, because it creates the r4nd object that the search
            // calls.
            CreateDongleInstance();
            SearchForDongle();
            // At this point Valid reflects only whether the search obtained a handle.
            _last_state = this.Valid;

            // to avoid several dongles with the same timerinterval, jitter it a bit
            checkTimer = new System.Timers.Timer(1000.0 + rand.NextDouble() * 14000.0);
            // The interval works out to between 1000 and just under 15000 ms, for example 1000 +
            // 0.5 * 14000 = 8000 ms.
            checkTimer.Elapsed += new ElapsedEventHandler(checkTimer_Elapsed);
            // Runs once per arming. The handler re-enables the timer itself, so each check
            // finishes before the next one is scheduled.
            checkTimer.AutoReset = false;
            checkTimer.Enabled = true;
        }
        #endregion

        #region Properties and fields
        /// <summary>
        /// 0xFFFF means no handle is held, and Valid tests for exactly this value.
        /// </summary>
        private ushort _key_handle = 0xFFFF;
        /// <summary>
        /// Reset to 0 whenever the handle is dropped. Message treats 0 as having no key identity.
        /// </summary>
        private UInt32 _key_id = 0;
        
        private byte[] buf;
        private byte[] udz2;

        /// <summary>
        /// Static and shared by every instance. CreateDongleInstance closes and replaces it when
        /// the host changes between local and network.
        /// </summary>
        private static Rockey4.RockeyAPI r4nd;

        private Random rand = new Random();
        /// <summary>
        /// Maps each registered feature to its last computed state. It is locked when iterated for
        /// writing, and the lock is re-entrant, so AddFeature can call UpdateFeatures while holding
        /// it.
        /// </summary>
        private Dictionary<LicensedFeature, bool> features = new Dictionary<LicensedFeature, bool>();
        private Dictionary<string, string> _properties;

        private bool _last_state;

        private string _brand;

        private IniFile _clicfg;
        #endregion

        #region Interface and event handling
        private System.Timers.Timer checkTimer;

        /// <summary>
        /// When false, Verify answers every ordinary feature with Valid. When true, it runs the
        /// module challenge in CheckFeaturesForReal.
        /// </summary>
        private bool CheckFeatures
        {
            get;
            set;
        }

        private void SearchForDongle()
        {
            // Fills the handle and ID by ref. Valid is read only afterwards, to decide whether to
            // read key memory.
            r4nd.FindFirstAvailable(ref _key_handle, ref _key_id);
            if (this.Valid)
            {
                udz2 = new byte[500];
                // Reads 500 bytes starting at offset 500 of the key's memory.
                r4nd.Read(_key_handle, 500, 500, udz2);
            }
            // Brand and features are refreshed even when no key was found, so the description and
            // feature states fall back to their no-key values.
            SetBrand();
            UpdateFeatures();
        }

        /// <summary>
        /// True when the shared API object is the network variant.
        /// </summary>
        private bool Net
        {
            get
            {
                return r4nd is NetRockey4ND;
            }
        }

        /// <summary>
        /// Loads the configuration first, because _license_host decides which API type to create.
        /// Before replacing an API object of the other type, it closes the current handle on that
        /// object.
        /// </summary>
        private void CreateDongleInstance()
        {
            GetConfig();
            if (string.IsNullOrEmpty(_license_host) || _license_host.Equals("local", StringComparison.OrdinalIgnoreCase))
            {
                // close an existing net handle, if there is one around.
                if (r4nd != null && r4nd is NetRockey4ND)
                {
                    r4nd.Close(_key_handle);
                    r4nd = null;
                }
                r4nd = new Rockey4ND();
            }
            else
            {
                // close an existing local handle, if there is one around.
                if (r4nd != null && r4nd is Rockey4ND)
                {
                    r4nd.Close(_key_handle);
                    r4nd = null;
                }

                r4nd = new NetRockey4ND();
            }
        }

        /// <summary>
        /// Recomputes every registered feature through Verify. The key list is copied to an array
        /// because assigning values while enumerating Keys would invalidate the enumerator.
        /// NElements keeps whatever value it already had.
        /// </summary>
        private void UpdateFeatures()
        {
            if (features != null)
            {
                lock (features)
                {
                    // make a copy of the keyset, this way we can modify the dictionary in the for loop
                    foreach (LicensedFeature lic in features.Keys.ToArray())
                        if (lic != LicensedFeature.NElements)
                            features[lic] = Verify(lic);
                }
            }
        }

        /// <summary>
        /// Rewrites _brand and the KeyID/KeyType properties only when the text changes. For
        /// example, key ID 1234 on the local API gives "ROCKEY4ND, ID: 1234" with KeyType
        /// "ROCKEY4ND".
        /// </summary>
        private void SetBrand()
        {
            if (_key_handle != 0xFFFF)
            {
                string tmp = string.Format("{0}, ID: {1}", Net ? "NetR4ND" : "ROCKEY4ND", _key_id);
                if (!tmp.Equals(_brand))
                {
                    _brand = tmp;
                    _properties["KeyID"] = _key_id.ToString();
                    _properties["KeyType"] = Net ? "NetR4ND" : "ROCKEY4ND";
                }
            }
            else
                if (String.IsNullOrEmpty(_brand) || !_brand.Equals("No dongle found"))
                {
                    // No handle is held, so the identity properties are cleared to empty strings.
                    _brand = "No dongle found";
                    _properties["KeyID"] = "";
                    _properties["KeyType"] = "";
                }
        }

        /// <summary>
        /// Human readable message about the last request sent to dongle
        /// </summary>
        public string Message
        {
            get
            {
                // Returns "N/A" when no API object exists. Otherwise it shows the handle and ID
                // when both are set, and falls back to a text for the API's last result code.
                if (r4nd != null)
                {
                    if (_key_id != 0 && _key_handle != 0xFFFF)
                        return string.Format("Key{0} ID: {1}", _key_handle, _key_id);
                    else
                        return r4nd.Ry4ErrCodeToString(r4nd.LastResult);
                }
                return "N/A";
            }
        }

        /// <summary>
        /// Raises StateChanged only when the feature is registered, a handler is attached, and the
        /// stored state differs from licstate or force is true. The stored state is then set to
        /// licstate.
        /// </summary>
        private void SetState(bool licstate, bool force, LicensedFeature feature)
        {
            if (features.ContainsKey(feature))
                if (this.gw != null)
                    if (features[feature] != licstate || force)
                    {
                        gw(this, new LicenseEventArgs() { State = licstate, Feature = feature, LicenseType = LicenseType.Rockey });
                        features[feature] = licstate;
                    }
        }

        /// <summary>
        /// Rearming in finally keeps the polling going even when Update throws. Each new interval
        /// is drawn again from the same 1000 to 15000 ms range.
        /// </summary>
        void checkTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                this.Update();
            }
            finally
            {
                checkTimer.Interval = 1000.0 + rand.NextDouble() * 14000.0;
                checkTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Closes the handle on the shared API object.
        /// </summary>
        public void Dispose()
        {
            r4nd.Close(_key_handle);
            _key_handle = 0;
        }

        public LicenseType LicenseType
        {
            get { return LicenseType.Rockey; }
        }

        /// <summary>
        /// A new feature starts as !CheckFeatures, which is true while feature checks are off.
        /// UpdateFeatures then immediately replaces that value for every feature. Adding a feature
        /// that is already registered changes nothing.
        /// </summary>
        public void AddFeature(LicensedFeature lt)
        {
            lock (features)
            {
                if (!this.features.ContainsKey(lt))
                {
                    this.features.Add(lt, !CheckFeatures);
                    this.UpdateFeatures();
                }
            }
        }

        public bool this[LicensedFeature f]
        {
            // Features that were never registered read as false.
            get { return this.features.ContainsKey(f) && this.features[f]; }
        }

        /// <summary>
        /// Backing delegate for StateChanged. Handlers are added and removed under lock(this), so
        /// concurrent subscriptions don't lose each other.
        /// </summary>
        private EventHandler<LicenseEventArgs> gw;
        public event EventHandler<LicenseEventArgs> StateChanged
        {
            add
            {
                lock (this)
                {
                    this.gw += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.gw -= value;
                }
            }
        }

        /// <summary>
        /// Does nothing when no handle is held. Otherwise it closes the handle and marks it empty,
        /// and UpdateFeatures then sets every feature to Valid, which is false.
        /// </summary>
        public void ReleaseLicense()
        {
            if (_key_handle != 0xFFFF)
            {
                r4nd.Close(_key_handle);

                _key_handle = 0xFFFF;
                _key_id = 0;
                UpdateFeatures();
                // Update starts a fresh search because Valid is now false, so a key that is still
                // reachable is picked up again.
                Update();
            }
        }

        /// <summary>
        /// Called by the timer and by ReleaseLicense. It searches first when no handle is held,
        /// then asks the API to confirm the handle and ID.
        /// </summary>
        public void Update()
        {
            if (!this.Valid)
                SearchForDongle();

            if (!r4nd.Check(_key_handle, _key_id))
            {
                // The key failed the check, so the handle is marked empty and every registered
                // feature is set to false.
                _key_handle = 0xFFFF;
                _key_id = 0;
                // mark all features as false
                lock (features)
                {
                    foreach (LicensedFeature lic in features.Keys.ToArray())
                        features[lic] = false;
                }

                SetState(false, false, LicensedFeature.NElements);

                // no dongle
                _last_state = false;
            }
            else
            {

                // The key passed the check, so each feature is verified again below.
                _last_state = true;

                // Changes are collected first and applied after the loop, because the dictionary
                // can't be modified while it is being enumerated.
                var fDiff = new Dictionary<LicensedFeature, bool>();

                // check features in list against features in key
                foreach (var f in features)
                {
                    bool b = Verify(f.Key);
                    if (b != f.Value)
                        fDiff[f.Key] = b;
                }

                if (fDiff.Count > 0)
                {
                    // update the feature and send an event.
                    foreach (var f in fDiff)
                    {
                        features[f.Key] = f.Value;
                        SetState(f.Value, false, f.Key);
                    }
                }
            }
        }

        public Dictionary<string, string> Description
        {
            get { return _properties; }
        }

        /// <summary>
        /// Feature states depend only on the ID and the current key. NotSupported is always false
        /// and NoneRequired is always true, whether or not a key is present.
        /// </summary>
        public bool Verify(LicensedFeature id)
        {
            switch (id)
            {
                case LicensedFeature.NotSupported:
                    return false;
                case LicensedFeature.NoneRequired:
                    return true;
                // KeyOnly and NElements need only a held key handle.
                case LicensedFeature.KeyOnly:
                case LicensedFeature.NElements:
                    return this.Valid;
                default:
                    if (!this.CheckFeatures)
                        return this.Valid;
                    else
                        return this.CheckFeaturesForReal(id);
            }

        }
        /// <summary>
        /// Challenge-based check against the key. It returns false when no handle is held, the
        /// module's offset is 0, or any API call returns a nonzero status. The local ushort rand
        /// hides the Random field inside this method.
        /// </summary>
        private bool CheckFeaturesForReal(LicensedFeature id)
        {
            if (this.Valid)
            {
                // Module numbers are one below the feature's enum value, so a feature with value 3
                // checks module 2.
                UInt16 m = (ushort)((int)id - 1);
                ushort mod_offset = 0;
                ushort mod_size = 0;
                ushort rand = 0;

                // Calculate fileoffset, filesize based on Module number.
                r4nd.CheckModule(_key_handle, ref m, ref mod_offset, ref mod_size);
                if (mod_offset == 0)
                    return false;

                // read random # from Licence key -> rand
                if (r4nd.Random(_key_handle, ref rand) != 0)
                    return false;

                // 1. Set Seed_index
                int seed_index = (int)Math.Floor((double)rand * 100 / 65535);
                // rand = 65535 gives 65535 * 100 / 65535 = 100, so the index is clamped to 99.
                // rand = 32768 gives 50, and the resulting 0 to 99 range matches the 100 seed
                // entries.
                if (seed_index > 99) seed_index = 99;

                //2. get random seeder with index seed_index
                var seedEntry = seeds.ElementAt(seed_index);

                //3. calculate hardkey with given seeder and stored unencript data z1-z4
                UInt32 seed = seedEntry.Key;
                // Four random positions are sampled. At each one, z comes from the key at offset
                // 500 + index and w comes from udz2ref at the same index.
                UInt16 z1 = 0, z2 = 0, z3 = 0, z4 = 0;
                int random_index1 = 0, random_index2 = 0, random_index3 = 0, random_index4 = 0;
                int w1 = 0, w2 = 0, w3 = 0, w4 = 0;


                // Shared two-byte read buffer, reused by all four reads.
                buf = new byte[2];
                if (r4nd.Random(_key_handle, ref rand) != 0)
                    return false;

                // rand = 65535 gives index 500, so the key read covers offsets 1000 and 1001, and
                // udz2ref[500] and udz2ref[501] stay within its 502 bytes.
                random_index1 = (int)Math.Floor((double)rand * 500 / 65535);

                // read from licence key
                if (r4nd.Read(_key_handle, 500 + random_index1, 2, buf) != 0)
                    return false;

                // The two bytes are combined high byte first, so buf {0x12, 0x34} gives z1 =
                // 0x1234.
                z1 = (UInt16)((buf[0] << 8) + buf[1]);

                // Get Ux-Z2 from reference table
                w1 = (udz2ref[random_index1] << 8) + udz2ref[random_index1 + 1];

                if (r4nd.Random(_key_handle, ref rand) != 0)
                    return false;

                random_index2 = (int)Math.Floor((double)rand * 500 / 65535);

                // read from licence key
                if (r4nd.Read(_key_handle, 500 + random_index2, 2, buf) != 0)
                    return false;

                z2 = (UInt16)((buf[0] << 8) + buf[1]);

                // Get Ux-Z2 from reference table
                w2 = (udz2ref[random_index2] << 8) + udz2ref[random_index2 + 1];

                if (r4nd.Random(_key_handle, ref rand) != 0)
                    return false;

                random_index3 = (int)Math.Floor((double)rand * 500 / 65535);

                if (r4nd.Read(_key_handle, 500 + random_index3, 2, buf) != 0)
                    return false;

                z3 = (UInt16)((buf[0] << 8) + buf[1]);

                w3 = (udz2ref[random_index3] << 8) + udz2ref[random_index3 + 1];

                // Again
                if (r4nd.Random(_key_handle, ref rand) != 0)
                    return false;

                random_index4 = (int)Math.Floor((double)rand * 500 / 65535);

                // read from licence key
                if (r4nd.Read(_key_handle, 500 + random_index4, 2, buf) != 0)
                    return false;

                z4 = (UInt16)((buf[0] << 8) + buf[1]);


                // Get Ux-Z2 from reference table
                w4 = (udz2ref[random_index4] << 8) + udz2ref[random_index4 + 1];


                // One Way function to calculate hard key

                UInt32 hardkey = 0;
                // The seed and z1 to z4 are passed by ref, so the comparison below uses their
                // values as they stand after this call.
                if (r4nd.Calculate2(_key_handle, ref hardkey, ref seed, ref z1, ref z2, ref z3, ref z4) != 0)
                    return false;

                // reduce hardkey
                w1 = w3 & seedEntry.Value[0];
                w2 = w4 | seedEntry.Value[1];
                w3 = w1 & seedEntry.Value[2];
                w4 = w2 | seedEntry.Value[3];

                w1 = w2 | seedEntry.Value[1];
                w2 = w3 & seedEntry.Value[2];
                w3 = w4 | seedEntry.Value[3];
                w4 = w1 & seedEntry.Value[0];

                // if z1..z4 equals reduced hard key
                if (w1 == z1 && w2 == z2 && w3 == z3 && w4 == z4)
                    return true;

            }
            // Also reached when no key handle is held.
            return false;
        }

        public bool Valid
        {
            get { return _key_handle != 0xFFFF; }
        }

        /// <summary>
        /// The setter runs only when the stored host is empty or differs from the new value. This
        /// equality test is what stops the re-entry from GetConfig.
        /// </summary>
        public string LicenseHost
        {
            get { return _license_host; }
            set
            {
                // Order matters here: release any held key, rebuild the API object for the new
                // host type, point the network client at its config file, sync the search list,
                // then search again.
                if (String.IsNullOrEmpty(_license_host) || !_license_host.Equals(value))
                {
                    _license_host = value;

                    // release a possible license
                    if (Valid)
                        ReleaseLicense();

                    // create dongle instance, and store corresponding values
                    CreateDongleInstance();
                    if (Net)
                    {
                        NetRockey4ND.SetIniPath(_clicfg.INIPath.ToCharArray());
                        if (_clicfg != null && !this.LicenseHost.Equals(this._clicfg.GetString("TCPUDP", "SearchList", "127.0.0.1")))
                        {
                            _clicfg.SetString("TCPUDP", "SearchList", this.LicenseHost);
                        }
                    }
                    // retry license search
                    SearchForDongle();
                }
            }
        }

        /// <summary>
        /// Saves the host and client-config path under HKLM, creating the subkey if it is missing,
        /// and then applies the host through the setter. It returns false when neither opening nor
        /// creating the subkey yields a key.
        /// </summary>
        public bool StoreLicenseHost(string host)
        {
            RegistryKey k = Registry.LocalMachine.OpenSubKey(RegistryKeyName, true);
            if (k == null)
                k = Registry.LocalMachine.CreateSubKey(RegistryKeyName);
            if (k != null)
            {
                k.SetValue("LicenseHost", host);
                k.SetValue("CliCfg path", this._clicfg.INIPath);
                k.Close();
                LicenseHost = host;
                return true;
            }
            return false;
        }

        public string LicenseBrand
        {
            get { return _brand; }
        }

        /// <summary>
        /// False only when the API's last result is the no-driver error.
        /// </summary>
        public bool DriverOK
        {
            get { return r4nd.LastResult != Ry4ErrCode.ERR_NO_DRIVER; }
        }

        /// <summary>
        /// Reads the configuration. The default client-config file is NetRockey\CliCfg under the
        /// application data path, and a non-empty registry value replaces it.
        /// </summary>
        private void GetConfig()
        {
            #region Determine paths and other defaults
            string CliCfgFile = Path.Combine(Path.Combine(TaltezoPathUtil.ApplicationDataPath, "NetRockey"), "CliCfg");
            
            RegistryKey k = Registry.LocalMachine.OpenSubKey(RegistryKeyName);
            if (k != null)
            {
                // Assigning through LicenseHost runs its setter, which calls CreateDongleInstance
                // and this method again. On that inner pass the host is unchanged, so the setter
                // returns without going deeper.
                Object o = k.GetValue("LicenseHost");
                if (o is string)
                    LicenseHost = Convert.ToString(o);

                o = k.GetValue("CliCfg path", "");
                if (o is string && !string.IsNullOrEmpty(o as string))
                {
                    string s = o as string;
                    CliCfgFile = s;
                }
            }

            // When the setter ran above, the inner pass has already set _clicfg, and this line
            // assigns it again with the same path.
            _clicfg = new IniFile(CliCfgFile);
            #endregion

            // Fills the seed table only once per instance, with keys 1 to 100, so indexes 0 to 99
            // used by ElementAt all exist.
            if (seeds.Count == 0)
            {
                // populate seeds with all seed values (placeholder table)
                for (uint n = 1; n <= 100; n++)
                    seeds.Add(n, new ushort[] { 0x0000, 0x0000, 0x0000, 0x0000 });

                // placeholder reference data
                udz2ref = new byte[502];
            }
        }
        #endregion
    }
}

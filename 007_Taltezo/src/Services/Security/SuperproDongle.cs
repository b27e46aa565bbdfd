/*
 * Drives a SafeNet SuperPro hardware key to decide which application features are licensed. The
 * constructor reads the license host and builds a table of stored query/response pairs, then
 * initializes the shared SafeNet.Superpro instance and finds a key under one of two developer IDs.
 * It reads the key's id, version, hard limit and type from the key. A feature is checked by
 * sending the key one stored query with an algorithm chosen from the feature and key version, then
 * comparing the key's answer with the stored expected value. A one-shot timer, re-armed after each
 * run with a random delay of 1 to 15 seconds, calls Update. Update re-finds or re-reads the key,
 * re-verifies tracked features and raises StateChanged when one differs. Changing the license host
 * releases the license and re-runs Update, and Dispose stops the timer and releases the license.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using SafeNet;
using System.Security.Permissions;
using System.Timers;

namespace Taltezo.Services.Security
{
    /// <summary>
    /// Per-feature license states live in the features map. The map is filled silently by
    /// AddFeature and UpdateFeatures, and changed with an event only through SetState.
    /// </summary>
    public class SuperproDongle : ICaldeviaLicenseInt, IDisposable
    {
        /// <summary>
        /// The registry path under HKLM where GetConfig reads the LicenseHost value and
        /// StoreLicenseHost writes it.
        /// </summary>
        public readonly string RegistryKeyName = @"SOFTWARE\Taltezo\LicenseKey\SafeNet";

        public delegate void LicenseEventHandler(object sender, LicenseEventArgs state);

        /// <summary>
        /// Developer IDs that GetLicense passes to RNBOsproFindFirstUnit, trying the ASM value
        /// before the NMEA value; the one that matches also picks the label in ToString.
        /// </summary>
        enum DeveloperID : ushort
        {
            Unknown = 0,
            TaltezoASM = 41910,
            TaltezoNMEA = 13385
        }

        /// <summary>
        /// Lookup key for qrHash. As a struct it uses field-wise value equality, so a freshly built
        /// QueryResponseID with the same key_ver and algo_id finds the entry stored by GetConfig.
        /// </summary>
        struct QueryResponseID
        {
            short key_ver;
            UInt16 algo_id;

            public QueryResponseID(short key_ver, UInt16 algo_id)
            {
                this.key_ver = key_ver;
                this.algo_id = algo_id;
            }

            public short KeyVersion
            {
                get { return key_ver; }
            }

            public UInt16 AlgoID
            {
                get { return algo_id; }
            }
        }

        /// <summary>
        /// Stays null until UpdateDescription first runs, which happens only after a successful
        /// Initialize or GetLicense, so Description can return null before then.
        /// </summary>
        private Dictionary<string, string> _description = null;
        private bool disposed = false;
        /// <summary>
        /// Set only by the constructor when Initialize raises DllNotFoundException; DriverOK
        /// reports its inverse.
        /// </summary>
        private bool missing_dll = false;
        /// <summary>
        /// Tracked features and their last known state. le_keyonly is seeded by the constructor,
        /// others are added by AddFeature with false, and le_nelements is skipped by both
        /// re-verification loops.
        /// </summary>
        private Dictionary<LicensedAppID, bool> features = new Dictionary<LicensedAppID, bool>();
        /// <summary>
        /// Holds the result of the key-version read at address 13, starting at -2 before any read.
        /// </summary>
        private int lastResult = -2;
        private string licenseHost = null;
        /// <summary>
        /// Central flag for "a key has been found": Valid returns it, Initialize and ReleaseLicense
        /// clear it, and GetLicense sets it once a unit is found.
        /// </summary>
        private bool hardware_key_found = false;
        /// <summary>
        /// maj, min, rev and osDrvrType stay 255 until RNBOsproGetVersion or the registry fallback
        /// in Initialize fills them. With these values, DriverVersion reads "255.255.255" and
        /// DriverOS reads "unknown".
        /// </summary>
        private byte maj = 255;
        private byte min = 255;
        private byte rev = 255;
        private byte osDrvrType = 255;
        /// <summary>
        /// keyID and keyVersion are -1 when no key has been read. keyVersion becomes 0 if the
        /// version read fails, and otherwise becomes 0x100, 0x200, 0x301 or 0x400.
        /// </summary>
        private short keyID = -1;
        private short keyVersion = -1;
        /// <summary>
        /// keyFamily, formFactor and memSize hold the RNBOsproGetKeyType results and return to -1
        /// on ReleaseLicense, which makes KeyType and FormFactor read "N/A".
        /// </summary>
        private int keyFamily = -1;
        private int formFactor = -1;
        private int memSize = -1;
        private ushort hardLimit = 0;
        /// <summary>
        /// Built once per instance in GetConfig; maps (key version, algorithm) to ten 16-character
        /// hex strings.
        /// </summary>
        private Dictionary<QueryResponseID, string[]> qrHash = null;
        private DeveloperID devId = DeveloperID.TaltezoASM;
        /// <summary>
        /// One generator serves both the timer delay and the choice of which stored query Verify
        /// sends.
        /// </summary>
        private Random rand = new Random();
        /// <summary>
        /// Stays null when the constructor returns early on a missing DLL, in which case
        /// SynchronizingObject is a no-op.
        /// </summary>
        private System.Timers.Timer checkTimer = null;
        /// <summary>
        /// Backing delegate for StateChanged; SetState raises events only while it is non-null.
        /// </summary>
        private EventHandler<LicenseEventArgs> stateChanged;

        //
        // the Superpro class is a singleton class. The single SuperPro instance is created
        // when the first Superpro software license instance is created.
        //
        private static SafeNet.Superpro superpro = null;

        /// <summary>
        /// Order matters: GetConfig must set licenseHost before Initialize passes ContactServer to
        /// the library, and Initialize must succeed before GetLicense can find a unit. The boolean
        /// results of both calls are not checked here; a missing key simply leaves
        /// hardware_key_found false.
        /// </summary>
        public SuperproDongle()
        {
            // Also builds qrHash, which Verify needs before any feature is added.
            GetConfig();
            try
            {
                Initialize();
                GetLicense();

                // Seeds the le_keyonly entry that Update reads by index on every tick, recording
                // whether a key was present at start.
                features[LicensedAppID.le_keyonly] = hardware_key_found;
            }
            catch (System.DllNotFoundException e)
            {
                // missing_dll is still false for a new instance, so this branch runs on the first
                // missing-DLL failure. It logs the message and returns before the timer is
                // created, so no periodic checks ever run for this instance.
                if (!missing_dll)
                {
                    this.WriteToEventLog(e.Message);
                    missing_dll = true;
                    return;
                }
            }

            // Delay in milliseconds is 1000 plus up to 14000. For example, NextDouble() of 0.5
            // gives 1000 + 7000 = 8000 ms.
            checkTimer = new System.Timers.Timer(1000 + rand.NextDouble() * 14000);
            checkTimer.Elapsed += new ElapsedEventHandler(checkTimer_Elapsed);
            // AutoReset false makes the timer fire once. checkTimer_Elapsed re-arms it after
            // Update finishes, so two checks never overlap on this timer.
            checkTimer.AutoReset = false;
            checkTimer.Enabled = true;
        }

        /// <summary>
        /// Forwards to the timer's SynchronizingObject. When this is set to a UI object, Elapsed,
        /// and so Update and any StateChanged event it raises, is marshalled onto that object's
        /// thread.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                if (checkTimer != null)
                    return checkTimer.SynchronizingObject;
                else
                    return null;
            }

            set
            {
                if (checkTimer != null)
                    checkTimer.SynchronizingObject = value;
            }
        }

        /// <summary>
        /// False only after the constructor caught DllNotFoundException from Initialize.
        /// </summary>
        public bool DriverOK
        {
            get
            {
                return !missing_dll;
            }
        }

        /// <summary>
        /// Return license state for given feature (not LicensedAppID)
        /// </summary>
        public bool this[LicensedFeature f]
        {
            // Returns the cached state and does not query the key; call Update or AddFeature to
            // refresh it. A feature not handled by FeatureToAppID falls back to le_none_required,
            // which is true only if that entry was added and verified.
            get
            {
                if (!hardware_key_found)
                    return false;
                LicensedAppID id = FeatureToAppID(f);
                return features.ContainsKey(id) && features[id];
            }
        }

        private void WriteToEventLog(string msg)
        {
            // Writes an Error entry under the event source "CaldeviaLicense"; used only for the
            // missing-DLL message in the constructor.
            System.Diagnostics.EventLog.WriteEntry("CaldeviaLicense", msg, System.Diagnostics.EventLogEntryType.Error);
        }

        /// <summary>
        /// Returns true only when packet formatting, initialization, setting the contact server and
        /// reading the driver version all succeed. It also clears hardware_key_found, so a
        /// following GetLicense searches for a unit again.
        /// </summary>
        private bool Initialize()
        {
            this.hardware_key_found = false;

            // The library object is static and shared by every SuperproDongle in the process, so
            // ReleaseLicense's cleanup in one instance affects the state the others use.
            if (superpro == null)
                superpro = new SafeNet.Superpro();

            // must set the size of the packet before anything else. The Overnet
            // protocol exchange packet size must match the size the supervisor expects
            if (superpro.RNBOsproFormatPacket(SafeNet.Superpro.SPRO_APIPACKET_SIZE) != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
            {
                return false;
            }

            //  must call sp_initialize. 
            if (superpro.RNBOsproInitialize() != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
            {
                return false;
            }

            // set the license server url. 
            if (superpro.RNBOsproSetContactServer(this.ContactServer) != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
            {
                return false;
            }

            // On failure the version is recovered from the registry only when the library reports
            // SP_FAIL_ON_DRIVER_COMM. That branch returns false even after filling the fields, so
            // the values read there surface only through DriverVersion and DriverOS, and
            // UpdateDescription is not run.
            if (superpro.RNBOsproGetVersion(ref this.maj, ref this.min, ref this.rev, ref this.osDrvrType) != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
            {
                bool foundVersion = false;
                if (superpro.LastResult == (int)SafeNet.Superpro.SpReturnCode.SP_FAIL_ON_DRIVER_COMM)
                {
                    Microsoft.Win32.RegistryKey a;
                    a = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Rainbow Technologies\Sentinel System Driver");
                    if (a != null)
                    {
                        object o;
                        o = a.GetValue("CurrentVersion");
                        if (o is string)
                        {
                            // Expects exactly three dot-separated parts. For example, "7.5.0"
                            // gives maj 7, min 5 and rev 0; a string with two or four parts leaves
                            // the fields unchanged.
                            string[] parts = (o as string).Split(".".ToCharArray());
                            if (parts.Length == 3)
                            {
                                // byte.Parse throws for a part that is not a number from 0 to 255,
                                // and nothing in Initialize catches it.
                                this.maj = byte.Parse(parts[0]);
                                this.min = byte.Parse(parts[1]);
                                this.rev = byte.Parse(parts[2]);
                                // Value 5 makes DriverOS read "Windows NT system driver".
                                this.osDrvrType = 5; // Windows NT system driver
                                foundVersion = true;
                            }
                        }
                        a.Close();
                    }
                    return false;
                }
                // Reached only for failure codes other than SP_FAIL_ON_DRIVER_COMM, where
                // foundVersion was never set, so the result is false.
                return foundVersion;
            }

            // Runs only on full success; this is one of the calls that first creates the
            // Description dictionary.
            this.UpdateDescription();
            return true;

        }

        /// <summary>
        /// Returns true only when a unit is found or already selected and reading cell 0, reading
        /// the hard limit and reading the key type all succeed. A failed version read is tolerated
        /// and leaves keyVersion at 0. Every exception is caught and turned into false, so a
        /// missing DLL cannot reach the constructor's handler from here.
        /// </summary>
        private bool GetLicense()
        {
            if (superpro == null)
                return false;
            try
            {
                UInt16 feature = 0;
                UInt16 f16 = 0;
                // Reset first so that an early return leaves -1 visible instead of values from an
                // earlier read.
                this.keyID = -1;
                this.keyVersion = -1;

                //
                // if no key found attempt to find the first key in the system and update internal status
                //
                if (!this.hardware_key_found)
                {
                    // The search runs only when no key is known yet. Once found, later calls skip
                    // it and keep reading the unit that the library already has selected.
                    if (superpro.RNBOsproFindFirstUnit((int)SuperproDongle.DeveloperID.TaltezoASM) == (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                        this.devId = SuperproDongle.DeveloperID.TaltezoASM;
                    else if (superpro.RNBOsproFindFirstUnit((int)SuperproDongle.DeveloperID.TaltezoNMEA) == (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                        this.devId = SuperproDongle.DeveloperID.TaltezoNMEA;
                    else
                        return false;

                    this.UpdateDescription();
                }

                // Set before any memory read, so a later failed read returns false with the flag
                // still true. Update reacts to that false by calling ReleaseLicense, which clears
                // the flag.
                this.hardware_key_found = true;

                // read the key id written to the license key
                if (superpro.RNBOsproRead(0, ref feature) != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                {
                    return false;
                }

                // The cast keeps the 16 bits unchanged, so a stored value above 0x7FFF shows as a
                // negative KeyID.
                this.keyID = (Int16)feature;

                // read the key version. the key version was added in version 5.0.0. previous versions
                // did not have this information in the key
                this.lastResult = superpro.RNBOsproRead(13, ref f16);
                if (this.lastResult == (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                {
                    UInt16 tmpKeyVersionCode = (UInt16)f16;
                    // Only 0x0301 and 0x0400 are taken directly from address 13. Any other value
                    // triggers the probe below, which classifies the key as 0x0100 or 0x0200.
                    if (tmpKeyVersionCode == 0x0301 || tmpKeyVersionCode == 0x0400) // key is up to date because key version is at address 13
                    {
                        keyVersion = (Int16)f16;
                    }
                    else // old key miss version information
                    {
                        // test for presence of unique unused memory that gets filled with 'features'
                        // read address 56, 57, 58 and 59. all reads must succeed. otherwise assume
                        // key is old version 0x0100

                        bool readError = false;
                        // Reads cells 56 to 59 and stops at the first result other than 4. For
                        // example, a mismatch at 57 breaks the loop and yields 0x0100, while four
                        // matching results yield 0x0200. The values read into f16 are not used.
                        for (UInt16 addr = 56; addr < 60; addr++)
                        {
                            int r = superpro.RNBOsproRead(addr, ref f16);
                            if (r != 4)
                            {
                                readError = true;
                                break;
                            }
                        }

                        keyVersion = (Int16)(readError ? 0x0100 : 0x0200);
                    }
                }
                else // assing invalid keyVersion so that code below will be able to process this situation
                {
                    // Version 0 matches no case in AlgorithmID and no key in qrHash, so Verify
                    // fails every feature that needs a query, while key-only features still follow
                    // Valid.
                    this.keyVersion = 0;
                }

                // get the hard limit (if any) of the license key. all feature licensing is disabled if it fails.
                if (superpro.RNBOsproGetHardLimit(out hardLimit) != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                {
                    return false;
                }

                // perform a query which will allow us to determine the key type, 
                // memory size and physical media
                Int32 res1;
                UInt16 key_type = 255;
                UInt16 phys_media = 255;
                UInt16 bMemSize = 255;
                // The 255 defaults are overwritten by the call; on failure nothing is stored and
                // keyFamily, formFactor and memSize keep their previous values.
                res1 = superpro.RNBOsproGetKeyType(ref key_type, ref phys_media, ref bMemSize);

                if (res1 != (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                {
                    return false;
                }

                // save the memory size and key type
                keyFamily = (int)key_type;
                // formFactor 0 or 1 selects "Parallel" or "USB" in FormFactor; anything else reads
                // "N/A".
                formFactor = (int)phys_media;
                memSize = (int)bMemSize;

                this.UpdateDescription();
                return true;
            }
            catch (System.DllNotFoundException)
            {
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the five-entry dictionary on first use and then rewrites every value.
        /// Key-dependent entries read "n/a" while hardware_key_found is false. KeyType and
        /// DriverVersion are always recomputed, so they can read "N/A" and "255.255.255" before any
        /// key is seen.
        /// </summary>
        void UpdateDescription()
        {
            if (_description == null)
            {
                _description = new Dictionary<string, string>();

                _description.Add("KeyType", "n/a");
                _description.Add("KeyID", "n/a");
                _description.Add("HardLimit", "n/a");
                _description.Add("KeyVersion", "n/a");
                _description.Add("DriverVersion", "");
            }

            _description["KeyType"] = this.KeyType;
            _description["KeyID"] = hardware_key_found ? KeyID.ToString() : "n/a";
            _description["HardLimit"] = hardware_key_found ? HardLimit.ToString() : "n/a";
            // X3 pads the hex value to three digits: keyVersion 0x301 gives "301h", 0x100 gives
            // "100h", and a failed version read (0) gives "000h".
            _description["KeyVersion"] = hardware_key_found ? String.Format("{0:X3}h", KeyVersion) : "n/a";
            _description["DriverVersion"] = this.DriverVersion;
        }

        /// <summary>
        /// Description of status for SafeNet hardware lock.
        /// </summary>
        public Dictionary<string, string> Description { get { return _description; } }

        /// <summary>
        /// Performs a query on the SafeNet hardware lock. The lock recieves a unique set of numbers to verify and generates
        /// a return value. The return value is compared against a return value previously stored in this software.
        /// </summary>
        private bool Verify(LicensedAppID id)
        {
            // NotSupported is false and NoneRequired is true without touching the key. KeyOnly and
            // NElements reduce to whether a key is present. Every other feature needs a key plus a
            // stored query for its algorithm.
            switch (AppIDToFeature(id))
            {
                case LicensedFeature.NotSupported:
                    return false;
                case LicensedFeature.NoneRequired:
                    return true;
                case LicensedFeature.KeyOnly:
                case LicensedFeature.NElements:
                    return this.Valid;
                default: break;
            }

            if (!Valid)
                return false;

            // For example, le_coverage on a key classified as 0x200 builds (512, 44), which
            // matches an entry GetConfig stores. Algorithm 64, the fallback in AlgorithmID, has no
            // entry and falls through to false.
            QueryResponseID qrid = new QueryResponseID(this.keyVersion, AlgorithmID(id));
            if (this.qrHash.ContainsKey(qrid))
            {
                // select one of the available queries
                int i = rand.Next(9);
                // Each string holds 16 hex digits: characters 0–7 are the four query bytes and
                // characters 8–15 are the four expected response bytes.
                string s = qrHash[qrid][i];

                Byte[] query = new Byte[4];
                Byte[] response = new Byte[4];
                UInt32 query32 = 0;
                UInt32 response32 = 0;

                // The response buffer is filled with the expected bytes only to compute query32;
                // the key's reply overwrites it later.
                for (int n = 4; n < 8; n++)
                    response[n - 4] = Byte.Parse(s.Substring(n * 2, 2), System.Globalization.NumberStyles.HexNumber);

                // build the response value which the license key should produce
                query32 = response[2] + ((UInt32)response[3] << 8) + ((UInt32)response[0] << 16) + ((UInt32)response[1] << 24);

                // Query bytes come from the first eight hex characters of the same string.
                for (int n = 0; n < 4; n++)
                {
                    query[n] = Byte.Parse(s.Substring(n * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                // execute query on license key
                if (superpro.RNBOsproQuery(qrid.AlgoID, query, response, ref response32, (short)sizeof(int)) == (Int32)SafeNet.Superpro.SpReturnCode.SP_SUCCESS)
                {
                    // If response32 is left at 0, the answer is rebuilt from the response bytes
                    // using the same byte order as the expected value, so the two are compared
                    // like for like.
                    if (response32 == 0)
                        response32 = response[2] + ((UInt32)response[3] << 8) + ((UInt32)response[0] << 16) + ((UInt32)response[1] << 24);

                    // hardware and software should both have the same response value. If not the license
                    // key has been tampered with.
                    return query32 == response32;
                }
            }

            // Reached when no table entry exists for the (version, algorithm) pair or when the
            // query call itself fails.
            return false;
        }

        /// <summary>
        /// Locks on the instance, which is the same monitor the synchronized StateChanged accessors
        /// use. It releases the license, calls cleanup on the shared library object and resets
        /// every key field, so the next Update goes back through Initialize. The description is not
        /// refreshed here.
        /// </summary>
        private void ReleaseLicense()
        {
            try
            {
                lock (this)
                {
                    if (superpro != null)
                    {
                        UInt16 key = 0;
                        superpro.RNBOsproReleaseLicense(0, ref key);
                        //
                        // update internal status
                        //

                        this.hardware_key_found = false;
                        // Cleanup comes after the release call; the flag is cleared first so that
                        // the fields never show a key as present once the library has been cleaned
                        // up.
                        superpro.RNBOsproCleanup();

                        this.keyID = -1;
                        this.keyVersion = -1;
                        this.keyFamily = -1;
                        this.formFactor = -1;
                        this.memSize = -1;
                        this.hardLimit = 0;
                    }
                }
            }
            catch (System.DllNotFoundException) { }
            return;
        }

        /// <summary>
        /// Do a complete dongle verification. 
        /// </summary>
        private void SetState(bool licstate, bool force, LicensedFeature feature)
        {
            LicensedAppID id = FeatureToAppID(feature);
            if (this.features.ContainsKey(id))
            {
                if (this.stateChanged != null)
                {
                    if (this.features[id] != licstate || force)
                    {
                        LicenseEventArgs lea = new LicenseEventArgs();
                        lea.State = licstate;
                        lea.Feature = feature;
                        lea.LicenseType = LicenseType.Superpro;
                        this.stateChanged(this, lea);
                        this.features[id] = licstate;
                    }
                }
            }
        }

        /// <summary>
        /// The finally block re-arms the timer even if Update throws, drawing a new 1–15 second
        /// delay each time.
        /// </summary>
        void checkTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                Update();
            }
            finally
            {
                checkTimer.Interval = 1000 + rand.NextDouble() * 14000;
                checkTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Maps osDrvrType as filled by RNBOsproGetVersion or by the registry fallback, which sets
        /// 5. The initial value 255 gives "unknown".
        /// </summary>
        public string DriverOS
        {
            get
            {
                switch (this.osDrvrType)
                {
                    case 1: return "DOS Real Mode local driver";
                    case 2: return "Windows 3.x local driver";
                    case 3: return "Win32s local driver";
                    case 4: return "Windows 3.x system driver";
                    case 5: return "Windows NT system driver";
                    case 6: return "OS/2 system driver";
                    case 7: return "Windows 95 system driver";
                    case 8: return "Netware local driver";
                    case 9: return "QNX local driver";
                    case 10: return "UNIX local driver";
                    case 11: return "SOLARIS local driver";
                    case 12: return "Linux system driver";
                    case 13: return "Linux local driver";
                    case 14: return "AIX system driver";
                    case 15: return "UNIX system  driver";
                    default: return "unknown";
                }
            }
        }

        /// <summary>
        /// Re-verifies every tracked feature except le_nelements and stores the results without
        /// raising events. Keys are copied to an array first so the loop does not enumerate the
        /// dictionary while writing to it. The lock on the dictionary is the same one AddFeature
        /// takes.
        /// </summary>
        private void UpdateFeatures()
        {
            if (this.features != null)
            {
                lock (this.features)
                {
                    LicensedAppID[] keys = this.features.Keys.ToArray<LicensedAppID>();
                    foreach (LicensedAppID id in keys)
                    {
                        if (id != LicensedAppID.le_nelements)
                        {
                            this.features[id] = this.Verify(id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no key known, Initialize runs first and any failure releases and returns. A
        /// successful GetLicense then silently refreshes all features through UpdateFeatures. With
        /// a key known, only GetLicense re-reads it, and a failure releases and returns. In both
        /// failure paths no event is raised during that call.
        /// </summary>
        public void Update()
        {
            if (!this.hardware_key_found)
            {
                if (!Initialize())
                {
                    ReleaseLicense();
                    return;
                }
                else if (GetLicense())
                    UpdateFeatures();
            }
            else if (!GetLicense())
            {
                this.ReleaseLicense();
                return;
            }

            // no need to check features if we do not have a valid key
            if (this.features[LicensedAppID.le_keyonly] != this.hardware_key_found)
            {
                SetState(hardware_key_found, false, AppIDToFeature(LicensedAppID.le_nelements));
            }
            else
            {
                // le_unsupported serves as "nothing changed". The loop stops at the first feature
                // whose verified state differs from the cache, so at most one change is reported
                // per tick and the rest are picked up on later ticks. Each Verify call queries the
                // key.
                LicensedAppID updateId = LicensedAppID.le_unsupported;
                bool newState = false;
                foreach (KeyValuePair<LicensedAppID, bool> p in this.features)
                {
                    if (p.Key != LicensedAppID.le_nelements)
                    {
                        newState = this.Verify(p.Key);
                        if (newState != p.Value)
                        {
                            updateId = p.Key;
                            break;
                        }
                    }
                }
                // SetState runs after the loop ends, so the dictionary is no longer being
                // enumerated when it is written.
                if (updateId != LicensedAppID.le_unsupported)
                    SetState(newState, false, AppIDToFeature(updateId));
            }
        }

        /// <summary>
        /// The getter returns "RNBO_STANDALONE" when no host is set. The setter compares against
        /// that effective value, so assigning "RNBO_STANDALONE" with no stored host does nothing.
        /// </summary>
        public string LicenseHost
        {
            get
            {
                return this.ContactServer;
            }
            set
            {
                string newContactServer = value;
                // A null value reaches ContactServer's setter, where server.Equals throws
                // NullReferenceException.
                if (!this.ContactServer.Equals(newContactServer))
                {
                    this.ContactServer = newContactServer;
                    // Runs after ContactServer's setter has already released the license and
                    // called Update, so the description reflects the new host's result.
                    this.UpdateDescription();
                }
            }
        }

        /// <summary>
        /// Persists the host under HKLM and then applies it through LicenseHost, which can release
        /// the license and re-run Update. Returns false only when the key can be neither opened for
        /// writing nor created; registry permission exceptions are not caught.
        /// </summary>
        public bool StoreLicenseHost(string host)
        {
            RegistryKey sk;
            sk = Registry.LocalMachine.OpenSubKey(RegistryKeyName, true);

            if (sk == null)
                sk = Registry.LocalMachine.CreateSubKey(RegistryKeyName);

            if (sk != null)
            {
                sk.SetValue("LicenseHost", host);
                sk.Close();

                LicenseHost = host;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or empty licenseHost maps to "RNBO_STANDALONE", which Initialize passes to
        /// RNBOsproSetContactServer.
        /// </summary>
        private string ContactServer
        {
            get
            {
                if (String.IsNullOrEmpty(this.licenseHost))
                    return "RNBO_STANDALONE";

                return this.licenseHost;
            }
            set
            {
                string server = value;
                // Compares with the raw field, not the effective value. On a change it releases
                // first so hardware_key_found is false. It then stores the new host, so Update
                // takes the Initialize path and hands the new host to the library.
                if (!server.Equals(this.licenseHost))
                {
                    ReleaseLicense();
                    this.licenseHost = server;
                    Update();
                }
            }
        }

        /// <summary>
        /// Returns the response obtained from the SafeNet dongle.
        /// </summary>
        public Int16 KeyID
        {
            // -1 when no key has been read or when reading cell 0 failed.
            get { return this.keyID; }
        }

        /// <summary>
        /// Key version. All fetures enabled in a key has been marked with a version number.
        /// Typically an exisiting key will be upgraded to enable new functionality. The key
        /// version record is part of the signature.
        /// </summary>
        public Int16 KeyVersion
        {
            // One of -1, 0, 0x100, 0x200, 0x301 or 0x400 as set by GetLicense and ReleaseLicense;
            // it selects both the algorithm and the qrHash entry.
            get { return this.keyVersion; }
        }

        /// <summary>
        /// The driver version indicates the driver level required to access a license.
        /// </summary>
        public string DriverVersion
        {
            // For example, maj 7, min 5 and rev 0 give "7.5.0".
            get { return string.Format("{0}.{1}.{2}", this.maj, this.min, this.rev); }
        }

        /// <summary>
        /// The key id is padded to three digits; for example, id 7 gives "Taltezo ASM 007".
        /// </summary>
        public override string ToString()
        {
            // Without a key, or with DeveloperID.Unknown, the result is "N/A". If reading cell 0
            // failed while a key was found, KeyID is -1 and formats as "-001".
            if (this.hardware_key_found)
            {
                switch (this.devId)
                {
                    case DeveloperID.TaltezoNMEA:
                        return string.Format("Taltezo NMEA {0:000}", this.KeyID);
                    case DeveloperID.TaltezoASM:
                        return string.Format("Taltezo ASM {0:000}", this.KeyID);
                    default: ;
                        break;
                }
            }

            return "N/A";
        }

        public string LicenseBrand
        {
            get
            {
                // For example, keyFamily 0, hardLimit 5 and memSize 128 give KeyType "SuperProNet
                // XM" and the result "SafeNet Sentinel SuperProNet XM-5". A hard limit of 0 or 1
                // adds no suffix.
                if (this.hardware_key_found && this.devId != DeveloperID.Unknown)
                {
                    return String.Format("SafeNet Sentinel {0}{1}", this.KeyType, HardLimit > 1 ? String.Format("-{0}", HardLimit) : "");
                }
                return "Key not found";
            }
        }

        /// <summary>
        /// Constant; SetState also stamps events with this value.
        /// </summary>
        public LicenseType LicenseType
        {
            get { return LicenseType.Superpro; }
        }

        /// <summary>
        /// 0 until GetHardLimit succeeds and after ReleaseLicense; values above 1 add "Net" to
        /// KeyType and a suffix to LicenseBrand.
        /// </summary>
        public UInt16 HardLimit
        {
            get { return hardLimit; }
        }

        /// <summary>
        /// Reflects only that a key was found, not that any feature query passed.
        /// </summary>
        public bool Valid
        {
            get { return this.hardware_key_found; }
        }

        /// <summary>
        /// Family 0 example: hardLimit 0 and memSize 64 give "SuperPro " with a trailing space,
        /// while memSize above 64 adds "XM". Family 1 example: hardLimit 10 and memSize 64 give
        /// "UltraProNet (64 cells)".
        /// </summary>
        public string KeyType
        {
            get
            {
                switch (this.keyFamily)
                {
                    case 0:
                        return String.Format("SuperPro{0} {1}", this.hardLimit > 1 ? "Net" : "", (this.memSize > 64) ? "XM" : "");
                    case 1:
                        return "UltraPro" + (this.hardLimit > 1 ? "Net" : "") + " (" + this.memSize + " cells)";
                    default:
                        return "N/A";
                }
            }
        }

        public string FormFactor
        {
            get
            {
                switch (this.formFactor)
                {
                    case 0:
                        return "Parallel";
                    case 1:
                        return "USB";
                    default: return "N/A";
                }
            }
        }

        /// <summary>
        /// Reads the shared library object's last result code; the static instance is null if its
        /// creation in Initialize failed.
        /// </summary>
        public int Status
        {
            get
            {
                return superpro.LastResult;
            }
        }

        /// <summary>
        /// Static mapping from a library return code to its enum name followed by the number in
        /// parentheses. Codes not listed produce "Unsupported error (n)".
        /// </summary>
        public static string StatusToString(int status)
        {
            string msg = "";

            switch (status)
            {
                case (int)SafeNet.Superpro.SpReturnCode.QUERY_FAILED:
                    msg = "QUERY_FAILED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SUCCESS:
                    msg = "SP_SUCCESS";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_FUNCTION_CODE:
                    msg = "SP_INVALID_FUNCTION_CODE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_PACKET:
                    msg = "SP_INVALID_PACKET";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_UNIT_NOT_FOUND:
                    msg = "SP_UNIT_NOT_FOUND";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_ACCESS_DENIED:
                    msg = "SP_ACCESS_DENIED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_MEMORY_ADDRESS:
                    msg = "SP_INVALID_MEMORY_ADDRESS";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_ACCESS_CODE:
                    msg = "SP_INVALID_ACCESS_CODE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_PORT_IS_BUSY:
                    msg = "SP_PORT_IS_BUSY";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_WRITE_NOT_READY:
                    msg = "SP_WRITE_NOT_READY";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_PORT_FOUND:
                    msg = "SP_NO_PORT_FOUND";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_ALREADY_ZERO:
                    msg = "SP_ALREADY_ZERO";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_DRIVER_OPEN_ERROR:
                    msg = "SP_DRIVER_OPEN_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_DRIVER_NOT_INSTALLED:
                    msg = "SP_DRIVER_NOT_INSTALLED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_IO_COMMUNICATIONS_ERROR:
                    msg = "SP_IO_COMMUNICATIONS_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_PACKET_TOO_SMALL:
                    msg = "SP_PACKET_TOO_SMALL";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_PARAMETER:
                    msg = "SP_INVALID_PARAMETER";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_MEM_ACCESS_ERROR:
                    msg = "SP_MEM_ACCESS_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_VERSION_NOT_SUPPORTED:
                    msg = "SP_VERSION_NOT_SUPPORTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_OS_NOT_SUPPORTED:
                    msg = "SP_OS_NOT_SUPPORTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_QUERY_TOO_LONG:
                    msg = "SP_QUERY_TOO_LONG";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_COMMAND:
                    msg = "SP_INVALID_COMMAND";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_MEM_ALIGNMENT_ERROR:
                    msg = "SP_MEM_ALIGNMENT_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_DRIVER_IS_BUSY:
                    msg = "SP_DRIVER_IS_BUSY";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_PORT_ALLOCATION_FAILURE:
                    msg = "SP_PORT_ALLOCATION_FAILURE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_PORT_RELEASE_FAILURE:
                    msg = "SP_PORT_RELEASE_FAILURE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_ACQUIRE_PORT_TIMEOUT:
                    msg = "SP_ACQUIRE_PORT_TIMEOUT";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SIGNAL_NOT_SUPPORTED:
                    msg = "SP_SIGNAL_NOT_SUPPORTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_UNKNOWN_MACHINE:
                    msg = "SP_UNKNOWN_MACHINE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SYS_API_ERROR:
                    msg = "SP_SYS_API_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_UNIT_IS_BUSY:
                    msg = "SP_UNIT_IS_BUSY";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_PORT_TYPE:
                    msg = "SP_INVALID_PORT_TYPE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_MACH_TYPE:
                    msg = "SP_INVALID_MACH_TYPE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_IRQ_MASK:
                    msg = "SP_INVALID_IRQ_MASK";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_CONT_METHOD:
                    msg = "SP_INVALID_CONT_METHOD";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_PORT_FLAGS:
                    msg = "SP_INVALID_PORT_FLAGS";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_LOG_PORT_CFG:
                    msg = "SP_INVALID_LOG_PORT_CFG";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_OS_TYPE:
                    msg = "SP_INVALID_OS_TYPE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_LOG_PORT_NUM:
                    msg = "SP_INVALID_LOG_PORT_NUM";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_ROUTER_FLGS:
                    msg = "SP_INVALID_ROUTER_FLGS";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INIT_NOT_CALLED:
                    msg = "SP_INIT_NOT_CALLED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_DRVR_TYPE_NOT_SUPPORTED:
                    msg = "SP_DRVR_TYPE_NOT_SUPPORTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_FAIL_ON_DRIVER_COMM:
                    msg = "SP_FAIL_ON_DRIVER_COMM";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SERVER_PROBABLY_NOT_UP:
                    msg = "SP_SERVER_PROBABLY_NOT_UP";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_UNKNOWN_HOST:
                    msg = "SP_UNKNOWN_HOST";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SENDTO_FAILED:
                    msg = "SP_SENDTO_FAILED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SOCKET_CREATION_FAILED:
                    msg = "SP_SOCKET_CREATION_FAILED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NORESOURCES:
                    msg = "SP_NORESOURCES";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_BROADCAST_NOT_SUPPORTED:
                    msg = "SP_BROADCAST_NOT_SUPPORTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_BAD_SERVER_MESSAGE:
                    msg = "SP_BAD_SERVER_MESSAGE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_SERVER_RUNNING:
                    msg = "SP_NO_SERVER_RUNNING";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_NETWORK:
                    msg = "SP_NO_NETWORK";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_SERVER_RESPONSE:
                    msg = "SP_NO_SERVER_RESPONSE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_LICENSE_AVAILABLE:
                    msg = "SP_NO_LICENSE_AVAILABLE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_LICENSE:
                    msg = "SP_INVALID_LICENSE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INVALID_OPERATION:
                    msg = "SP_INVALID_OPERATION";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_BUFFER_TOO_SMALL:
                    msg = "SP_BUFFER_TOO_SMALL";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_INTERNAL_ERROR:
                    msg = "SP_INTERNAL_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_PACKET_ALREADY_INITIALIZED:
                    msg = "SP_PACKET_ALREADY_INITIALIZED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_PROTOCOL_NOT_INSTALLED:
                    msg = "SP_PROTOCOL_NOT_INSTALLED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_LEASE_FEATURE:
                    msg = "SP_NO_LEASE_FEATURE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_LEASE_EXPIRED:
                    msg = "SP_LEASE_EXPIRED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_COUNTER_LIMIT_REACHED:
                    msg = "SP_COUNTER_LIMIT_REACHED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_NO_DIGITAL_SIGNATURE:
                    msg = "SP_NO_DIGITAL_SIGNATURE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_SYS_FILE_CORRUPTED:
                    msg = "SP_SYS_FILE_CORRUPTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SP_STRING_BUFFER_TOO_LONG:
                    msg = "SP_STRING_BUFFER_TOO_LONG";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_BAD_ALGO:
                    msg = "SH_BAD_ALGO";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_LONG_MSG:
                    msg = "SH_LONG_MSG";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_READ_ERROR:
                    msg = "SH_READ_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NOT_ENOUGH_MEMORY:
                    msg = "SH_NOT_ENOUGH_MEMORY";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_CANNOT_OPEN:
                    msg = "SH_CANNOT_OPEN";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_WRITE_ERROR:
                    msg = "SH_WRITE_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_CANNOT_OVERWRITE:
                    msg = "SH_CANNOT_OVERWRITE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_TOO_MANY_RELOCATION:
                    msg = "SH_TOO_MANY_RELOCATION";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_BAD_RELOCATION:
                    msg = "SH_BAD_RELOCATION";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_INVALID_HEADER:
                    msg = "SH_INVALID_HEADER";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_TMP_CREATE_ERROR:
                    msg = "SH_TMP_CREATE_ERROR";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_PRG_TOO_SMALL:
                    msg = "SH_PRG_TOO_SMALL";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_PATH_NOT_THERE:
                    msg = "SH_PATH_NOT_THERE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_OUT_OF_RANGE:
                    msg = "SH_OUT_OF_RANGE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NUMBER_EXPECTED:
                    msg = "SH_NUMBER_EXPECTED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NOT_WINFILE:
                    msg = "SH_NOT_WINFILE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_WIN3_OR_HIGHER:
                    msg = "SH_WIN3_OR_HIGHER";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_WIN_VERSION_WARNING:
                    msg = "SH_WIN_VERSION_WARNING";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_SELF_LOAD_FILE:
                    msg = "SH_SELF_LOAD_FILE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_WITHOUT_ENTRY:
                    msg = "SH_WITHOUT_ENTRY";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_BAD_FILESPEC:
                    msg = "SH_BAD_FILESPEC";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_SYNTAX:
                    msg = "SH_SYNTAX";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_BAD_OPTION:
                    msg = "SH_BAD_OPTION";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_TOO_MANY_FSPECS:
                    msg = "SH_TOO_MANY_FSPECS";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_TOO_MANY_SEEDS:
                    msg = "SH_TOO_MANY_SEEDS";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NO_ENC_SEED:
                    msg = "SH_NO_ENC_SEED";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NO_HOOK_WARNING:
                    msg = "SH_NO_HOOK_WARNING";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_UNSUPPORTED_EXE:
                    msg = "SH_UNSUPPORTED_EXE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_TOOMANYFILES:
                    msg = "SH_TOOMANYFILES";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_BAD_FILE_INFO:
                    msg = "SH_BAD_FILE_INFO";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NOT_WIN32FILE:
                    msg = "SH_NOT_WIN32FILE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_INVALID_MACHINE:
                    msg = "SH_INVALID_MACHINE";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_INVALID_SECTION:
                    msg = "SH_INVALID_SECTION";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_INVALID_RELOC:
                    msg = "SH_INVALID_RELOC";
                    break;
                case (int)SafeNet.Superpro.SpReturnCode.SH_NO_PESHELL:
                    msg = "SH_NO_PESHELL";
                    break;
                default: msg = "Unsupported error";
                    break;
            };
            // For example, status 9999 with no matching case yields "Unsupported error (9999)".
            return String.Format("{0} ({1})", msg, status);
        }

        /// <summary>
        /// Starts at 64 and overrides it only for listed feature and version pairs. An unlisted
        /// feature, an unlisted version such as 0 or -1, or a version case with only break keeps
        /// 64, for which qrHash has no entry. For example, le_remotectrl on a 0x100 key gets 64, so
        /// Verify reports false.
        /// </summary>
        private UInt16 AlgorithmID(LicensedAppID appID)
        {
            UInt16 algid = 64;
            switch (appID)
            {
                case LicensedAppID.le_vdlmonitor:
                    switch (KeyVersion)
                    {
                        case 0x301:
                        // Only 0x301 and 0x400 are covered here. A 0x100 key uses 22 and a 0x200
                        // key uses 56; both have table entries.
                        case 0x400: algid = 56; ; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 56; break;
                    }
                    break;
                case LicensedAppID.le_vesselmonitor:
                    switch (KeyVersion)
                    {
                        case 0x200:
                        case 0x301:
                        // A 0x200 key shares algorithm 52 with 0x301 and 0x400, and GetConfig
                        // stores one array for all three.
                        case 0x400: algid = 52; break;
                        case 0x100: algid = 22; break;
                    }
                    break;
                case LicensedAppID.le_pssmonitor:
                    switch (KeyVersion)
                    {
                        case 0x301:
                        case 0x400: algid = 40; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 40; break;
                    }
                    break;

                case LicensedAppID.le_coverage:
                    switch (KeyVersion)
                    {
                        case 0x301:
                        case 0x400: algid = 44; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 44; break;
                    }
                    break;

                case LicensedAppID.le_aisrouter:
                    switch (KeyVersion)
                    {
                        case 0x301:
                        // For this feature, 0x301 and 0x400 use algorithm 8, while the older
                        // versions use 26.
                        case 0x400: algid = 8; break;
                        case 0x100: algid = 26; break;
                        case 0x200: algid = 26; break;
                    }
                    break;
                case LicensedAppID.le_database:
                    switch (KeyVersion)
                    {
                        case 0x301:
                        case 0x400: algid = 48; break;
                        case 0x100: algid = 48; break;
                        case 0x200: algid = 48; break;
                    }
                    break;
                case LicensedAppID.le_remotectrl:
                    switch (KeyVersion)
                    {
                        case 0x100: break;
                        case 0x301:
                        case 0x400: algid = 16; break;
                        case 0x200: algid = 40; break;
                    }
                    break;
                case LicensedAppID.le_gateway:
                    switch (KeyVersion)
                    {
                        case 0x100: break;
                        case 0x200: break;
                        case 0x301:
                        case 0x400: algid = 20; break;
                    }
                    break;
                case LicensedAppID.le_area:
                    switch (KeyVersion)
                    {
                        case 0x100: break;
                        case 0x200: break;
                        case 0x301:
                        case 0x400: algid = 24; break;
                    }
                    break;
                case LicensedAppID.le_monitors:
                    switch (KeyVersion)
                    {
                        case 0x301:
                        case 0x400: algid = 52; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 22; break;
                    }
                    break;
                case LicensedAppID.le_blueforce:
                    switch (KeyVersion)
                    {
                        case 0x100: break;
                        case 0x200: break;
                        case 0x301:
                        case 0x400: algid = 28; break;
                    }
                    break;
                case LicensedAppID.le_vdlmsgtool:
                    switch (KeyVersion)
                    {
                        // For this feature, each of the four versions maps to a different
                        // algorithm.
                        case 0x400: algid = 36; break;
                        case 0x301: algid = 52; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 40; break;
                    }
                    break;
                case LicensedAppID.le_aismonitor:
                    switch (KeyVersion)
                    {
                        case 0x400: algid = 32; break;
                        case 0x301: algid = 52; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 22; break;
                    }
                    break;
                case LicensedAppID.le_collisionmonitor:
                    switch (KeyVersion)
                    {
                        case 0x400: algid = 60; break;
                        case 0x301: algid = 52; break;
                        case 0x100: algid = 22; break;
                        case 0x200: algid = 22; break;
                    }
                    break;
            };

            return algid;
        }

        /// <summary>
        /// Reads LicenseHost from the registry, accepting it only when it is stored as a string,
        /// and builds the query table. Any exception in the whole body is discarded.
        /// </summary>
        private void GetConfig()
        {
            try
            {
                RegistryKey regKey;

                regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryKeyName);
                if (regKey != null)
                {
                    Object host = regKey.GetValue("LicenseHost");
                    if (host is string)
                        licenseHost = host as string;
                    regKey.Close();
                    regKey = null;
                }

                // qrHash is an instance field, so each SuperproDongle builds its own table on
                // construction.
                if (qrHash == null)
                {
                    qrHash = new Dictionary<QueryResponseID, string[]>();
                    //
                    // hard coded query response records
                    //
                    QueryResponseID qrid;
                    UInt16 feature;

                    string[] a = null;

                    // Entries are keyed by key version and algorithm. The versions 256 and 512
                    // equal 0x100 and 0x200, the values GetLicense assigns to older keys.
                    feature = 22;
                    qrid = new QueryResponseID(256, feature);
                    a = new string[] 
	            {
	                "A67E3F537D3AA508",
	                "7C7FEE6A39483337",
	                "0B9B7F4A09294128",
	                "F77556D37928CB16",
	                "7010BE362CF81CC1",
	                "B33E8B08CD4AF886",
	                "D35BFE96683E5BE5",
	                "B93AE879DAA24104",
	                "6960126A3C0C62E6",
	                "8870DD5768F0FD41"
	            };
                    // The same array object is stored under both version keys, so one table serves
                    // both versions.
                    qrHash[qrid] = a;

                    qrid = new QueryResponseID(512, feature);
                    qrHash[qrid] = a;


                    // Versions 0x200 and 0x301 share one array, while 0x400 gets its own set
                    // below.
                    feature = 56;
                    qrid = new QueryResponseID(512, feature);
                    a = new string[] 
	            {
	                "BA8574A519C10715",
	                "482AD1EA9E016146",
	                "A7C9045E1862951B",
	                "62892AFA3CF5B13B",
	                "A6BBDF39DA39133D",
	                "0B60B1C21D5E36C6",
	                "B2EBD54776C61166",
	                "904819ADF974A00F",
	                "1C1A6DC1DFCBD11C",
	                "4FB73AAF0E455268"
	            };
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = new string[]
	            {
	                "559A6D39DECCE34C",
	                "7885F122D4F68F1A",
	                "A0A605C97CA0996F",
	                "462381B32EE8ADB9",
	                "ACC564F536C021C9",
	                "6561774647685E0A",
	                "17972D5892480432",
	                "80BFCE69E77CDF1A",
	                "B721D4159ADDA10E",
	                "B464966EAED1E12E"
	            };


                    // Stored for 0x200, 0x301 and 0x400, matching the versions that select
                    // algorithm 52 in AlgorithmID.
                    feature = 52;
                    a = new string[] 
	            {
	                "BA8574A5B697BD23",
	                "482AD1EA61961775",
	                "A7C9045E826DC4C7",
	                "62892AFA612AB625",
	                "A6BBDF39B0787577",
	                "0B60B1C222E7245B",
	                "B2EBD54707FB590E",
	                "904819ADD2FD4E73",
	                "1C1A6DC1CA5046D3",
	                "4FB73AAFE0AF395C"
	            };
                    qrid = new QueryResponseID(512, feature);
                    qrHash[qrid] = a;

                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;

                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    // As with algorithm 56, 0x400 receives a separate array while 0x200 and 0x301
                    // share one.
                    feature = 40;
                    a = new string[] 
	            {
	                "BD813CA49132C880",
	                "9381F97A78E2D58D",
	                "26C5708AF8445A83",
	                "DD2CDAB4D8B0CA14",
	                "68B5051E7B15D043",
	                "A3D95829BE83DE82",
	                "BD1E12A3CC88C94A",
	                "99E9D23ED803E8C9",
	                "74935C4074075604",
	                "C9C09A7D4F25C192"
	            };
                    qrid = new QueryResponseID(512, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = new string[]
	            {
	                "41B0BC3D806F65E9",
	                "B97DFFBEB6C59080",
	                "A3BE7CC154B4BD21",
	                "64556057A2CDD394",
	                "20ED7C990B35F240",
	                "D88B8EDE29894062",
	                "D566C232AD20EBF0",
	                "4AF97804C8A78818",
	                "3556481F63CA58C3",
	                "86BD43DC1802C521"
	            };

                    // Same sharing pattern as algorithm 40: one array for 0x200 and 0x301 and a
                    // separate one for 0x400.
                    feature = 44;
                    a = new string[] 
	            {
	                "942081C13C158275",
	                "879193997B1E2206",
	                "12F881A9295C936C",
	                "9A7DE3F574272540",
	                "A2E087E478EB8ACB",
	                "875FC2445B5B9F7A",
	                "6DDA088E71D8D64D",
	                "7935BB6BDD12D65B",
	                "41FE4178C6348F35",
	                "804F5946B717E316"
	            };
                    qrid = new QueryResponseID(512, feature);
                    qrHash[qrid] = a;

                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;

                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = new string[]
	            {
	                "44AC853D45D9AF89",
	                "03D3274EB60A3536",
	                "22BAE8ED9080BC5C",
	                "DFF8101164D7F5AE",
	                "E2E6A37D6AC47025",
	                "6F04354578DFBCF4",
	                "E099FE8EFE0DBE94",
	                "539A319507AC62B4",
	                "A0CD8AF3B52FD307",
	                "8E2E261F2500E71C"
	            };

                    // Only 0x301 and 0x400 are stored here, matching the versions that select
                    // algorithm 8.
                    feature = 8;
                    a = new string[] 
	            {
	                "C07E04A369405719",
	                "DED7220B70CDFD81",
	                "A6C1DCB67D39AD08",
	                "58CE8A6EB5289F5C",
	                "2AAE2C03A5BC5638",
	                "3A52FF8F9AD2B00D",
	                "C8504EFE37D6E331",
	                "A28A8BCE2688BEC4",
	                "DF0B9E146E5786B2",
	                "D0317DC0D45E5725"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    // Stored for 0x100 and 0x200, the versions that select algorithm 26 for
                    // le_aisrouter.
                    feature = 26;
                    a = new string[] 
	            {
	                "C7D617FBA5117C08",
	                "8B97EB767A15FDE4",
	                "7218068D741C16E5",
	                "31E51B4A562678CF",
	                "B7326FDE183EBC50",
	                "8D3AF2C29D12EA5F",
	                "8B97EB767A15FDE4",
	                "DBA1D5D7C0695C59",
	                "543D90E2AC0CF80C",
	                "C09ADE0C91F07A38"
	            };
                    qrid = new QueryResponseID(256, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(512, feature);
                    qrHash[qrid] = a;

                    // Stored for all four versions, matching le_database selecting 48 for every
                    // version.
                    feature = 48;
                    a = new string[] 
	            {
	                "A97A0753F0836842",
	                "C7D617FB4141F0CA",
	                "8B97EB76ADB2C06E",
	                "7218068DC2E36D44",
	                "31E51B4A34D9E576",
	                "B7326FDEC121A828",
	                "8D3AF2C2A85BC1A4",
	                "DBA1D5D7D603A735",
	                "543D90E29867C2D7",
	                "C09ADE0C2161D883"
	            };
                    qrid = new QueryResponseID(256, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(512, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    // Algorithms 20, 24, 28, 36, 32, 16 and 60 are stored only for 0x301 and
                    // 0x400. Any other version falls back to 64 or to a shared algorithm in
                    // AlgorithmID.
                    feature = 20;
                    a = new string[] 
	            {
	                "9B1911C0B2C71916",
	                "1C3FE4BA4EBADC25",
	                "12F05901C1744908",
	                "90C14369A03F2984",
	                "26D2D4AD755F48AA",
	                "B651101188AC7094",
	                "833F81451C7700E4",
	                "8B772D8D984BBB4C",
	                "17ECC51F4EEF3B44",
	                "90321FCCE0AD1081"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    feature = 24;
                    a = new string[] 
	            {
	                "CA735DA1D67BCE70",
	                "BDDC9BBDD226B98C",
	                "25B5203A4319C93F",
	                "C9B59A9CD254FE8A",
	                "7099A0B130C17453",
	                "01BDF3C3D623FEC7",
	                "E9E90411E3B448D4",
	                "BD6DB681CB75CADD",
	                "2070648F4A31D1DA",
	                "E88526898EE8923A"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    feature = 28;
                    a = new string[] 
	            {
	                "9E15D9BF68E8A916",
	                "67950D4B2942FCB2",
	                "91ECC52DB45A2F86",
	                "0A64F323F611FF34",
	                "E8CBFB92B8AABFEF",
	                "4DCAB7779C833B47",
	                "8E72BEA1E88B2C2C",
	                "9418E61E0400BC87",
	                "826307F386DB2D43",
	                "97A302107E4E1B14"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    feature = 36;
                    a = new string[] 
	            {
	                "C0370BD87BFBF2A2",
	                "C768E732DC68E384",
	                "2736F4ED1CAA7665",
	                "94569B19FFBDD5AD",
	                "EDFDD71A9F5A7627",
	                "105BA1502CDB6AA1",
	                "F365ABF72E9FC4CE",
	                "F1D8504B4DDF5FAE",
	                "617BCBF0555E4C6F",
	                "6DA4A89229CFFA4B"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    feature = 32;
                    a = new string[] 
	            {
	                "A5F5C8FC1B2241FB",
	                "8DC11C1387E69EFC",
	                "47CD866A491CDD74",
	                "C12474074D5615C4",
	                "F7A1E63944D10146",
	                "B1227E9081D14160",
	                "5AA9A33210D07869",
	                "7D692D748C658B6F",
	                "5834F8D020144B54",
	                "4E711E08D3EE0DD1"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    feature = 16;
                    a = new string[] 
	            {
	                "9FFC37FD77C88F68",
	                "F814CBF23B6A8F2B",
	                "48D5AE121BD52D41",
	                "CBE0149333095AB1",
	                "73AF9970DB446FE0",
	                "DABFD5B19A2303BA",
	                "7AF530ECC1E1584C",
	                "203BF70C40C8F726",
	                "9E6AB051A101BA61",
	                "C06CAB989A80176A"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;

                    feature = 60;
                    a = new string[] 
	            {
	                "0CECFF1FCA9579F4",
	                "678385E91FCAFFB2",
	                "32E93D477D9E6350",
	                "C56A508F293676D6",
	                "AFA5F2F16DEE4AB3",
	                "F0ED39FD5F056B4C",
	                "69EF2F65F9175F98",
	                "909526057F073F1E",
	                "682B4B20EFDFE26B",
	                "B1C17EEDBD102642"
	            };
                    qrid = new QueryResponseID(0x301, feature);
                    qrHash[qrid] = a;
                    qrid = new QueryResponseID(0x400, feature);
                    qrHash[qrid] = a;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Anything not listed maps to NotSupported, which Verify answers with false.
        /// </summary>
        public LicensedFeature AppIDToFeature(LicensedAppID a)
        {
            switch (a)
            {
                case LicensedAppID.le_none_required: return LicensedFeature.NoneRequired;
                case LicensedAppID.le_keyonly: return LicensedFeature.KeyOnly;
                case LicensedAppID.le_vdlmonitor: return LicensedFeature.VdlMonitor;
                case LicensedAppID.le_vesselmonitor: return LicensedFeature.VesselMonitor;
                case LicensedAppID.le_coverage: return LicensedFeature.CoverageTool;
                case LicensedAppID.le_pssmonitor: return LicensedFeature.PssMonitor;
                case LicensedAppID.le_remotectrl: return LicensedFeature.RemoteControl;
                case LicensedAppID.le_aisrouter: return LicensedFeature.AisRouter;
                case LicensedAppID.le_database: return LicensedFeature.AisDatabase;
                case LicensedAppID.le_gateway: return LicensedFeature.Gateway;
                case LicensedAppID.le_area: return LicensedFeature.Area;
                case LicensedAppID.le_monitors: return LicensedFeature.Monitors;
                case LicensedAppID.le_blueforce: return LicensedFeature.Blueforce;
                case LicensedAppID.le_vdlmsgtool: return LicensedFeature.VdlMessageTool;
                case LicensedAppID.le_aismonitor: return LicensedFeature.AisMonitor;
                case LicensedAppID.le_collisionmonitor: return LicensedFeature.CollisionMonitor;
                case LicensedAppID.le_nelements: return LicensedFeature.NElements;
            }
            return LicensedFeature.NotSupported;
        }

        /// <summary>
        /// Anything not listed maps to le_none_required, whose Verify result is true. This mapping
        /// therefore differs from the AppIDToFeature fallback.
        /// </summary>
        public LicensedAppID FeatureToAppID(LicensedFeature f)
        {
            switch (f)
            {
                case LicensedFeature.NoneRequired: return LicensedAppID.le_none_required;
                case LicensedFeature.KeyOnly: return LicensedAppID.le_keyonly;
                case LicensedFeature.VdlMonitor: return LicensedAppID.le_vdlmonitor;
                case LicensedFeature.VesselMonitor: return LicensedAppID.le_vesselmonitor;
                case LicensedFeature.CoverageTool: return LicensedAppID.le_coverage;
                case LicensedFeature.PssMonitor: return LicensedAppID.le_pssmonitor;
                case LicensedFeature.RemoteControl: return LicensedAppID.le_remotectrl;
                case LicensedFeature.AisRouter: return LicensedAppID.le_aisrouter;
                case LicensedFeature.AisDatabase: return LicensedAppID.le_database;
                case LicensedFeature.Gateway: return LicensedAppID.le_gateway;
                case LicensedFeature.Area: return LicensedAppID.le_area;
                case LicensedFeature.Monitors: return LicensedAppID.le_monitors;
                case LicensedFeature.Blueforce: return LicensedAppID.le_blueforce;
                case LicensedFeature.VdlMessageTool: return LicensedAppID.le_vdlmsgtool;
                case LicensedFeature.AisMonitor: return LicensedAppID.le_aismonitor;
                case LicensedFeature.CollisionMonitor: return LicensedAppID.le_collisionmonitor;
                case LicensedFeature.NElements: return LicensedAppID.le_nelements;
            }
            return LicensedAppID.le_none_required;
        }

        /// <summary>
        /// Runs the release logic and tells the garbage collector to skip finalization for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work: it disables the timer and releases the license. A
        /// second call finds disposed set and does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!(disposed))
            {
                if (disposing)
                {
                    if (checkTimer != null)
                    {
                        // The timer is disabled but kept. Setting Enabled to false stops further
                        // scheduled ticks.
                        checkTimer.Enabled = false;
                    }
                    ReleaseLicense();
                }
            }
            disposed = true;
        }

        /// <summary>
        /// A duplicate feature is ignored. A new one is stored as false and then every tracked
        /// feature is re-verified against the key without raising events, so the caller sees the
        /// result through the indexer.
        /// </summary>
        public void AddFeature(LicensedFeature lt)
        {
            LicensedAppID appId = FeatureToAppID(lt);
            if (!features.ContainsKey(appId))
            {
                lock (this.features)
                {
                    features.Add(appId, false);
                }
                this.UpdateFeatures();
            }
        }

        /// <summary>
        /// Synchronized accessors lock on the instance, so adding and removing handlers serialize
        /// with each other and with ReleaseLicense's lock(this).
        /// </summary>
        public event EventHandler<LicenseEventArgs> StateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                stateChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                stateChanged -= value;
            }
        }
    }
}

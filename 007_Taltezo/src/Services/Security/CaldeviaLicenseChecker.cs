/*
 * Holds the process-wide license state: one entry per license source (HWP license, Superpro and
 * Rockey dongles), created once in the private constructor, and one FeatureInfo per registered
 * feature that points at the license granting it. AddFeature picks the granting license when a
 * feature is registered; afterwards dongle StateChanged events flow into Update, which reattaches
 * or detaches features, records the new state and re-raises the change through this class's
 * StateChanged event. The previous_* dictionaries hold the last known states that Update compares
 * against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Taltezo.Services.Security
{
    public class CaldeviaLicenseChecker : ICaldeviaLicense
    {
        private static CaldeviaLicenseChecker _instance;

        /// <summary>
        /// The single instance is created on first access; the getter takes no lock.
        /// </summary>
        public static CaldeviaLicenseChecker Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CaldeviaLicenseChecker();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Keyed by license type; each source appears at most once because every Add* method checks
        /// for its key first.
        /// </summary>
        private Dictionary<LicenseType, ICaldeviaLicenseInt> licenses;
        private Dictionary<LicensedFeature, FeatureInfo> features;

        // Prev-states:
        private Dictionary<LicenseType, Boolean> previous_licstate;
        /// <summary>
        /// Last known validity per feature and the license type that granted it, set in AddFeature
        /// and changed by the event-driven branch of Update.
        /// </summary>
        private Dictionary<LicensedFeature, Boolean> previous_fstate;
        private Dictionary<LicensedFeature, LicenseType> previous_ftype;

        #region Feature info
        /// <summary>
        /// A feature's view of the license currently granting it; every property derives from
        /// LicenseInst, so a null LicenseInst reads as LicenseType.None, "n/a", not valid and null
        /// properties.
        /// </summary>
        public class FeatureInfo
        {
            internal ICaldeviaLicenseInt LicenseInst { get; set; }

            public FeatureInfo(LicensedFeature lt) { Feature = lt; }

            public LicenseType LicenseType
            {
                get { return LicenseInst != null ? LicenseInst.LicenseType : LicenseType.None; }
            }
            public string LicenseBrand
            {
                get { return LicenseInst != null ? LicenseInst.LicenseBrand : "n/a"; }
            }
            public string LicenseHost
            {
                get { return LicenseInst != null ? LicenseInst.LicenseHost : "n/a"; }
            }
            public LicensedFeature Feature { get; private set; }
            /// <summary>
            /// Valid also asks the attached license whether it grants this feature, so attaching a
            /// license does not by itself make the feature valid.
            /// </summary>
            public Boolean Valid { get { return LicenseInst != null && LicenseInst[Feature]; } }

            public Dictionary<string, string> Properties { get { return LicenseInst != null ? LicenseInst.Description : null; } }
        }
        #endregion

        private CaldeviaLicenseChecker()
        {
            licenses = new Dictionary<LicenseType, ICaldeviaLicenseInt>(); 
            features = new Dictionary<LicensedFeature, FeatureInfo>();

            previous_fstate = new Dictionary<LicensedFeature, bool>();
            previous_ftype = new Dictionary<LicensedFeature, LicenseType>();
            previous_licstate = new Dictionary<LicenseType, bool>();
            
            // create licenses:
            AddHWP();
            AddSuperproDongles();
            AddRockeyDongles();
        }

        /// <summary>
        /// Returns null when the license type is unknown, the license has no Description, or the
        /// property is absent.
        /// </summary>
        public string GetLicenseProperty(LicenseType idx, string prop)
        {
            if (licenses.ContainsKey(idx))
            {
                ICaldeviaLicenseInt l = licenses[idx];
                if (l != null && l.Description != null && l.Description.ContainsKey(prop))
                {
                    return licenses[idx].Description[prop];
                }
            }
            return null;
        }
        public string GetLicenseBrandOf(LicenseType idx) { return licenses.ContainsKey(idx) ? licenses[idx].LicenseBrand : null; }
        public Boolean this[LicenseType idx] { get { return licenses.ContainsKey(idx) ? licenses[idx].Valid : false; } }
        public Boolean this[LicensedFeature f] { get { return features.ContainsKey(f) ? features[f].Valid : false; } }
        /// <summary>
        /// Scans license types in the order Enum.GetValues gives (by numeric value) and returns the
        /// first one that grants the feature, matching the lowest-value choice in AddFeature; None
        /// if the feature was never added or no license grants it.
        /// </summary>
        public LicenseType LicenseTypeOf(LicensedFeature f) 
        { 
            if (features.ContainsKey(f))
            {
                foreach (LicenseType l in Enum.GetValues(typeof(LicenseType)))
                {
                    if (licenses.ContainsKey(l))
                    {
                        ICaldeviaLicenseInt li = licenses[l];
                        if (li[f]) return l;
                    }
                }
            }
            return LicenseType.None;
        }

        public string  LicenseBrandOf(LicensedFeature f)
        {
	        LicenseType lt = LicenseTypeOf(f);
	        return lt != LicenseType.None ? GetLicenseBrandOf(lt) : "n/a"; 
        }

        public String LicenseHostOf(LicenseType idx) { return licenses.ContainsKey(idx) ? licenses[idx].LicenseHost : null; }

        /// <summary>
        /// Registering the same feature twice has no effect. Each license is told about the
        /// feature, and the granting license with the lowest numeric LicenseType wins: e.g. if
        /// types with values 1 and 3 both grant it, the value-1 license is attached.
        /// </summary>
        public void AddFeature(LicensedFeature lf)
        {
            if (!features.ContainsKey(lf))
            {
                // create a new info:
                new FeatureInfo(lf);
                // set valid
                Boolean valid = false;
                LicenseType licref = LicenseType.None;
                foreach (ICaldeviaLicenseInt l in licenses.Values)
                {
                    l.AddFeature(lf);
                    // check first
                    if (l[lf] && (licref == LicenseType.None || (int)l.LicenseType < (int)licref))
                    {
                        licref = l.LicenseType;
                        valid = true;
                    }
                }
                // With no granting license, LicenseInst stays null, so the feature reads as
                // invalid until an Update attaches one.
                features.Add(lf, new FeatureInfo(lf) { LicenseInst = (licref == LicenseType.None ? null : licenses[licref]) });
                previous_fstate[lf] = valid;
                previous_ftype[lf] = licref;
            }
        }
        /// <summary>
        /// Unlike the dongles, the HWP license gets no StateChanged handler, so its changes are
        /// seen only by polling through Update().
        /// </summary>
        private void AddHWP()
        {
	        if (!licenses.ContainsKey(LicenseType.TaltezoHWP)) 
	        {
		        ICaldeviaLicenseInt license = new HWPLicense();
		        licenses.Add(license.LicenseType, license);
		        // check first
		        if (license.Valid) Valid = true;
                // The stored previous state is the checker-wide Valid flag as it stands after this
                // license's check.
                previous_licstate[LicenseType.TaltezoHWP] = Valid;
	        }
        }

        private void AddSuperproDongles()
        {
            if (!licenses.ContainsKey(LicenseType.Superpro))
            {
                ICaldeviaLicenseInt l = new SuperproDongle();
                // Dongle state changes arrive through lic_StateChanged and are handled by
                // Update(LicenseEventArgs).
                l.StateChanged += new EventHandler<LicenseEventArgs>(lic_StateChanged);
                licenses.Add(LicenseType.Superpro, l);
                // check first
                if (l.Valid) Valid = true;
                previous_licstate[LicenseType.Superpro] = Valid;
            }
        }

        private void AddRockeyDongles()
        {
            if (!licenses.ContainsKey(LicenseType.Rockey))
            {
                ICaldeviaLicenseInt l = new RockeyDongle();
                l.StateChanged += new EventHandler<LicenseEventArgs>(lic_StateChanged);
                licenses.Add(LicenseType.Rockey, l);
                // check first
                if (l.Valid) Valid = true;
                previous_licstate[LicenseType.Rockey] = Valid;
            }
        }

        void lic_StateChanged(object sender, LicenseEventArgs e)
        {
            if (sender is ICaldeviaLicenseInt) Update(e);
        }

        /// <summary>
        /// Returns false for an unknown type or an empty host, true without change when the host is
        /// already set, the store result when permanent, and otherwise sets the host only in
        /// memory.
        /// </summary>
        public Boolean SetLicenseHost(LicenseType type, string host, bool permanent)
        {
            if (!licenses.ContainsKey(type) || String.IsNullOrEmpty(host)) return false;
            // assure same host value:
            if (host.Equals(licenses[type].LicenseHost)) return true;
            if (permanent) return licenses[type].StoreLicenseHost(host);
            licenses[type].LicenseHost = host;
            return true;
        }

        #region state changed events
        private event EventHandler<LicenseEventArgs> fr;
        public event EventHandler<LicenseEventArgs> StateChanged
        {
            // Handler add and remove lock on the instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { fr += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { fr -= value; }
        }
        #endregion

        #region general routines
        // This is done only for backward compatibility,
        // you should take LicenseType parameter in use! e.g: this[LicenseType.TaltezoHWP]
        public Boolean HWLicense { get { return licenses[LicenseType.TaltezoHWP].Valid; } }

        /// <summary>
        /// Afterwards the license table is empty, so the indexers return false, lookups return null
        /// or None, and HWLicense throws KeyNotFoundException.
        /// </summary>
        public void Dispose()
        {
            foreach (ICaldeviaLicenseInt li in licenses.Values)
            {
                li.Dispose();
            }
            licenses.Clear();
        }

        /// <summary>
        /// Polling form: compares each license's current validity with its stored previous state
        /// and raises StateChanged for a change it finds, without attaching or detaching features
        /// or storing new states.
        /// </summary>
        public void Update() { Update(null); }

        private void Update(LicenseEventArgs lea)
        {
            LicenseType lt = LicenseType.None;
            LicensedFeature lf = LicensedFeature.NElements;

            // The search stops at the first changed license that also changed a feature; if none
            // did, lt is the last changed license and lf stays NElements, which marks a
            // license-level event.
            if (lea == null)
            {
                foreach (KeyValuePair<LicenseType, ICaldeviaLicenseInt> kp in licenses)
                {
                    if (previous_licstate[kp.Key] != kp.Value.Valid)
                    {
                        lt = kp.Key;
                        // now update all the features:
                        foreach (LicensedFeature f in features.Keys)
                        {
                            // Compares this license's grant of f against the feature's stored
                            // state, which may have come from another license.
                            if (kp.Value[f] != previous_fstate[f])
                            {
                                lf = f;
                                break;
                            }
                        }
                        if (lf != LicensedFeature.NElements) break;
                    }
                }
            }
            else
            {
                lt = lea.LicenseType;
                lf = lea.Feature;
                // update licstates:
                if (previous_licstate[lea.LicenseType] != lea.State)
                {
                    // update features: only if valid is true! The state==false is handled seperately!
                    if (lea.State)
                    {
                        // now update all the features:
                        foreach (FeatureInfo fi in features.Values.ToArray())
                        {
                            // A license turning valid is attached to each feature that is not
                            // currently valid, and those features are recorded as valid and
                            // granted by this type; fi.Valid still checks whether the license
                            // grants the feature.
                            if (!fi.Valid)
                            {
                                fi.LicenseInst = licenses[lea.LicenseType];
                                previous_ftype[fi.Feature] = lea.LicenseType;
                                previous_fstate[fi.Feature] = true;
                            }
                        }
                    }
                    else // check state: hmmm, is it to strict?
                    {
                        // now update all the features:
                        foreach (FeatureInfo fi in features.Values.ToArray())
                        {
                            // A license turning invalid is detached only from features it is
                            // currently attached to; those features are not moved to another valid
                            // license here.
                            if (fi.LicenseType == lea.LicenseType)
                            {
                                fi.LicenseInst = null;
                                previous_ftype[fi.Feature] = LicenseType.None;
                                previous_fstate[fi.Feature] = false;
                            }
                        }
                    }
                    // Stored last so the comparison above uses the old state; a repeated event
                    // with the same state changes no features.
                    previous_licstate[lea.LicenseType] = lea.State;
                }
            }
            // do the event stuff:
            if (lt != LicenseType.None && fr != null)
            {
                // The event state is the license's validity for license-level changes (lf is
                // NElements), otherwise the feature's validity after the update.
                Boolean state = lf == LicensedFeature.NElements ? licenses[lt].Valid: features[lf].Valid;
                fr(this, new LicenseEventArgs() { LicenseType = lt, Feature = lf, State = state });
            }
        }
        #endregion

        #region Public checking routines
        /// <summary>
        /// True if any license was valid when it was added.
        /// </summary>
        public Boolean Valid { get; private set; }

        /// <summary>
        /// Always true; no driver check is made.
        /// </summary>
        public Boolean DriverOK { get { return true; } }
        #endregion

        #region Static license utilities
        /// <summary>
        /// Any feature not named here maps to "unsupported".
        /// </summary>
        public static string FeatureToString(LicensedFeature f)
        {
            switch (f)
            {
                case LicensedFeature.VdlMonitor:
                    return "VDL Monitor";
                case LicensedFeature.VesselMonitor:
                    return "Vessel Monitor";
                case LicensedFeature.CoverageTool:
                    return "Coverage Tool";
                case LicensedFeature.PssMonitor:
                    return "PSS Monitor";
                case LicensedFeature.RemoteControl:
                    return "Remote Control";
                case LicensedFeature.AisRouter:
                    return "AIS Router";
                case LicensedFeature.AisDatabase:
                    return "Database and Replay";
                case LicensedFeature.Gateway:
                    return "Gateway";
                case LicensedFeature.Area:
                    return "Area Tool";
                case LicensedFeature.Monitors:
                    return "AIS Monitors (old)";
                case LicensedFeature.Blueforce:
                    return "BlueForce tools";
                case LicensedFeature.VdlMessageTool:
                    return "VDL Message tool";
                case LicensedFeature.AisMonitor:
                    return "AIS Monitor";
                case LicensedFeature.CollisionMonitor:
                    return "Collision Monitor";
                case LicensedFeature.KeyOnly:
                    return "Dongle required only";
                default:
                    return "unsupported";
            }
        }

        /// <summary>
        /// Matches case-insensitively against FeatureToString names in enum value order, so the
        /// first feature whose name matches wins; a name that matches nothing gives NotSupported,
        /// and a null string throws NullReferenceException.
        /// </summary>
        public static LicensedFeature StringToFeature(string s)
        {
            foreach (LicensedFeature f in Enum.GetValues(typeof(LicensedFeature)))
            {
                if (s.Equals(FeatureToString(f), StringComparison.OrdinalIgnoreCase))
                {
                    return f;
                }
            }
            return LicensedFeature.NotSupported;
        }
        #endregion
    }
}

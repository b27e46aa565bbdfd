/*
 * Caches the system information reported by the navigation engine and tells the caller whether a
 * new snapshot changed anything. Update converts the structure's byte buffers to strings and maps
 * the numeric run mode to a DataSourceCategory. It merges GNSS receiver, gyro, correction-link and
 * relative-link entries into keyed dictionaries, and keeps a single IMU entry. For each group,
 * valid entries are added or replaced, and entries marked invalid are removed once the whole array
 * has been scanned. The properties then expose the cached values for display.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.DataStructures.DapNavEngine;
using Taltezo.Services.Conversion;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Convenience class for storing important data from the navigation engine. 
    /// Contains all data necessary for the sys.info view.
    /// </summary>
    public class EngineInfo
    {
        #region Private Member Variables
        private string product_name;
        private string engine_version;
        private string hplib_version;
        private string engine_os;
        private DataSourceCategory operationState; // The source of the data that the system is showing (normal dap data or simulated)
        /// <summary>
        /// Keyed by each entry's own Key; filled and pruned only by Update.
        /// </summary>
        private Dictionary<int, EngineSensorInfo> gnss_receivers;
        private EngineSensorInfo imu;
        private Dictionary<Int16, EngineSensorInfo> gyros;
        private Dictionary<Int16, EngineLinkInfo> corr_links;
        private Dictionary<Int16, EngineLinkInfo> rel_links;
        #endregion

        /// <summary>
        /// Constructor -- init internal status variables.
        /// </summary>
        public EngineInfo()
        {
            // Update never writes an empty product name, so once a name arrives it is kept until a
            // later non-empty name differs.
            product_name = String.Empty;
            engine_version = "";
            hplib_version = "";
            engine_os = "";
            gnss_receivers = new Dictionary<int, EngineSensorInfo>();
            corr_links = new Dictionary<Int16, EngineLinkInfo>();
            rel_links = new Dictionary<Int16, EngineLinkInfo>();
            gyros = new Dictionary<short, EngineSensorInfo>();
        }

        /// <summary>
        /// Fills in data from nav engine structure.
        /// </summary>
        /// <param name="si">The structure containing information.</param>
        /// <returns>true if anything was updated; otherwise false</returns>
        public bool Update(SxNavEngineSystemInfo si)
        {
            // Set by any change in any section below, so one call reports whether the whole
            // snapshot differed from the cache.
            bool update = false;
            // Shared by the four sensor and link sections and cleared after each one, so keys
            // queued for one dictionary are never removed from the next.
            List<Int16> obsolete = new List<short>();

            // Unlike the other three strings, an empty product name is ignored, so a blank buffer
            // leaves the previous name in place.
            string s = Strings.SxByteBufferToString(si.ProductName);
            if (!String.IsNullOrEmpty(s) && !s.Equals(product_name))
            {
                product_name = s;
                update = true;
            }
            
            s = Strings.SxByteBufferToString(si.EngineVersion);
            if (!s.Equals(engine_version))
            {
                engine_version = s;
                update = true;
            }

            s = Strings.SxByteBufferToString(si.EngineOS);
            if (!s.Equals(engine_os))
            {
                engine_os = s;
                update = true;
            }

            s = Strings.SxByteBufferToString(si.HPLib);
            if (!s.Equals(hplib_version))
            {
                hplib_version = s;
                update = true;
            }
            // keep track of the operational state of the engine (normal, simulated etc)
            DataSourceCategory st = DataSourceCategory.Normal;
            // Codes 0 to 4 map as listed; for example 3 gives Replay. Any other code leaves st at
            // Normal.
            switch (si.btRunMode)
            {
                case 0:
                    st = DataSourceCategory.Normal;
                    break;
                case 2:
                    st = DataSourceCategory.Simulated;
                    break;
                case 1:
                    st = DataSourceCategory.Debug;
                    break;
                case 4:
                    st = DataSourceCategory.KSXServices;
                    break;
                case 3:
                    st = DataSourceCategory.Replay;
                    break;
            }
            // On the first call this reports a change only if st differs from the field's default
            // enum value.
            if(operationState != st)
            {
                operationState = st;
                update = true;
            }

            // Gnss receiver info.
            for (int i = 0; i < si.Receiver.Length; i++)
            {
                EngineSensorInfo sgi = new EngineSensorInfo(si.Receiver[i]);
                // A valid entry is stored under its own Key. An invalid one removes the entry
                // whose key equals the array index i. For example, if slot 2 is invalid and key 2
                // is cached, key 2 is queued for removal.
                if (sgi.IsValid)
                {
                    if (gnss_receivers.ContainsKey(sgi.Key))
                    {
                        // The entry is replaced only when Equals reports a difference, so an
                        // unchanged entry keeps its existing instance and does not set update.
                        if (!gnss_receivers[sgi.Key].Equals(sgi))
                        {
                            update = true;
                            gnss_receivers[sgi.Key] = sgi;
                        }
                    }
                    else
                    {
                        gnss_receivers.Add(sgi.Key, sgi);
                        update = true;
                    }
                }
                else
                {
                    if (gnss_receivers.ContainsKey((short)i))
                    {
                        obsolete.Add((Int16)i);
                        update = true;
                    }
                }
            }

            // Removal waits until the array has been fully scanned.
            foreach (Int16 key in obsolete)
            {
                gnss_receivers.Remove(key);
                update = true;
            }

            obsolete.Clear();

            // IMU link info
            EngineSensorInfo imu_info = new EngineSensorInfo(si.IMUInfo);
            // Only a valid IMU reading replaces the cache. An invalid reading keeps the previous
            // IMU, and imu stays null until the first valid one arrives.
            if (imu_info.IsValid && 
                (imu == null || !imu.Equals(imu_info)))
            {
                update = true;
                imu = imu_info;
            }

            // Gyro info
            for (int i = 0; i < si.Gyro.Length; i++)
            {
                // Gyros follow the same add, replace and index-keyed removal rules as the GNSS
                // receivers.
                EngineSensorInfo egi = new EngineSensorInfo(si.Gyro[i]);
                if (egi.IsValid)
                {
                    if (gyros.ContainsKey(egi.Key))
                    {
                        if (!gyros[egi.Key].Equals(egi))
                        {
                            update = true;
                            gyros[egi.Key] = egi;
                        }
                    }
                    else
                    {
                        gyros.Add(egi.Key, egi);
                        update = true;
                    }
                }
                else
                {
                    if (gyros.ContainsKey((short)i))
                    {
                        obsolete.Add((Int16)i);
                        update = true;
                    }
                }
            }

            foreach (Int16 key in obsolete)
            {
                gyros.Remove(key);
                update = true;
            }
            obsolete.Clear();

            // Correction link output info
            for (int i = 0; i < si.LinkInfo.Length; i++)
            {
                // Correction links follow the same rules, with Int16 keys taken from
                // EngineLinkInfo.Key.
                EngineLinkInfo lio = new EngineLinkInfo(si.LinkInfo[i]);
                if (lio.IsValid)
                {
                    if (corr_links.ContainsKey(lio.Key))
                    {
                        if (!corr_links[lio.Key].Equals(lio))
                        {
                            update = true;
                            corr_links[lio.Key] = lio;
                        }
                    }
                    else
                    {
                        corr_links.Add(lio.Key, lio);
                        update = true;
                    }
                }
                else
                {
                    if (corr_links.ContainsKey((Int16)i))
                    {
                        obsolete.Add((Int16)i);
                        update = true;
                    }
                }
            }

            foreach (Int16 key in obsolete)
            {
                // Keys queued in this section were already confirmed present, so this check only
                // guards against the dictionary changing between the scan and the removal.
                if (corr_links.ContainsKey(key))
                {
                    corr_links.Remove(key);
                    update = true;
                }
            }
            obsolete.Clear();
            
            // Relative link info
            for (int i = 0; i < si.RelativeLinkInfo.Length; i++ )
            {
                // Relative links are merged exactly like correction links, into their own
                // dictionary.
                EngineLinkInfo lio = new EngineLinkInfo(si.RelativeLinkInfo[i]);
                if (lio.IsValid)
                {
                    if (rel_links.ContainsKey(lio.Key))
                    {
                        if (!rel_links[lio.Key].Equals(lio))
                        {
                            update = true;
                            rel_links[lio.Key] = lio;
                        }
                    }
                    else
                    {
                        rel_links.Add(lio.Key, lio);
                        update = true;
                    }
                }
                else
                {
                    if (rel_links.ContainsKey((Int16)i))
                    {
                        obsolete.Add((Int16)i);
                        update = true;
                    }
                }
            }

            foreach (Int16 key in obsolete)
            {
                if (rel_links.ContainsKey(key))
                {
                    rel_links.Remove(key);
                    update = true;
                }
            }

            // True if any string, the run mode, the IMU, or any dictionary entry was added,
            // replaced or removed.
            return update;
        }

        /// <summary>
        /// Get an EngineLinkInfo in relation to correction link.
        /// </summary>
        /// <param name="key">The linkkey</param>
        /// <returns>The EngineLinkInfo if found, null otherwise.</returns>
        public EngineLinkInfo GetCorrectionLinkInfo(Int16 key)
        {
            EngineLinkInfo res = null;
            // TryGetValue leaves res as null when the key is absent, which gives the documented
            // null result.
            corr_links.TryGetValue(key, out res);
            return res;
        }

        #region Public Properties
        /// <summary>
        /// Gets the relative link info
        /// </summary>
        public Dictionary<Int16, EngineLinkInfo> RelativeLinkInfo
        {
            // Returns the live dictionary rather than a copy, so a caller's edits change the cache
            // and affect the comparisons made by the next Update.
            get { return rel_links; }
        }
        /// <summary>
        /// Gets the correction link info
        /// </summary>
        public Dictionary<Int16, EngineLinkInfo> LinkInfo
        {
            // Also the live dictionary; GetCorrectionLinkInfo reads this same collection.
            get { return corr_links; }
        }

        /// <summary>
        /// Get/set the product name.
        /// </summary>
        public string ProductName
        {
            get { return product_name; }
            set
            {
                // Setting the name here does not mark anything as changed, and the next Update can
                // overwrite it with a different non-empty name from the engine.
                if (!value.Equals(product_name))
                {
                    product_name = value;
                }
            }
        }
        /// <summary>
        /// Gets the engine version.
        /// </summary>
        public string EngineVersion
        {
            get { return engine_version; }
        }

        /// <summary>
        /// Gets the engine OS.
        /// </summary>
        public string EngineOS
        {
            get { return engine_os; }
        }

        /// <summary>
        /// The source of the nav data (normal, simulator etc)
        /// </summary>
        public DataSourceCategory DataSourceCategory
        {
            // Reflects the run mode from the most recent Update, or the enum default before the
            // first call.
            get { return operationState; }
        }
        /// <summary>
        /// Gets a string describing the hplib version (Vendor/version/date).
        /// </summary>
        public string HpLibVersion
        {
            get { return hplib_version; }
        }

        /// <summary>
        /// Gets a reference to the IMU in use.
        /// </summary>
        public EngineSensorInfo Imu
        {
            // Null until Update has seen a valid IMU entry.
            get { return imu; }
        }

        /// <summary>
        /// Gets a copy of the array of available gnss receivers.
        /// </summary>
        public EngineSensorInfo[] GnssReceivers
        {
            get
            {
                // The array is sized from the current count and filled in dictionary enumeration
                // order. Later changes to the dictionary do not alter it, but its elements are the
                // same EngineSensorInfo objects that the cache holds.
                EngineSensorInfo[] res = new EngineSensorInfo[gnss_receivers.Count];
                int x = 0;
                foreach (int i in gnss_receivers.Keys)
                {
                    res[x++] = gnss_receivers[i];
                }
                return res;
            }
        }

        /// <summary>
        /// Gets a copy of the array of available gyros.
        /// </summary>
        public EngineSensorInfo[] Gyros
        {
            get
            {
                // Built the same way as GnssReceivers, as a snapshot array whose elements are
                // still shared with the cache.
                EngineSensorInfo[] res = new EngineSensorInfo[gyros.Count];
                int x = 0;
                foreach (Int16 i in gyros.Keys)
                {
                    res[x++] = gyros[i];
                }
                return res;
            }
        }
        #endregion
    }
}

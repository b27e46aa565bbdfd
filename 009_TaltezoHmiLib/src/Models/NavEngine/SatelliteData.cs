using System.Collections.Generic;

using Taltezo.Services.SatLib;
using Taltezo.Services.DataStructures.DapNavEngine;
using Taltezo.Services.Conversion;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Satellites currently visible, keyed by system and PRN, with used and tracked counts per
    /// system.
    /// </summary>
    public class SatelliteData
    {
        #region fields

        private Dictionary<SatelliteKey, Satellite> satellites;
        private Dictionary<SatelliteSystem, short> sats_used;
        private Dictionary<SatelliteSystem, short> sats_tracked;

        private bool ionosphere_used ;

        private double timetag;

        // for line of sight calculation
        private static double elevation_mask = Units.DegToRad(10.0);

        #endregion // fields

        #region public properties and methods

        /// <summary>
        /// Value in radians and static, so a change applies to every instance. The default of 10
        /// degrees is about 0.1745.
        /// </summary>
        public static double ElevationMask
        {
            get { return elevation_mask; }
            set { elevation_mask = value; }
        }

        #endregion

        #region constructor

        public SatelliteData()
        {
            satellites = new Dictionary<SatelliteKey, Satellite>();
            sats_used = new Dictionary<SatelliteSystem, short>();
            sats_tracked = new Dictionary<SatelliteSystem, short>();
        }

        #endregion // constructor

        #region public methods

        /// <summary>
        /// Resets all data.
        /// </summary>
        public void Reset()
        {
            // TimeTag is left unchanged.
            sats_tracked.Clear();
            sats_used.Clear();

            satellites.Clear();

            ionosphere_used = false;
        }

        /// <summary>
        /// Returns number of satellites used for this system.
        /// </summary>
        /// <param name="sys">Satellite system.</param>
        /// <returns></returns>
        public int SatellitesUsed(SatelliteSystem sys)
        {
            // A system that has not been updated yet reports 0.
            if (sats_used.ContainsKey(sys))
            {
                return sats_used[sys];
            }

            return 0;
        }

        /// <summary>
        /// Returns number of satellites tracked for this system.
        /// </summary>
        /// <param name="sys">Satellite system.</param>
        /// <returns></returns>
        public int SatellitesTracked(SatelliteSystem sys)
        {
            if (sats_tracked.ContainsKey(sys))
            {
                return sats_tracked[sys];
            }

            return 0;
        }

        /// <summary>
        /// Indicates if ionosphere corrections are used within any satellites.
        /// </summary>
        public bool IonosphereCorrections
        {
            get
            {
                return ionosphere_used;
            }
        }

        /// <summary>
        /// Resets ionosphere corrections.
        /// </summary>
        public void ResetIonosphereCorrections()
        {
            ionosphere_used = false;
        }

        /// <summary>
        /// Called from network handler to update this instance.
        /// </summary>
        /// <param name="system">Satellite system.</param>
        /// <param name="gnss">Updated data.</param>
        /// <param name="updatedSatellites">Satellites that was updated or added.</param>
        /// <param name="removedSatellites">Satellites that are removed. </param>
        public void UpdateSatellites(SatelliteSystem system, SxSystemGnssSystem gnss, List<Satellite> updatedSatellites, List<Satellite> removedSatellites, int expectedGnssReceivers)
        {
            // Appends to the caller's lists without clearing them. Order: per-record update, then
            // counts, then removal of stored satellites of this system missing from the records. A
            // record needs at least one ahSignalType element for the emptiness check.
            foreach (SxSystemSatInfo snc in gnss.Satellite)
            {
                // create satellite if original data is not nonsense (very often an empty record is returned)
                if (snc.btPrn != 0 || snc.fAzimuth != 0 || snc.fElevation != 0 || snc.ahSignalType[0] != 0)
                {
                    bool exists = false;
                    bool updated = false;

                    // get key
                    SatelliteKey key = new SatelliteKey(system, snc.btPrn);
                    Satellite sat = null;

                    // does satellite exist
                    if (satellites.ContainsKey(key))
                    {
                        sat = satellites[key];
                        exists = true;
                    }
                    else
                    {
                        sat = new Satellite(system, snc.btPrn);
                    }

                    // update...
                    updated = sat.Update(snc, expectedGnssReceivers);

                    // A new satellite is stored only when Update reports a change and it is
                    // visible; otherwise it is dropped unreported.
                    if (updated)
                    {
                        // is visible
                        if (sat.Visible)
                        {
                            // add
                            if (!exists)
                            {
                                satellites[key] = sat;
                            }

                            updatedSatellites.Add(sat);
                        }
                        else // remove it
                        {
                            // A satellite that was never stored is not reported as removed.
                            if (exists)
                            {
                                satellites.Remove(key);
                                removedSatellites.Add(sat);
                            }
                        }
                    }

                    // indicate ionospheric corrections
                    if ((sat.FixStatus & CommonDefinitions.FixStatus.FIX_IONO) != 0)
                    {
                        // Checked even for unchanged satellites. The flag is never cleared here,
                        // only by Reset or ResetIonosphereCorrections.
                        ionosphere_used = true;
                    }
                }
            }

            // indicate number of used sats after update...
            sats_used[system] = gnss.hUsedSatellites;
            // Counts come from the system record, not from how many satellites are stored.
            sats_tracked[system] = gnss.hTrackedSatellites;

            // remove all who was not on the satellite list...
            {
                // Keys are gathered first because removing from the dictionary while enumerating
                // Values throws InvalidOperationException.
                List<SatelliteKey> toRemove = new List<SatelliteKey>();

                foreach (Satellite sat in satellites.Values)
                {
                    if (sat.System == system)
                    {
                        // Matched by PRN only, within this system's records.
                        if (System.Linq.Enumerable.FirstOrDefault<SxSystemSatInfo>(gnss.Satellite, satCandidate => satCandidate.btPrn == sat.PRN) == null)
                        {
                            toRemove.Add(new SatelliteKey(system, sat.PRN));
                        }
                    }
                }

                foreach (SatelliteKey key in toRemove)
                {
                    removedSatellites.Add(satellites[key]);
                    satellites.Remove(key);
                }
            }
        }

        #endregion // public methods

        #region properties

        /// <summary>
        /// Returns the internal dictionary itself, so changes made by callers affect this instance.
        /// </summary>
        public Dictionary<SatelliteKey, Satellite> Satellites
        {
            get
            {
                return satellites;
            }
        }

        public double TimeTag
        {
            get { return timetag; }
            set { timetag = value; }
        }

        #endregion // properties

    }
}

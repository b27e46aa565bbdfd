/*
 * Value key for a satellite that is equal to another only when both constellation and PRN match,
 * so it can index dictionaries and sets.
 */
using System;
using Taltezo.Services.SatLib;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Identifies a satellite: its constellation and PRN.
    /// </summary>
    public struct SatelliteKey : IEquatable<SatelliteKey>
    {
        public SatelliteKey(SatelliteSystem system, int prn)
            : this()
        {
            System = system;
            PRN = prn;
        }

        public SatelliteSystem System { get; private set; }

        public int PRN { get; private set; }

        public bool Equals(SatelliteKey other)
        {
            return System == other.System && PRN == other.PRN;
        }

        public override bool Equals(object obj)
        {
            return obj is SatelliteKey && Equals((SatelliteKey)obj);
        }

        public override int GetHashCode()
        {
            // The system goes into the high bits and the PRN is XORed into the low ones; for
            // example, system 2 with PRN 5 gives 131077.
            return ((int)System << 16) ^ PRN;
        }

        public override string ToString()
        {
            return System + " " + PRN;
        }
    }
}

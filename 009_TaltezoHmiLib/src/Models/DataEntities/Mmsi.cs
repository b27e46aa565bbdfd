/*
 * Wraps an AIS MMSI number as an immutable ITargetId. Identity, ordering and hash all come from
 * that one unsigned value. ToString and Parse share the "MMSI:<digits>" text, so a formatted id
 * parses back to an equal one.
 */
using System.Text.RegularExpressions;

namespace Taltezo.HmiLib.Models.DataEntities
{
    using Services;
    using Services.i18n;
    using System;

    /// <summary>
    /// The Unique identityfier used in AIS
    /// </summary>
    /// <remarks>Immutable Type</remarks>
    public class Mmsi : ITargetId
    {
        #region Private Constants

        private const string PATTERN = @"^MMSI:(?<Id>\d+)$";

        #endregion

        private readonly uint _mmsi;

        /// <summary>
        /// Creates an instance of <see cref="Mmsi"/>
        /// </summary>
        /// <param name="mmsi"></param>
        public Mmsi(uint mmsi)
        {
            _mmsi = mmsi;
        }

        public uint Id
        {
            get { return _mmsi; }
        }

        public bool IsValid
        {
            // Zero counts as invalid and every other value as valid.
            get { return (_mmsi != 0); }
        }

        /// <summary>
        /// Orders by numeric Id against any ITargetId, not only Mmsi. An Mmsi and a
        /// SeatrackTargetId with the same number compare as 0 while Equals gives false. A null
        /// other throws NullReferenceException.
        /// </summary>
        public int CompareTo(ITargetId other)
        {
            if (Id < other.Id)
            {
                return -1;
            }

            if (Id == other.Id)
            {
                return 0;
            }

            return 1;
        }

        #region IEquatable<TargetId> Members

        public bool Equals(ITargetId other)
        {
            Mmsi id = other as Mmsi;
            // Only another Mmsi can be equal; null or any other id type gives false.
            return (id != null && Id == id.Id);
        }

        #endregion

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            return Equals(obj as Mmsi);
        }

        public override int GetHashCode()
        {
            // The cast wraps values above int.MaxValue to negatives, e.g. 4294967295 hashes to -1.
            // Equal ids still hash alike.
            return (int) Id;
        }

        public override string ToString()
        {
            return "MMSI:" + Id.ToString(ENFormat.FrameworkCulture);
        }

        #endregion

        /// <summary>
        /// Parses a string to <see cref="Mmsi"/>
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public static ITargetId Parse(string candidate)
        {
            Match m = Regex.Match(candidate, PATTERN);
            if (m.Success)
            {
                // The pattern allows any digit count, so a number above 4294967295 makes
                // uint.Parse throw OverflowException. Text that does not match returns null.
                return new Mmsi(uint.Parse(m.Groups["Id"].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture));
            }
            return null;
        }
    }
}

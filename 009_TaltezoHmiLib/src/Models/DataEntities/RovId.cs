/*
 * Identifies an ROV target by its transponder code string, which drives equality, ordering,
 * hashing and display. A numeric Id is derived on each read from the digits after a single leading
 * letter, so "A12" yields 12.
 */
using System;
using System.Text.RegularExpressions;

namespace Taltezo.HmiLib.Models.DataEntities
{
    using Services;
    using Services.i18n;

    public class RovId : ITargetId
    {
        #region Constants - patterns

        private const string ID_PATTERN = @"^[a-zA-Z](?<ID>\d+)$";

        #endregion

        public RovId(string transponderCode)
        {
            TransponderCode = transponderCode;
        }

        public string TransponderCode { get; private set; }

        public uint Id
        {
            get
            {
                // The match is re-run on every read. Codes such as "AB12", "12" or "A1B" don't
                // match and fall back to uint.MaxValue.
                Match m = Regex.Match(TransponderCode, ID_PATTERN);
                if (m.Success)
                {
                    // Groups[1] is the named ID group because the pattern has no other capturing
                    // group.
                    return uint.Parse(m.Groups[1].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
                }

                return uint.MaxValue;
            }
        }

        public bool IsValid
        {
            get { return !String.IsNullOrEmpty(TransponderCode); }
        }

        #region IEquatable<TargetId> Members

        public bool Equals(ITargetId other)
        {
            RovId id = other as RovId;
            // Ordinal, case-sensitive comparison, so "a1" and "A1" are different targets.
            return id != null && String.Equals(TransponderCode, id.TransponderCode, StringComparison.Ordinal);
        }

        public int CompareTo(ITargetId other)
        {
            RovId id = other as RovId;
            // Ordinal order puts uppercase before lowercase, e.g. "B1" before "a1". Any non-RovId,
            // including null, gives -1.
            return (id != null ? String.Compare(TransponderCode, id.TransponderCode, StringComparison.Ordinal) : -1);
        }
        #endregion

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            return Equals(obj as RovId);
        }

        public override int GetHashCode()
        {
            return TransponderCode.GetHashCode();
        }

        public override string ToString()
        {
            return "ROV ID " + TransponderCode;
        }

        #endregion

    }
}

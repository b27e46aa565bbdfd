/*
 * Sorts a magic number string into four cases, ignoring case. Null or empty gives Missing, and
 * each of the two known constants gives Current or Old. Any other "T" plus six digits gives
 * Unknown, and everything else gives Missing. So "t051008" gives Current, "T123456" gives Unknown,
 * and "T12345" gives Missing.
 */
using System;
using System.Text.RegularExpressions;

namespace Taltezo.Apps.MRC.MRCLibrary.Utility
{
    public enum MagicNumberStatus
    {
        Unknown,
        Current,
        Old,
        Missing
    }

    public static class MagicNumberTester
    {
        private const string MAGIC_NUMBER_GEN5 = "T051008";
        private const string MAGIC_NUMBER_OLD = "T173095";

        public static MagicNumberStatus ValidateMagicNumber(string magicNumber)
        {
            if (string.IsNullOrEmpty(magicNumber))
                return MagicNumberStatus.Missing;

            // Match exact Gen5 magic number
            if (string.Equals(magicNumber, MAGIC_NUMBER_GEN5, StringComparison.OrdinalIgnoreCase))
                return MagicNumberStatus.Current;

            // Match exact old magic number
            if (string.Equals(magicNumber, MAGIC_NUMBER_OLD, StringComparison.OrdinalIgnoreCase))
                return MagicNumberStatus.Old;

            // Explicit match of Tnnnnnn, where n is a number
            if (Regex.IsMatch(magicNumber, @"^T\d{6}$", RegexOptions.IgnoreCase))
                return MagicNumberStatus.Unknown;

            return MagicNumberStatus.Missing;
        }
    }
}

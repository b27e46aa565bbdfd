/*
 * Reads and writes the Seatrack serial-number-to-logical-ID mappings, stored as five pairs of
 * space-separated strings under the keys IDArray1..IDArray5 and NameArray1..NameArray5, each pair
 * holding ten positions. Load parses each pair with ParseSeatracks, padding or cutting both lists
 * to ten entries, and Save cuts SeatrackMappings into five chunks of ten with SeatrackToStrings,
 * padding missing positions with "0000" and "NA".
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using System.Text;
using System.Text.RegularExpressions;
using System;
using System.Globalization;
using System.Linq;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class SeatrackModel : ISeatrackModel
    {
        public ICollection<SeatrackMapping> SeatrackMappings
        {
            get;
            set;
        }

        public bool Load(IStorageContainer container)
        {
            // Stays false for a null container, and SeatrackMappings is then left unchanged.
            bool succeeded = false;
            if (container != null)
            {
                succeeded = true;

                ICollection<SeatrackMapping> resultCandidate = new List<SeatrackMapping>();
                string ids = string.Empty;
                string names = string.Empty;
                for (int i = 1; i <= 5; i++)
                {
                    ids = container.GetString("IDArray" + i.ToString(ENFormat.FrameworkCulture));
                    names = container.GetString("NameArray" + i.ToString(ENFormat.FrameworkCulture));
                    // Any empty or missing pair makes the whole load report failure, but the
                    // remaining pairs are still parsed and the partial list is still assigned.
                    succeeded &= ParseSeatracks(ids, names, ref resultCandidate);
                }
                SeatrackMappings = resultCandidate;
            }
            return succeeded;
        }

        public bool Save(IStorageContainer container)
        {
            bool succeeded = false;

            if (container != null)
            {
                succeeded = true;
                int id = 1;
                string ids = string.Empty;
                string names = string.Empty;
                // Start indexes 0, 10, 20, 30 and 40 go to keys IDArray1 through IDArray5, so at
                // most 50 mappings are stored.
                for (int i = 0; i < 50; i += 10)
                {
                    bool tempSuccessfull = SeatrackToStrings(SeatrackMappings, i, 10, out ids, out names);
                    if (tempSuccessfull)
                    {
                        succeeded &= container.SetString("IDArray" + id.ToString(ENFormat.FrameworkCulture), ids);
                        succeeded &= container.SetString("NameArray" + id.ToString(ENFormat.FrameworkCulture), names);
                    }
                    else
                    {
                        succeeded = false;
                    }
                    id += 1;
                }
            }
            return succeeded;
        }

        private static bool ParseSeatracks(string idCandidate, string nameCandidate, ref ICollection<SeatrackMapping> result)
        {
            bool succeeded = false;
            if (!string.IsNullOrEmpty(idCandidate) && !string.IsNullOrEmpty(nameCandidate))
            {
                // Serials are taken as runs of digits and names as runs of letters and digits, so
                // any other characters only act as separators.
                string[] serialNumbers = SplitString(idCandidate, "\\d+");
                string[] logicalIDs = SplitString(nameCandidate, "[a-zA-Z0-9]+");

                if (serialNumbers.Length != 10)
                {
                    // Padding with "0000" means a short list still yields ten mappings: for "1234
                    // 5678" and "A B", two real mappings follow and eight of serial 0 and name
                    // "NA".
                    serialNumbers = LegalizeArray(serialNumbers, 10, "0000");
                }

                if (logicalIDs.Length != 10)
                {
                    logicalIDs = LegalizeArray(logicalIDs, 10, "NA");
                }

                ushort serialNumber = 0;
                for (int i = 0; i < 10; i++)
                {
                    // A token that does not fit an unsigned 16-bit value, such as "70000", is
                    // skipped, so fewer than ten mappings can result.
                    if (ushort.TryParse(serialNumbers[i], NumberStyles.Integer, ENFormat.FrameworkCulture, out serialNumber))
                    {
                        result.Add(new SeatrackMapping(serialNumber, logicalIDs[i]));
                    }
                }
                succeeded = true;
            }
            return succeeded;
        }

        private static string[] SplitString(string candidate, string pattern)
        {
            MatchCollection serialMatches = Regex.Matches(candidate, pattern);
            string[] serialNumbers = new string[serialMatches.Count];
            int n = 0;
            foreach (Match m in serialMatches)
            {
                serialNumbers[n++] = m.Value;
            }
            return serialNumbers;
        }

        private static string[] LegalizeArray(string[] array, int elementCount, string padString)
        {
            // Longer input is cut to elementCount entries, and shorter input is padded with
            // padString.
            string[] tempArray = new string[elementCount];
            for (int i = 0; i < elementCount; i++)
            {
                if (array.Length > i)
                {
                    tempArray[i] = array[i];
                }
                else
                {
                    tempArray[i] = padString;
                }
            }
            return tempArray;
        }

        /// <summary>
        /// Takes a range of Seatrack mappings and produces two strings; the first string contains
        /// Seatrack id's extracted from the mappings while the second strings holds
        /// the Seatrack Logical Id's from the mappings.
        /// </summary>
        /// <param name="seatracks">Seatrack mappings.</param>
        /// <param name="start">Index of the first mapping to use.</param>
        /// <param name="count">Number of mappings to use.</param>
        /// <param name="ids">First string, id's.</param>
        /// <param name="names">Second string, logical id's.</param>
        private static bool SeatrackToStrings(ICollection<SeatrackMapping> seatracks, int start, int count, out string ids, out string names)
        {
            ids = string.Empty;
            names = string.Empty;
            StringBuilder sbId = new StringBuilder();
            StringBuilder sbName = new StringBuilder();

            List<SeatrackMapping> seatrackMappings = seatracks.ToList();
            bool normalRange = true;
            // With 13 mappings, start 20 gives no entries and ten padding slots, while start 10
            // cuts count to 3 and adds seven padding slots.
            if (start > seatrackMappings.Count)
            {
                normalRange = false;
                count = 0;
            }
            else if (start + count > seatrackMappings.Count)
            {
                count = seatrackMappings.Count - start;
            }

            if (normalRange)
            {
                string logicalId;
                foreach (SeatrackMapping seatrackSetup in seatrackMappings.GetRange(start, count))
                {
                    // An empty logical ID is written as "NA" so the name list keeps one token per
                    // serial and positions stay aligned on load.
                    logicalId = string.IsNullOrEmpty(seatrackSetup.LogicalID) ? "NA" : seatrackSetup.LogicalID;
                    // Serials are zero-padded to at least four digits, e.g. 42 becomes "0042",
                    // which matches the "0000" padding.
                    sbId.AppendFormat(ENFormat.FrameworkCulture, "{0:0000} ", seatrackSetup.SerialNumber);
                    sbName.AppendFormat(ENFormat.FrameworkCulture, "{0} ", logicalId);
                }
            }

            for (int i = 0; i < 10 - count; i++)
            {
                sbId.AppendFormat(ENFormat.FrameworkCulture, "{0} ", "0000");
                sbName.AppendFormat(ENFormat.FrameworkCulture, "{0} ", "NA");
            }

            // Trim removes the trailing space left by the last appended token.
            ids = sbId.ToString().Trim();
            names = sbName.ToString().Trim();
            return true;
        }
    }
}

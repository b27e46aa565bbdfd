/*
 * Decides whether an NMEA sentence passes, from a configuration string of the form NMEA ALL|NONE
 * followed by sentence mnemonics, and applies rewrite filters to each sentence it checks.
 * SetFilter parses the string into the mnemonic list and the exclude flag and may add a
 * talker-replacing filter; IsValid then uses both.
 */
namespace Taltezo.Services.Nmea
{
    using System;

    public class NmeaFilter
    {
        private bool excludeFilter;
        private System.Collections.Generic.List<Taltezo.Services.Nmea.INmeaFilter> filters;
        private System.Collections.Generic.List<string> mnemonics;

        public bool IsValid(NmeaSentence sentence)
        {
            bool flag = false;
            // With no mnemonic list, ALL accepts every sentence and NONE rejects every sentence.
            if ((this.mnemonics == null) || (this.mnemonics.Count == 0))
            {
                flag = !this.excludeFilter;
            }
            else
            {
                string sMnemonic = "";
                // Proprietary addresses starting with P have no two-letter talker, so the mnemonic
                // starts one character earlier; GPGGA gives GGA.
                if (sentence.Address[0] == 'P')
                {
                    sMnemonic = sentence.Address.Substring(1, 3);
                }
                else
                {
                    sMnemonic = sentence.Address.Substring(2, 3);    
                }
                if (mnemonics.Contains(sMnemonic))
                {
                    // Listed mnemonics are rejected under ALL and accepted under NONE; unlisted
                    // ones get the opposite verdict.
                    flag = this.excludeFilter;
                }
                else
                {
                    flag = !this.excludeFilter;
                }
            }
            // The filters run whatever the verdict was.
            if (filters != null)
            {
                for (int i = 0; i < this.filters.Count; i++)
                {
                    this.filters[i].Process(ref sentence);
                }
            }
            return flag;
        }

        public string SetFilter
        {
            set
            {
                // Each assignment starts a fresh list; a string of fewer than two words leaves it
                // empty and keeps the earlier exclude flag. Filters added by earlier assignments
                // are kept.
                this.mnemonics = new System.Collections.Generic.List<string>();
                string[] strArray = value.Split(new char[] { ' ' });
                if (strArray.Length >= 2)
                {
                    if (strArray[0] != "NMEA")
                    {
                        throw new ArgumentException("First line of NMEA filter configuration has to be NMEA ALL/NONE <msglist>");
                    }
                    if (strArray[1] == "ALL")
                    {
                        this.excludeFilter = false;
                    }
                    else if (strArray[1] == "NONE")
                    {
                        this.excludeFilter = true;
                    }
                    else
                    {
                        throw new ArgumentException("Second keyword of the NMEA filter configuration has to be ALL or NONE");
                    }
                    for (int i = 2; i < strArray.Length; i++)
                    {
                        // A leading + or - is stripped and otherwise ignored.
                        if ((strArray[i][0] == '+') || (strArray[i][0] == '-'))
                        {
                            this.mnemonics.Add(strArray[i].Substring(1));
                        }
                        else
                        {
                            this.mnemonics.Add(strArray[i]);
                        }
                    }

                    // REPLACE_TALKER and its argument also stay in the mnemonic list: NMEA ALL GGA
                    // -RMC REPLACE_TALKER GP yields GGA, RMC, REPLACE_TALKER, GP plus a filter
                    // setting the talker to GP.
                    int index = this.mnemonics.FindIndex((string i) => i == "REPLACE_TALKER"); 
                    if (index >= 0)
                    {
                        if (filters == null)
                        {
                            filters = new System.Collections.Generic.List<Taltezo.Services.Nmea.INmeaFilter>();
                        }
                        if (index + 1 < mnemonics.Count && !string.IsNullOrEmpty(mnemonics[index + 1]))
                        {
                            filters.Add(new NmeaTalkerFilter(this.mnemonics[index + 1]));
                        }
                        else
                        {
                            throw new ArgumentException("REPLACE_TALKER filter has to be followed by a talker argument");
                        }
                    }
                }
            }
        }
    }
}

/*
 * Reads status text line by line and skips blank lines and lines that start with '%'. Each
 * remaining line is tried first as an event segment and, only when that gives null, as a "key :
 * value" status segment. Events are kept in order. For a status key, only the first non-empty
 * value is stored. Calling Parse more than once adds to the same collections. Callers then look up
 * a value by key, with a default, or split a value into space-separated words.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Taltezo.Apps.MRC.MRCLibrary.Parsing
{
    public class StatusFileParser
    {
        public StatusFileParser()
        {
            _statusElements = new Dictionary<string, string>();
            _eventElements = new List<EventSegment>();
        }

        public void Parse(string fileName)
        {
            // A missing file is silently ignored and leaves the collections unchanged.
            if (File.Exists(fileName))
            {
                // The file is decoded with Windows code page 1252.
                var encoding = Encoding.GetEncoding(1252);
                using (StreamReader srStatusFile = new StreamReader(fileName, encoding))
                {
                    Parse(srStatusFile);

                    srStatusFile.Close();
                }
            }
        }

        public void Parse(StreamReader reader)
        {
            string strLine = string.Empty;

            while ((strLine = reader.ReadLine()) != null)
            {
                strLine = strLine.Trim();

                // Trimming first means a '%' after leading spaces still marks a line to skip.
                if (strLine.Length > 0 && strLine[0] != '%')
                {
                    // Event parsing has priority, so a line that matches both forms is stored only
                    // as an event.
                    EventSegment evSeg = EventSegment.Parse(strLine);

                    if (evSeg == null)
                    {
                        StatusSegment statSeg = StatusSegment.Parse(strLine);
                        if (statSeg != null)
                        {
                            // The first stored value for a key wins, and later lines with the same
                            // key are ignored.
                            if (!_statusElements.ContainsKey(statSeg.Key))
                            {
                                string val = statSeg.Value;
                                // Empty values are not stored, so for "Mode : " followed by "Mode
                                // : AHRS", the second line supplies the value.
                                if (val.Length > 0)
                                {
                                    _statusElements.Add(statSeg.Key, val.Trim());
                                }
                            }
                        }
                    }
                    else
                    {
                        _eventElements.Add(evSeg);
                    }
                }
            }
        }

        public ICollection<EventSegment> Events { get { return _eventElements; } }

        public string GetStatusValue(string key)
        {
            return (GetStatusValue(key, string.Empty));
        }

        /// <summary>
        /// Returns defaultValue when the key was never stored, including keys whose lines had empty
        /// values.
        /// </summary>
        public string GetStatusValue(string key, string defaultValue)
        {
            string value = string.Empty;

            if (!_statusElements.TryGetValue(key, out value))
                value = defaultValue;

            return value;
        }

        /// <summary>
        /// Splits on single spaces and drops empty entries, so "A  B C" gives A, B and C; tabs are
        /// not split. A missing key or blank value gives an empty list.
        /// </summary>
        public List<string> GetStatusValueAsList(string key)
        {
            List<string> list = new List<string>();

            string value = string.Empty;
            
            if (!_statusElements.TryGetValue(key, out value))
                return list;

            if (string.IsNullOrWhiteSpace(value))
                return list;

            list = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            return list;
        }

        private Dictionary<string, string> _statusElements;
        private List<EventSegment> _eventElements;
    }

    internal class StatusSegment
    {
        /// <summary>
        /// The key allows letters, digits, underscore, whitespace, parentheses and dots, and must
        /// be followed by whitespace, a colon and whitespace. "Serial No. : 12" gives key "Serial
        /// No." and value "12". "A:B" does not match. Because the key cannot contain a colon, "A :
        /// B : C" gives key "A" and value "B : C".
        /// </summary>
        private const string PATTERN = @"^(?<key>[a-zA-Z0-9_\s\(\)\.]+)\s+:\s+(?<value>.*)";

        protected StatusSegment(string key, string value)
        {
            _key = key;
            _value = value;
        }

        public string Key { get { return _key; } }

        public string Value { get { return _value; } }

        /// <summary>
        /// Returns null when the line does not match; both parts are trimmed.
        /// </summary>
        public static StatusSegment Parse(string line)
        {
            StatusSegment segment = null;

            var match = Regex.Match(line, PATTERN);

            if (match.Success)
            {
                var key = match.Groups["key"].Value.Trim();
                var val = match.Groups["value"].Value.Trim();

                segment = new StatusSegment(key, val);
            }

            return segment;
        }

        private string _key;
        private string _value;
    }
}

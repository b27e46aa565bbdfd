using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.Apps.MRC.MRCLibrary.Parsing
{
    /// <summary>
    /// One .cfu configuration file (code page 1252). Lines starting with '%' are comments; the first
    /// other line is the magic number when it has the form Tnnnnnn; every further line is
    /// "KEY value % comment". Keys ignore case and keep their file order. Old files (T173095) write
    /// "KEY=value" and are converted against the defaults.
    /// </summary>
    public class MruConfigFile
    {
        private const string LINE_PATTERN = @"^(?<key>[^\s=%]+)\s*=?\s*(?<value>[^%]*?)\s*(%\s*(?<comment>.*))?$";

        private class Entry
        {
            public string Key;
            public string Value;
            public string Comment;
            public string Line;
        }

        private readonly List<Entry> _lines = new List<Entry>();
        private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);

        public string MagicNumber { get; set; }

        public bool IsMgcFile { get; private set; }

        public IEnumerable<string> Keys
        {
            get
            {
                var keys = new List<string>();
                foreach (var entry in _lines)
                {
                    if (entry.Key != null) keys.Add(entry.Key);
                }
                return keys;
            }
        }

        /// <summary>
        /// Leaves the stream open. A default file is always read as an MRU file.
        /// </summary>
        public bool ReadFile(Stream stream, IMUType mruType, bool isDefault)
        {
            IsMgcFile = !isDefault && MruTypeTester.IsMgc(mruType);
            return Read(stream, null);
        }

        /// <summary>
        /// Reads an old file and keeps only the keys the defaults know, under the defaults' spelling
        /// and with their comments; convertMagic gives it the defaults' magic number.
        /// </summary>
        public bool ReadAndConvertOldFile(Stream stream, MruConfigFile defaults, bool convertMagic)
        {
            if (defaults == null || !Read(stream, defaults))
            {
                return false;
            }
            if (convertMagic)
            {
                MagicNumber = defaults.MagicNumber;
            }
            return true;
        }

        private bool Read(Stream stream, MruConfigFile defaults)
        {
            _lines.Clear();
            _entries.Clear();
            MagicNumber = null;
            bool first = true;
            try
            {
                using (var reader = new StreamReader(stream, Encoding.GetEncoding(1252), false, 1024, true))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string trimmed = line.Trim();
                        if (trimmed.Length == 0 || trimmed[0] == '%')
                        {
                            if (defaults == null) _lines.Add(new Entry { Line = line });
                            continue;
                        }
                        if (first)
                        {
                            first = false;
                            if (Regex.IsMatch(trimmed, @"^T\d{6}$", RegexOptions.IgnoreCase))
                            {
                                MagicNumber = trimmed;
                                continue;
                            }
                        }
                        Match match = Regex.Match(trimmed, LINE_PATTERN);
                        if (!match.Success) continue;

                        string key = match.Groups["key"].Value;
                        string comment = match.Groups["comment"].Value;
                        if (defaults != null)
                        {
                            Entry known;
                            if (!defaults._entries.TryGetValue(key, out known)) continue;
                            key = known.Key;
                            comment = known.Comment;
                        }
                        if (_entries.ContainsKey(key)) continue;
                        var entry = new Entry { Key = key, Value = match.Groups["value"].Value, Comment = comment };
                        entry.Line = defaults == null ? trimmed : Compose(entry);
                        _lines.Add(entry);
                        _entries.Add(key, entry);
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the magic number and every line in file order; the stream is left open.
        /// </summary>
        public void WriteFile(Stream stream)
        {
            using (var writer = new StreamWriter(stream, Encoding.GetEncoding(1252), 1024, true))
            {
                if (!string.IsNullOrEmpty(MagicNumber)) writer.WriteLine(MagicNumber);
                foreach (var entry in _lines)
                {
                    writer.WriteLine(entry.Line);
                }
            }
        }

        public bool ContainsKey(string key)
        {
            return _entries.ContainsKey(key);
        }

        /// <summary>
        /// Gives null for a key the file does not hold.
        /// </summary>
        public string GetValue(string key)
        {
            Entry entry;
            return _entries.TryGetValue(key, out entry) ? entry.Value : null;
        }

        public bool SetValue(string key, string value)
        {
            Entry entry;
            if (!_entries.TryGetValue(key, out entry) || value == null) return false;
            entry.Value = value.Trim();
            entry.Line = Compose(entry);
            return true;
        }

        public string GetComment(string key)
        {
            Entry entry;
            return _entries.TryGetValue(key, out entry) ? entry.Comment : null;
        }

        public bool SetComment(string key, string comment)
        {
            Entry entry;
            if (!_entries.TryGetValue(key, out entry)) return false;
            entry.Comment = comment ?? string.Empty;
            entry.Line = Compose(entry);
            return true;
        }

        /// <summary>
        /// The line as it stands in the file (or as rewritten by SetValue/SetComment).
        /// </summary>
        public string GetLine(string key)
        {
            Entry entry;
            return _entries.TryGetValue(key, out entry) ? entry.Line : null;
        }

        /// <summary>
        /// Appends a line read from another file; false when the key is already held or the line is
        /// not a "KEY value" line.
        /// </summary>
        public bool AddLine(string key, string line)
        {
            Match match = Regex.Match(line.Trim(), LINE_PATTERN);
            if (_entries.ContainsKey(key) || !match.Success) return false;
            var entry = new Entry { Key = key, Value = match.Groups["value"].Value, Comment = match.Groups["comment"].Value, Line = line.Trim() };
            _lines.Add(entry);
            _entries.Add(key, entry);
            return true;
        }

        private static string Compose(Entry entry)
        {
            string line = entry.Value.Length > 0 ? entry.Key + " " + entry.Value : entry.Key;
            return string.IsNullOrEmpty(entry.Comment) ? line : line + " % " + entry.Comment;
        }
    }
}

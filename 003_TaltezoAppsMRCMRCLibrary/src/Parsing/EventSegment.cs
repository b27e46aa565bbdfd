using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Taltezo.Apps.MRC.MRCLibrary.Parsing
{
    /// <summary>
    /// One event line of the status file: "yyyy-MM-dd HH:mm:ss text".
    /// </summary>
    public class EventSegment
    {
        private const string PATTERN = @"^(?<time>\d{4}-\d{2}-\d{2}\s+\d{2}:\d{2}:\d{2})\s+(?<text>.+)$";

        public DateTime Time { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Gives null for a line that is not an event.
        /// </summary>
        public static EventSegment Parse(string line)
        {
            Match match = Regex.Match(line, PATTERN);
            DateTime time;
            if (!match.Success || !DateTime.TryParseExact(Regex.Replace(match.Groups["time"].Value, @"\s+", " "),
                "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return null;
            }
            return new EventSegment { Time = time, Text = match.Groups["text"].Value.Trim() };
        }
    }
}

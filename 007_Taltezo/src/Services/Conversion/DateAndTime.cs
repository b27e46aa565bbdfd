using System;
using System.Globalization;


namespace Taltezo.Services.Conversion
{
	/// <summary>
	/// Conversion methods for dates and times.
	/// </summary>
	public class DateAndTime
	{
		/// <summary>
		/// Only static members are used, so no instance is ever created.
		/// </summary>
		private DateAndTime()
		{
		}

		/// <summary>
		/// Formats a date in the appropriat system culture date format.
		/// </summary>
		/// <param name="date">The date to format string bashed on.</param>
		/// <returns>The date as a string</returns>
		public static string SystemDateFormat(DateTime date)
		{
			return date.ToShortDateString();
		}
		/// <summary>
		/// Formats a date on the ISO YYYY-MM-DD format
		/// </summary>
		/// <param name="date">The date to format string bashed on.</param>
		/// <returns>The date as a string</returns>
		public static string ISODateFormat(DateTime date)
		{
			// Custom formats use the thread's current culture for month names; ':' and '/' become
			// that culture's separators, while '-' and '.' stay literal.
			return date.ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// Formats a date on the long month name format (d. MMMMM yyyy)
		/// </summary>
		/// <param name="date">The date to format string bashed on.</param>
		/// <returns>The date as a string</returns>
		public static string USDateFormat(DateTime date)
		{
			// Five M's give the full month name, just as four would; the day has no leading zero,
			// so day 5 of March prints "5. March" and the year.
			return date.ToString("d. MMMMM yyyy");
		}
        /// <summary>
        /// Formats a date on the short month name format (d. MMM yyyy)
        /// </summary>
        /// <param name="date">The date to format string bashed on.</param>
        /// <returns>The date as a string</returns>
        public static string USShortDateFormat(DateTime date)
        {
            return date.ToString("d. MMM yyyy");
        }

		/// <summary>
		/// Formats a date on the little endian short format (dd.mm.yy)
		/// </summary>
		/// <param name="date">The date to format string bashed on.</param>
		/// <returns>The date as a string</returns>
		public static string LittleEndianShortFormat(DateTime date)
		{
			return date.ToString("dd.MM.yy");
		}

		/// <summary>
		/// Formats a date on the little endian long format (dd.mm.yyyy)
		/// </summary>
		/// <param name="date">The date to format string bashed on.</param>
		/// <returns>The date as a string</returns>
		public static string LittleEndianFormat(DateTime date)
		{
			return date.ToString("dd.MM.yyyy");
		}

		/// <summary>
		/// Formats a date based upon the current date format setting.
		/// </summary>
		/// <param name="date">The date to convert</param>
		/// <returns>formatted date string.</returns>
		public static string CurrentDateFormat(DateTime? date)
		{
			// Each style has its own placeholder for a null date; an unlisted enum value falls
			// back to ISO.
			switch (current_df)
			{
				case DateFormat.ISODate:
					if (date != null) return ISODateFormat(date.Value);
					return "----/--/--";
				case DateFormat.SystemDate:
					if (date != null) return SystemDateFormat(date.Value);
					return "--/--/----";
				case DateFormat.USDate:
					if (date != null) return USDateFormat(date.Value);
					return "--/--/----";
                case DateFormat.USShortDate:
                    if (date != null) return USShortDateFormat(date.Value);
                    return "--/--/--";
				case DateFormat.LittleEndian:
					if (date != null) return LittleEndianFormat(date.Value);
					return "------";
				case DateFormat.LittleEndianShort:
					if (date != null) return LittleEndianShortFormat(date.Value);
					return "------";
				default:
					if (date != null) return ISODateFormat(date.Value);
					return "----/--/--";
			}
		}

		/// <summary>
		/// Sets the current date format
		/// </summary>
		public static void SetCurrentDateFormat(DateFormat format)
		{
			// The event fires only on an actual change, with a null sender because the event is
			// static.
			if (current_df != format)
			{
				current_df = format;
				if(DateFormatChanged != null)
				       DateFormatChanged(null, EventArgs.Empty);
			}
		}
		private static DateFormat current_df = DateFormat.ISODate;

		/// <summary>
		/// Formats a time in the appropriat system culture time zone format.
		/// </summary>
		/// <param name="time">The time to format string bashed on.</param>
		/// <returns>The time as a string</returns>
		public static string SystemTimeFormat(DateTime time)
		{
			return time.ToLongTimeString();
		}

		/// <summary>
		/// Formats a time in the ISO HH:mm:ss time format.
		/// </summary>
		/// <param name="time">The time to format string bashed on.</param>
		/// <returns>The time as a string</returns>
		public static string ISOTimeFormat(DateTime time)
		{
			return time.ToString("HH:mm:ss");
		}

		/// <summary>
		/// Formats a time in the ISO HH:mm time format.
		/// </summary>
		/// <param name="time">The time to format string bashed on.</param>
		/// <returns>The time as a string</returns>
		public static string ISOTimeFormatNoSeconds(DateTime  time)
		{
			return time.ToString("HH:mm");
		}

		private static System.IFormatProvider enformat;

		/// <summary>
		/// Formats a time in the US h:mm:ss tt time format.
		/// </summary>
		/// <param name="time">The time to format string bashed on.</param>
		/// <returns>The time as a string</returns>
		public static string USTimeFormat(DateTime time)
		{
			if (enformat == null)
			{
				// The en-us format data is looked up once and kept, so AM/PM designators appear
				// whatever the current culture is.
				enformat = CultureInfo.GetCultureInfo("en-us").DateTimeFormat;
			}
			// For example, 14:05:09 becomes "2:05:09 PM".
			return String.Format(enformat, "{0:h:mm:ss tt}", time);
		}
		
		/// <summary>
		/// Formats a time based upon the current time format setting.
		/// </summary>
		/// <param name="time">The time to convert</param>
		/// <returns>formatted time string.</returns>
		public static string CurrentTimeFormat(DateTime? time)
		{
			if (time != null)
			{
				switch (current_tf)
				{
					case TimeFormat.ISOTimeFormat:
						return ISOTimeFormat(time.Value);
					case TimeFormat.SystemTimeFormat:
						return SystemTimeFormat(time.Value);
					case TimeFormat.USTimeFormat:
						return USTimeFormat(time.Value);
					default:
						return ISOTimeFormat(time.Value);
				}
			}
			// A null time gives this placeholder whatever format is selected.
			return "--:--:--";
		}
        
		/// <summary>
		/// Sets the current time format
		/// </summary>
		public static void SetCurrentTimeFormat(TimeFormat format)
		{
			if (current_tf != format)
			{
				current_tf = format;
				if(TimeFormatChanged != null)
					TimeFormatChanged(null, EventArgs.Empty);
			}
		}

        public static TimeFormat GetCurrentTimeFormat()
        {
            return current_tf;
        }

		private static TimeFormat current_tf = TimeFormat.ISOTimeFormat;

        /// <summary>
        /// Converts a clock string on the HHmmss.ff format to a date time object.
        /// </summary>
        /// <param name="str">The time string to convert </param>
        /// <param name="refTime">The reference date and time. Used to compute what day we are on</param>
        /// <exception cref="System.Exception">
        /// Any exceptions throgned from the numeric conversion functions.
        /// </exception>
        public static DateTime ClockStringToDateTime(String str, DateTime refTime) 
        {
            DateTime res;
            res = refTime;
            // Drops the time of day so the parts below are added to midnight of the reference day;
            // Kind is kept.
            res-= res.TimeOfDay;
            res=res.AddHours(int.Parse(str.Substring(0, 2)));
            res=res.AddMinutes(int.Parse(str.Substring(2, 2)));
            res=res.AddSeconds(int.Parse(str.Substring(4, 2)));
            // The layout is HHmmss.ff: index 6 is skipped and the two digits after it are
            // hundredths, so "123456.78" gives 12:34:56.780. Input shorter than 9 characters makes
            // Substring throw.
            res=res.AddMilliseconds(int.Parse(str.Substring(7, 2)) * 10);
            // A result more than one minute after the reference is taken as the previous day; with
            // a reference of 00:00:30, "235959.00" gives 23:59:59 the day before. Up to one minute
            // ahead is kept on the same day.
            if (res > refTime)
            {
                if((res-refTime).TotalMinutes > 1)
                    res -= TimeSpan.FromDays(1);
            }

            return res;
        }

        public static DateTime DateAndClockStrToDate(string ts)
        {
            int year, month, day;
            int hour, min;
            int sec = 0;
            int ms = 0;
            DateTime ret = DateTime.MinValue;

            try
            {
                // The layout is yyyyMMdd, one skipped character, then HHmm. Each length check
                // comes before its Substring, so short input fails the test and returns
                // DateTime.MinValue instead of throwing.
                if(ts.Length >= 4
                    && int.TryParse(ts.Substring(0, 4), out year)
                    && ts.Length >= 6
                    && int.TryParse(ts.Substring(4, 2), out month)
                    && ts.Length >= 8
                    && int.TryParse(ts.Substring(6, 2), out day)
                    && ts.Length >= 11
                    && int.TryParse(ts.Substring(9, 2), out hour)
                    && ts.Length >= 13
                    && int.TryParse(ts.Substring(11, 2), out min))
                {
                    // Seconds are optional and stay 0 if absent; a failed TryParse also writes 0.
                    if(ts.Length >= 15 && int.TryParse(ts.Substring(13, 2), out sec))
                    {
                        if(ts.Length >= 18)
                            int.TryParse(ts.Substring(16), out ms);
                    }
                    // Out-of-range parts such as month 13 or ms 1000 throw
                    // ArgumentOutOfRangeException, which the ArgumentException handler turns into
                    // DateTime.MinValue.
                    ret = new DateTime(year, month, day, hour, min, sec, ms);
                }
            }
            catch (ArgumentException)
            {
                ret = DateTime.MinValue;
            }

            return ret;
        }



		/// <summary>
		/// Raised when the time format changes.
		/// </summary>
		public static event System.EventHandler TimeFormatChanged;
        /// <summary>
        /// Raised with a null sender, and only when SetCurrentDateFormat changes the value.
        /// </summary>
        public static event System.EventHandler DateFormatChanged;
	}
}

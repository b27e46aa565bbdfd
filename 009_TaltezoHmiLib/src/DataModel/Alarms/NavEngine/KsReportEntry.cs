/*
 * Holds one debug message received from a server, paired with a timestamp taken on arrival. Parse
 * builds an entry from a raw line. The properties only read the values set in the constructor.
 */
using System;
using Taltezo.Services.AppFramework.Events;

namespace Taltezo.HmiLib.DataModel.Alarms.NavEngine
{
	public class KsReportEntry : IServerDebugEntry
	{
		private DateTime _time;
		private string _message;

		public KsReportEntry(DateTime time, string message)
		{
			_time = time;
			_message = message;
		}

		public DateTime Time
		{
			get { return _time; }
		}

		public string Message
		{
			get { return _message; }
		}

		/// <summary>
		/// A null candidate throws NullReferenceException at the Length check. A candidate of
		/// exactly "\r\n" is kept as-is because the length must exceed 2. The time is the local
		/// receive time, not a value read from the text.
		/// </summary>
		public static KsReportEntry Parse(string candidate)
		{
			//Remove "\r\n" at the end of the message!!
			if (candidate.Length > 2 && String.Equals(candidate.Substring(candidate.Length - 2), "\r\n", StringComparison.Ordinal))
				candidate = candidate.Substring(0, candidate.Length - 2);
			return new KsReportEntry(DateTime.Now, candidate);
		}
	}
}

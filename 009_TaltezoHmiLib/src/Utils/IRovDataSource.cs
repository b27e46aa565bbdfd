using System;
using Taltezo.Services.Nmea;

namespace Taltezo.HmiLib.Utils
{
	/// <summary>
	/// Source of ROV NMEA sentences.
	/// </summary>
	public interface IRovDataSource
	{
		/// <summary>
		/// Occurs if the data source has recieved a complete nmea sentence.
		/// </summary>
		event NmeaSentenceEventHandler NmeaSentenceArrived;

		/// <summary>
		/// Occurs if connection state change from connected to disconnected or vice a versa.
		/// </summary>
		event EventHandler ConnectionStateChanged;
	}

}

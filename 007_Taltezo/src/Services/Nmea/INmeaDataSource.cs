namespace Taltezo.Services.Nmea
{
	/// <summary>
	/// An interface to be implemented by any object as a source of NMEA-data.
	/// The original target NmeaConnection is used for data-over-a-network purposes but maybe also for real serial ports etc.
	/// <p>
	/// This interface is to be implemented by objects wishing to replace the NmeaConnection object.
	/// E.g. loading data from file (simulation etc). The common denominator is that the new component
	/// implementing this interface will raise the events defined here.
	/// </p>
	/// </summary>
	public interface INmeaDataSource : IEthernetDataSource
	{
		/// <summary>
		/// Raised for parsed sentences in general. The other three events carry only the ALR, TXT
		/// and PSTX sentence types.
		/// </summary>
		event NmeaSentenceEventHandler NmeaSentenceArrived;
		event NmeaSentenceEventHandler AlrSentenceArrived;
		event NmeaSentenceEventHandler TxtSentenceArrived;
		event NmeaSentenceEventHandler PstxSentenceArrived;
	}
}

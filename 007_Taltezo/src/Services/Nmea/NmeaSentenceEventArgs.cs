namespace Taltezo.Services.Nmea
{
	/// <summary>
	/// Signature shared by the four sentence events on INmeaDataSource.
	/// </summary>
	public delegate void NmeaSentenceEventHandler(object source, NmeaSentenceEventArgs args);
}

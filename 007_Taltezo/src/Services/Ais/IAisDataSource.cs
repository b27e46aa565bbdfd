/*
 * A data source that also raises each decoded AIS message as an event.
 */
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{

	public delegate void AisMessageHandler(object sender, AisMessageEventArgs args);

	public interface IAisDataSource : INmeaDataSource, IEthernetDataSource
	{
		/// <summary>
		/// AisObjectList subscribes here to build its station table.
		/// </summary>
		event AisMessageHandler NewMessageArrived;
	}
}

/*
 * Delegate type of the DataArrived event that IEthernetDataSource raises.
 */
namespace Taltezo.Services.Nmea
{
	public delegate void DataArrivedEventHandler(object sender, DataArrivedEventArgs args);
}

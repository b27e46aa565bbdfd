/*
 * Connection states; the default value 0 is Disconnected, while None is 4.
 */
namespace Taltezo.Services.Nmea
{
	public enum DataClientStatus
	{
		Disconnected	= 0,
		Connecting		= 1,
		ErrorConnecting	= 2,
		Connected		= 3,
		None			= 4
	}
}

/*
 * GNSS frequency bands as int indices: L1 is 0, L2 is 1.
 */
namespace Taltezo.Services.SatLib
{
	public enum  SatelliteFrequency : int	{
	L1	= 0,
	L2	= 1
	};
}

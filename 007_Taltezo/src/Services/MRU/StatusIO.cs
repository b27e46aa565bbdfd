/*
 * Warning is 0, the default value; Unknown, Disabled and Error are negative.
 */
namespace Taltezo.Services.MRU
{
	public enum StatusIO : short
	{
		Unknown		= -3,
		Disabled	= -2,
		Error		= -1,
		Warning		= 0,
		OK			= 1,
		Simulated	= 2
	}
}

/*
 * MRU data set selector stored in one byte; NONE is 0, the default value.
 */
namespace Taltezo.Services.MRU
{
	public enum MRUDataSet : byte
	{
		NONE		= 0,
		MRUNormal	= 1,
		EM3000		= 2,
		HMS			= 3,
		UKSector	= 4,
		LPD			= 5,
		VMM			= 6,
		/// <summary>Every variable (Seapath sensors).</summary>
		All			= 7
	}
}

namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Summary description for AddressParseResult.
	/// </summary>
	public enum AddressParseResult
	{
		/// <summary>
		/// Ordered by completeness from 0 to 2.
		/// </summary>
		InvalidAddress =0,
		PartialAddress =1,
		FullAddress =2
	}
}

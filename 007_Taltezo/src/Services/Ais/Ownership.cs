namespace Taltezo.Services.Ais
{
	public enum	Ownership
	{
		Local = 0,		//!< Owned by the transmitting unit
        Remote = 1,		//!< Owned by another unit
        Clear = 2		//!< Clear the entry
	}
}

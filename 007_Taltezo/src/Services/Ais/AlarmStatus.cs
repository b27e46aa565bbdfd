/*
 * Two-state alarm flag where 0 means active and 1 inactive.
 */
namespace Taltezo.Services.Ais
{
	public enum	AlarmStatus
    {
        Active = 0,			//!< Active
        Inactive = 1		//!< Inactive
	}
}

/*
 * A few Win32 error codes under their system numeric values.
 */
namespace Taltezo.Services.Win32
{
	/// <summary>
	/// Enumerate win32 error codes
	/// </summary>
	public enum Win32ErrorCodes
	{
		NO_ERROR						= 0,
		ERROR_INVALID_FUNCTION			= 1,
		ERROR_FILE_NOT_FOUND			= 2,
		ERROR_INVALID_DRIVE				= 15,
		ERROR_WRITE_PROTECT				= 19,
		ERROR_INVALID_PARAMETER			= 87,
		/// <summary>
		/// ERROR_SUCCESS shares the value 0 with NO_ERROR, so ToString on 0 yields only one of the
		/// two names.
		/// </summary>
		ERROR_SUCCESS = NO_ERROR
	}
}

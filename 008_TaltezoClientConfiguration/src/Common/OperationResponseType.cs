/*
 * Severity of an operation's response, with the default numbering Info 0, Warning 1, Error 2.
 */
namespace Taltezo.ClientConfiguration.Common
{
	public enum OperationResponseType
	{
		Info,
		Warning,
		Error
	}
}

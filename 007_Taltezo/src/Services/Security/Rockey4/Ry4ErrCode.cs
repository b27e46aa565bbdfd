/*
 * Rockey4 key error codes held as uint, with ERR_SUCCESS as 0 and ERR_UNKNOWN as 0xFFFF.
 */
namespace Taltezo.Services.Security.Rockey4
{
	public enum Ry4ErrCode : uint
	{
		ERR_SUCCESS				=	0,
		ERR_NO_PARALLEL_PORT		=	1,
		ERR_NO_DRIVER				=	2,
		ERR_NO_ROCKEY				=	3,
		ERR_INVALID_PASSWORD		=	4,
		ERR_INVALID_PASSWORD_OR_ID=	5,
		ERR_SETID					=	6,
		ERR_INVALID_ADDR_OR_SIZE	=	7,
		ERR_UNKNOWN_COMMAND		=	8,
		ERR_NOTBELEVEL3			=	9,
		ERR_READ					=	10,
		ERR_WRITE					=	11,
		ERR_RANDOM				=	12,
		ERR_SEED					=	13,
		ERR_CALCULATE				=	14,
		ERR_NO_OPEN				=	15,
		ERR_OPEN_OVERFLOW			=	16,
		ERR_NOMORE				=	17,
		ERR_NEED_FIND				=	18,
		ERR_DECREASE				=	19,
		ERR_AR_BADCOMMAND			=	20,
		ERR_AR_UNKNOWN_OPCODE		=	21,
		ERR_AR_WRONGBEGIN			=	22,
		ERR_AR_WRONG_END			=	23,
		ERR_AR_VALUEOVERFLOW		=	24,
		ERR_TOOMUCHTHREAD			=	25,

		/// <summary>
		/// Numbering jumps from 25 to 0x100, then 0x102 and 1001 to 1007, so a uint outside these
		/// still converts to the enum but matches no name.
		/// </summary>
		ERR_RECEIVE_NULL			=	0x100,
		ERR_UNKNOWN_SYSTEM			=	0x102,
		ERR_NET_LOGIN_AGAIN		=	1001,
		ERR_NET_NETERROR			=	1002,
		ERR_NET_LOGIN				=	1003,
		ERR_NET_INVALIDHANDLE		=	1004,
		ERR_NET_BADHARDWARE		=	1005,
		ERR_NET_REFUSE			=	1006,
		ERR_NET_BADSERVER			=	1007,


		ERR_UNKNOWN				=	0xFFFF
	}
}

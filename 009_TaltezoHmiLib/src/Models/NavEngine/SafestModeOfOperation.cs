/*
 * Operating modes where SMOO_NoOp is 0 and the rest count up to SMOO_Failure at 5.
 */
namespace Taltezo.HmiLib.Models.NavEngine
{
    public enum SafestModeOfOperation
    {SMOO_NoOp =0
    ,SMOO_Unknown
    ,SMOO_Safe
    ,SMOO_Alert
    ,SMOO_Warning
    ,SMOO_Failure

    }


}

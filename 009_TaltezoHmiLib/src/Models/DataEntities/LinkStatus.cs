/*
 * Link states: NoData is implicitly 1, and the later states are single bits from 0x2 to 0x10.
 */
namespace Taltezo.HmiLib.Models.DataEntities
{
    public enum LinkStatus
    {
        Unknown=0
        ,NoData
        ,TimeOut=0x2
        ,Warning=0x4
        ,OK=0x8
        ,Inactive=0x10
    }
}

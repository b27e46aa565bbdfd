/*
 * Correction signal kinds, each pinned to an explicit value from 0 to 4.
 */
namespace Taltezo.HmiLib.Models.DataEntities
{
    public enum CorrectionSignalType
    {
        HpXp = 0,
        Sbas = 1,
        Rtcm = 2,
        Link = 3,
        Rtk = 4
    }
}

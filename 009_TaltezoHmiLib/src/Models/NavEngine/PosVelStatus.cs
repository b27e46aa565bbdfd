/*
 * Status bits for the estimated position and velocity. Ok is 0, and every other member is a
 * distinct single bit from 0x1 up to 0x1000000, so several can be set at once.
 */
using System;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Describes the various status of the estimated velociy
    /// </summary>
    [Flags]
    public enum PosVelStatus : uint
    {
        /// <summary>
        /// Zero means no status bit is set. Test it with equality, because HasFlag(Ok) returns true
        /// for every value.
        /// </summary>
        Ok=0
        ,PVST_UNKNOWN=0x1
        ,PVST_GPSTIMEOUT=0x2
        ,PVST_NODATA=0x4
        ,PVST_RTKDEV_HIGH=0x8
        ,PVST_PHASEDEV_HIGH=0x10
        ,PVST_IMUTIMEOUT=0x20
        ,PVST_STARTUP=0x40
        ,PVST_NOHEAD=0x80
        ,PVST_HPOSLIM=0x100
        ,PVST_HEAD_RP_INVAL=0x200
        ,PVST_DGNSSTIMEOUT=0x400
        ,PVST_GPSONLY=0x800
        ,PVST_GPSONLY_INVALID=0x1000
        ,PVST_FILTER_RESET=0x2000
        ,PVST_NO_DGNSS=0x4000
        ,PVST_BAD_IMUSTATUS=0x8000
        ,PVST_INVALID_TIME=0x10000
        ,PVST_REJECT_POS=0x20000
        ,PVST_REJECT_PHASE=0x40000
        ,PVST_IMU_LOST_PPS=0x80000
        ,PVST_OPEN_GATE=0x100000
        ,PVST_POS_INOVATION=0x200000
        ,PVST_INERTIAL=0x400000
        ,PVST_HDOPLIM=0x800000
        ,PVST_INTEGRITY=0x1000000 //HDOP Alarm incorporated
    }

}

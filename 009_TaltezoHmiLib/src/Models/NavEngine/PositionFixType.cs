using System;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Possible fixes on navigation system position
    /// </summary>
    [Flags]
    public enum PositionFixType : uint
    {
        /// <summary>
        /// Fix bits are not declared in value order; SBASFilter 0x20 sits between the D fixes, and
        /// IMU and DrametixG2 use high bits.
        /// </summary>
        Unknown=0
        ,Multiref=0x1
        ,GPS=0x2
        ,Glonass=0x4
        ,Galileo=0x8
        ,SBAS=0x10
        ,DGPS=0x40
        ,DGlonass=0x80
        ,DGalileo=0x100
        ,SBASFilter = 0x20
        ,DrametixHP = 0x200
        ,DrametixXP = 0x400
        ,DrametixG2 = 0x80000
        ,IMU=0x20000 
        ,RTK_L1=0x800
        ,RTK_L1L2=0x1000
        ,RTK_IonosphereCompensated=0x2000
        ,RTK_WideLane=0x4000
        ,RTK_Floatfilter=0x8000
    }
}

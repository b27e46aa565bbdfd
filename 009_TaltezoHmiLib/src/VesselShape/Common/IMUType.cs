namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Defines the type of IMU being configured in the vessel shape configuration
    /// </summary>
    public enum IMUType
    {
        /// <summary>
        /// Values are explicit device codes from 11 up, with Seapath20 fixed at 20.
        /// </summary>
        Unknown = 0
        ,MRU_2 = 11
        ,MRU_D
        ,MRU_3
        ,MRU_H
        ,MRU_5P
        ,MRU_5
        ,MRU_E
        ,Seapath20 = 20
        // Types without a device code sit below 11; codes above 20 are the MGC family.
        ,MRU5Fore = 1
        ,MRU5Aft
        ,Surface
        ,MRUV
        ,MRUATS
        ,MRU1
        ,IXSEAMCOMPASS
        ,Fiber
        ,FiberFOG
        ,Mechanical
        ,MGC1 = 21
        ,MGC2B
        ,MGC3
        ,MGC4
      }
}

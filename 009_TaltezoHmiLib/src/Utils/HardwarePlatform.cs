namespace Taltezo.Services.HWP
{
    /// <summary>
    /// The processing unit's hardware platform. Stand-in: no platform can be read on this
    /// machine, so FormFactor is Unknown unless the host sets it.
    /// </summary>
    public static class BSP
    {
        public enum HWPFormFactor
        {
            Unknown,
            ATX,
            RACKMOUNTED
        }

        public static HWPFormFactor FormFactor { get; set; }
    }

    /// <summary>
    /// Network interfaces of the processing unit.
    /// </summary>
    public enum IfID
    {
        LAN1,
        LAN2
    }
}

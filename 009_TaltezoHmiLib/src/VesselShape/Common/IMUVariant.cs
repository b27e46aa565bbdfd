namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Build variant of an IMU of one type; it chooses, for example, the mounting picture shown.
    /// </summary>
    public enum IMUVariant
    {
        Standard = 0,
        Respond_3_OEM
    }
}

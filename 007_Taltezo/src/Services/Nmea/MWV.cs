namespace Taltezo.Services.Nmea
{
    /// <summary>
    /// Wind speed and angle sentence; its reference field tells whether the wind is relative to the
    /// moving vessel (R) or theoretical, that is true wind (T).
    /// </summary>
    public class MWV
    {
        public enum Reference
        {
            Relative,
            Theoretical
        }
    }
}

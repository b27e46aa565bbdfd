namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// State of how the target is orientated relative a specified alarm
    /// circle (scalable to wanted number of rings)
    /// </summary>
    public enum AlarmCircleState
    {
        /// <summary>
        /// Target sits inside the green-zone
        /// </summary>
        InsideGreenCircle,
        /// <summary>
        /// Target sits inside the blue-zone, but outside the green-zone
        /// </summary>
        InsideBlueCircle,
        /// <summary>
        /// Target sits insude the yellow-zone, but outside the blue-zone
        /// </summary>
        InsideYellowCircle,
        /// <summary>
        /// Target sits inside the red-zone, but outside the yellow-zone
        /// </summary>
        InsideRedCircle,
        /// <summary>
        /// Target sits outside the red-zone
        /// </summary>
        OutsideRedCircle
    }
}

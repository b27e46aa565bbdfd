namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Sets where the Target comes from 
    /// </summary>
    public enum TargetSource
    {
        /// <summary>
        /// Target originates from a button press to a map coordinate in on the HMI
        /// </summary>
        HMI=0,
        /// <summary>
        /// Target will are sync'd from an AIS source. 
        /// </summary>
        AIS,
        /// <summary>
        /// Target are received from (any) Station
        /// </summary>
        Engine
    }
}

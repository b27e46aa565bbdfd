namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Stages used during drawing of new equipment
    /// </summary>
    public enum AddEquipmentStage
    {
        /// <summary>
        /// Start adding equipment
        /// </summary>
        StartAddition=0,
        /// <summary>
        /// Drawing equipment being added, but more nodes or points are required
        /// </summary>
        MidAddition,
        /// <summary>
        /// drawing complete, finish up any editing and end contruction
        /// </summary>
        EndAddition
    }
}

namespace Taltezo.HmiLib.ICD.Alarms
{
    /// <summary>
    /// Indicates the validate status of a alarm
    /// </summary>
    public enum TaltezoICDAlarmValidate
    {
    /// <summary>
    /// The linked status is invalid
    /// </summary>
    Invalid,
    /// <summary>
    /// The link has valid status
    /// </summary>
    OK,
    /// <summary>
    /// Link has empty status
    /// </summary>
    Empty
    }
}

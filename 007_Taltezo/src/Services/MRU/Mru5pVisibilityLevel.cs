using
System;

namespace Taltezo.Services.MRU {
#region Mru5pVisibilityLevel

/// <summary>
/// Ordered levels, so higher values can be compared as wider visibility.
/// </summary>
public enum  Mru5pVisibilityLevel : int
{
/// <summary>
/// Zero hides the variable by default.
/// </summary>
MRU5P_VL_NONE = 0,   ///<summary> Used to assign "Show this variable by default.. false"</summary>
MRU5P_VL_NORMAL = 1,   ///<summary> Variables Visible in windows</summary>
MRU5P_VL_EXPERT = 2,   ///<summary> Variables visible in expert edition</summary>
MRU5P_VL_MRUINT = 3, ///<summary> Variables visible</summary>
// Names the configuration screens use for the levels above.
NotAvailable = MRU5P_VL_NONE,
Normal = MRU5P_VL_NORMAL,
Advanced = MRU5P_VL_EXPERT
};
#endregion
}

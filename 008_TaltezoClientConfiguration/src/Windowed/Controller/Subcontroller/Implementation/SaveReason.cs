namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	/// <summary>
	/// The reason to the Save call.
	/// </summary>
	public enum SaveReason
	{
        /// <summary>
        /// Save due to modification in the underlying data of the subcontroller
        /// </summary>
        DataChanged,
        /// <summary>
        /// Save due to intra controller modification.
        /// </summary>
		ControllerChanged,
        /// <summary>
        /// Save called by another subcontroller which depend on this for it to update it's view.
        /// </summary>
        Dependency,
        /// <summary>
        /// Save only for preview.
        /// </summary>
        ForPreview,
        /// <summary>
        /// Save only for export.
        /// </summary>
        ForExport,
        /// <summary>
        /// Save only for apply.
        /// </summary>
        ForApply
    }
}

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Different actions user can make with configuration items in the 
    /// configuration tool
    /// </summary>
    public enum ConfigurationEditorItemAction
    {
        /// <summary>
        /// AddNewItem is zero; the sizing members name the corner being dragged.
        /// </summary>
        AddNewItem=0,
        SizeTopLeft,
        SizeTopRight,
        SizeLowerLeft,
        SizeLowerRight,
        Move,
        RotateCenter,
        /// <summary>
        /// Last of the interactive actions; Custom and None follow.
        /// </summary>
        PopupOpen,
        /// <summary>
        /// Custom drawing method
        /// </summary>
        Custom,
        /// <summary>
        /// No modification is going to be performed on the configution item
        /// </summary>
        None
    }
}

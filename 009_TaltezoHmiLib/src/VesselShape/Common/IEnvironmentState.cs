using Taltezo.HmiLib.VesselShape.Configuration;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Use to describe all states that concern the client area.
    /// </summary>
    public interface IEnvironmentState<T> where T : IConfigurationScreenObject
    {
        /// <summary>
        /// View and client bounds of the editing area.
        /// </summary>
        BoxF ViewBounds { get; }
        BoxF ClientBounds { get; }
        ConfigurationEditorItemAction CurrentAction { get; }
        /// <summary>
        /// Addition state holds the object being drawn and its stage.
        /// </summary>
        AddConfigurationItemStatus<T> ConfigurationItemAddition { get; }
    }
}

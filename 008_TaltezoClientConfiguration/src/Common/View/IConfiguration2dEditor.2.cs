using System;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;


namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// 2D editor interface
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IConfiguration2dEditor<T> where T : IConfigurationScreenObject
    {
        /// <summary>
        /// Resized event
        /// </summary>
        event EventHandler Resized;

        /// <summary>
        /// Item list
        /// </summary>
        IItemList<T> ItemList { set; }

        /// <summary>
        /// Environment state
        /// </summary>
        IEnvironmentState<T> EnvironmentState { set; }

        /// <summary>
        /// Set the vessel specification object
        /// </summary>
        IVesselSpecification VesselSpecification { set; }

        /// <summary>
        /// VesselProjection
        /// </summary>
        IVesselProjection VesselProjection { set; }

        /// <summary>
        /// UseCache
        /// </summary>
        bool UseCache { set; }
    }
}

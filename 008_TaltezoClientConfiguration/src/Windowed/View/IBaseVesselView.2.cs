using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View {
    /// <summary>
    /// Vessel drawing configuration. Placed at the bottom of the GNSS Config tree page.
    /// </summary>
    public interface IBaseVesselView : IVesselEditor, IViewEvents, IViewDelegates, IDisposable, ISubView {
        /// <summary>
        /// Fired when the check box that triggers on and off of all the monitoring points 
        /// reference points and lines towards the reference point is changed.
        /// </summary>
        event EventHandler<ShowHideItemsEventArgs> ShowHideMonitoringPoints;
        /// <summary>
        /// Fired when the check box that triggers on and off of all the sensors
        /// is changed.
        /// </summary>
        event EventHandler<ShowHideItemsEventArgs> ShowHideSensors;
        /// <summary>
        /// Fired when the check box that triggers on and off of all the equipment 
        /// is changed.
        /// </summary>
        event EventHandler<ShowHideItemsEventArgs> ShowHideEquipment;

        /// <summary>
        /// Gets or sets a value indicating whether or not to draw lines between the reference 
        /// point and the sensors.
        /// </summary>
        bool DrawMeasureLines { get; set; }

        /// <summary>
        /// Gets or sets the reference point in relative degrees that the vessel will be shifted by.
        /// </summary>
        PointF3D VesselDrawingOffset { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the monitoring points and their reference point are visible
        /// </summary>
        bool ShowMonitoringPoints { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the show monitoring points checkbox is visible
        /// </summary>
        /// <remarks>Set this to true when the GNSS is configuration and to false when in the monitoring point configuration</remarks>
        bool ShowMonitoringPointsVisible { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether or not the sensors (i.e. GNSS antennas and MRU's) are visible
        /// </summary>
        bool ShowSensors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the show sensors checkbox is visible
        /// </summary>
        /// <remarks>Set this to false when the monitoring point configuration is shown</remarks>
        bool ShowSensorsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the equipment is visible.
        /// </summary>
        bool ShowEquipment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the show equipment checkbox is visible
        /// </summary>
        /// <remarks>Set this to false when the monitoring point configuration is shown</remarks>
        bool ShowEquipmentVisible { get; set; }

        #region Vessel In Use Views

        /// <summary>
        /// Creates a new secondary layer. Used for monitoring point views.
        /// </summary>
        /// <param name="name">unique layer identifier</param>
        /// <returns>the newly created <see cref="View.IConfigurationLayer"/></returns>
        /// <exception cref="DuplicateLayerException">Thrown if a layer already exists for the specified layer name.</exception>
        /// /// <exception cref="NotSupportedException">Thrown if a multi layer was attempted to be created by offering 
        /// a secondary layer. Only cross multimodel could offer such a layer</exception>
        IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name);

        /// <summary>
        /// Gets the secondary layer identified by the specified <paramref name="name"/>
        /// </summary>
        /// <param name="name">the unique layer identifier</param>
        /// <returns>the layer with the specified name</returns>
        IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name);

        #endregion
    }
}

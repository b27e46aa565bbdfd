using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;

namespace Taltezo.ClientConfiguration.VesselConfiguration.View
{
    /// <summary>
    /// Interface for a Vessel view that provides for manipulation of screen objects related
    /// to a Vessel surface. The layout of hte vessel area is defined in the ScreenConstLib.
    /// </summary>
    /// <remarks>Indended for the HUD, but the MDIs might find this applicable in the future as well.</remarks>
    public interface IVesselEditorView :
        IViewBase,
        IConfigurationEditorView,
        IViewEvents,
        IViewDelegates
    {
        #region Events

        /// <summary>
        /// Raise an event when an equipment object (Not including neither the vessel nor the nav reference point)
        /// has been selected.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> EquipmentSelected;

        /// <summary>
        /// Raise an event when an equipment object has been deselected.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> EquipmentDeselected;

        /// <summary>
        /// Raise an event when the location of an equipment object (Not including neither the vessel nor the nav reference point)
        /// has changed.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentLocationChanged;

        /// <summary>
        /// Raise an event when the size of an equipment object (Not including neither the vessel nor the nav reference point) 
        /// has changed.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentSizeChanged;

        /// <summary>
        /// Raise an event when the direction of an equipment object (Not including neither the vessel nor the nav reference point) 
        /// has changed.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentDirectionChanged;

        /// <summary>
        /// Raise an event when an equipment object has been added.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentAdded;

        /// <summary>
        /// Raise an event when an equipment object (Not including neither the vessel nor the nav reference point) 
        /// has been deleted.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> EquipmentDeleted;

        /// <summary>
        /// Raise an event when a screen access to the nav reference point is requested.
        /// </summary>
        event System.EventHandler<ItemScreenAccessEventArgs> NavReferencePointLayoutRecalculate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the max number of equipment screen objects allowed on the vessel.
        /// </summary>
        int MaxEquipmentItems { get; set; }

        /// <summary>
        /// Gets or sets whether or not the view is to show the ToolBar.
        /// </summary>
        /// <value>True, if the toolbar is shown; otherwise false.</value>
        bool ShowToolBar { get; set; }

        #endregion

        #region Indirect modifiers

        /// <summary>
        /// Activates the view for adding an equipment screen object.
        /// </summary>
        /// <param name="equipmentType">The type of equipment to add.</param>
        /// <remarks>This allows for the HUD form to ask for the addition of an equipment in edit mode.</remarks>
        void ActivateAddEquipment(EquipmentType equipmentType);

        /// <summary>
        /// Adds an equipment screen object to vessel owned by the view, and draws it.
        /// </summary>
        /// <param name="equipment">An instance of <see cref="IEquipmentScreenObject"/>.</param>
        void AddEquipmentObject(IEquipmentScreenObject equipment);

        /// <summary>
        /// Update an equipment screen object in the vessel owned by the view, and draws it.
        /// </summary>
        /// <param name="equipment">An instance of <see cref="IEquipmentScreenObject"/>.</param>
        void UpdateEquipmentObject(IEquipmentScreenObject equipment);

        /// <summary>
        /// Deletes an equipment screen object in the vessel owned by the view so that subsequently
        /// paint operations will not show the equipment.
        /// </summary>
        /// <param name="id">The id of the equipment screen object.</param>
        void DeleteEquipmentObject(int id);

        /// <summary>
        /// Sets the current equipment id to be used for further edit actions.
        /// </summary>
        /// <param name="id">The id of the equipment to set as current.</param>
        void ChangeCurrentEquipment(int id);

        #endregion
    }
}

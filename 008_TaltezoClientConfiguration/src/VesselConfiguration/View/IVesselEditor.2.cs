using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.Services.GeoLib;

namespace Taltezo.ClientConfiguration.VesselConfiguration.View
{
    /// <summary>
    /// IVesselEditor Interface
    /// </summary>
    public interface IVesselEditor : IViewEvents, IViewDelegates, IDisposable
    {
        /// <summary>
        /// Vessel property changed event - LOA, Beam, etc.
        /// </summary>
        event EventHandler<VesselDefinitionEventArgs> VesselDefinitionChanged;

        /// <summary>
        /// Reference point changed event - Offset
        /// </summary>
        event EventHandler<ReferencePointEventArgs> ReferencePointChanged;

        /// <summary>
        /// Equipment property changed event - Location, Size, Direction, FixtureType
        /// </summary>
        event EventHandler<VerifiableConfigurationItemEventArgs<IEquipmentViewObject>> EquipmentChanged;

        /// <summary>
        /// Equipment added event
        /// </summary>
        event EventHandler<ConfigurationItemEventArgs<IEquipmentViewObject>> EquipmentAdded;

        /// <summary>
        /// Equipment deleted event
        /// </summary>
        event EventHandler<ItemIdEventArgs> EquipmentDeleted;

        /// <summary>
        /// Vessel editor needs validation of a selected equipment detail before it saves the change i.e. before EquipmentChanged is fired.
        /// This allows rejecting of invalid parameters e.g. a vertical mounted AHRS
        /// </summary>
        event EventHandler<ItemValidationEventArgs<IEquipmentViewObject>> EquipmentValidating;

        /// <summary>
        /// This event should be fired by Vessel editor after it has recalculated a reference position in
        /// order to ensure that the screen presentation is up to date. The recalc calls the interface method
        /// SetScreenCoordinates on the equipment view object with the recalculated coordinate
        /// </summary>
        event EventHandler<ItemScreenAccessEventArgs> NavReferencePointLayoutRecalculate;

        /// <summary>
        /// Vessel shape type changed event
        /// </summary>
        event EventHandler<VesselShapeChangedEventArgs> VesselShapeChanged;

        /// <summary>
        /// Vessel editor needs validation of vessel shape and vessel definitions
        /// before it saves the change i.e. before any definition events are fired. This allows the using component
        /// to confirm that the shape changes are acceptable - e.g. A boat does not have bridge wings.
        /// </summary>
        event EventHandler<VesselValidationEventArgs> VesselValidating;

        /// <summary>
        /// Vessel editor needs validation of a pending reference point change before it goes ahead and
        /// recalculates all items and sends events. This allows the using component to reject a change if the
        /// new reference point results in e.g. the shape moving outside the drawing canvas and being unacceptable.
        /// </summary>
        event EventHandler<ReferencePointValidationEventArgs> ReferencePointValidating;
        
        /// <summary>
        /// Sets the currently selected equipment
        /// </summary>
        int SelectedEquipmentId { set; }

        /// <summary>
        /// Sets the navigation reference point offset
        /// </summary>
        PointF3D NavReferencePoint { set; }

        /// <summary>
        /// Gets the vessel size override object
        /// </summary>
        IVesselSizeOverride VesselSizeOverride { get; }

        /// <summary>
        /// Add any new equipment to the view through this method - e.g. reference point, GPS 1, etc.
        /// </summary>
        /// <param name="id">Id of the equipment</param>
        /// <param name="name">Equipment name (Reference point, GPS 1, etc.)</param>
        /// <param name="type">Equipment type enum</param>
        /// <param name="location">Equipment location relative to the model (see also <see cref="Vessel.VesselModelOffset">VesselModelOffset</see> </param>
        /// <param name="size">Equipment size in meters</param>
        /// <param name="direction">Equipment direction in degrees</param>
        void AddEquipmentObject(int id, string name, EquipmentType type, PointF3D location, SizeF3D size, float direction  );

        /// <summary>
        /// Update the equipment object with the specified parameters
        /// </summary>
        /// <param name="location"></param>
        /// <param name="size"></param>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="direction"></param>
        /// <param name="mountingAngle"></param>
        void UpdateEquipmentObject(PointF3D location, SizeF3D size, EquipmentType type, int id, string name, float direction, EulerAngles mountingAngle);

        /// <summary>
        /// Delete the equipment associated with the specified id
        /// </summary>
        /// <param name="id">Id of the equipment to delete</param>
        void DeleteEquipmentObject(int id);

        /// <summary>
        /// Clears the configuration editor including event subscribers
        /// </summary>
        void Clear();

        /// <summary>
        /// Update the VesselSpecification object
        /// </summary>
        /// <param name="loa">LOA in meters</param>
        /// <param name="beam">Beam in meters</param>
        /// <param name="depth">Depth in meters</param>
        /// <param name="vesselShape">
        /// Optional: set new view shape
        /// Should be set to null if shape has not been changed!
        /// </param>
        void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape);

        /// <summary>
        /// Update reference point
        /// </summary>
        /// <param name="location">Reference point location in viewer coordinates</param>
        /// <param name="name">Reference point name (Reference point)</param>
        /// <param name="orientation"></param>
        void UpdateReferencePoint(PointF3D location, string name, RefPointOrientation orientation);

        /// <summary>
        /// Update navigation reference point from equipment object
        /// </summary>
        /// <param name="id">Equipment id of the object</param>
        /// <param name="name">Equipment name</param>
        /// <param name="type">Equipment type</param>
        /// <param name="location">Location of reference point (bottom left)</param>
        /// <param name="size">Size of reference point in meters</param>
        void UpdateNavigationReferencePoint(int id, string name, EquipmentType type, PointF3D location, SizeF3D size);

    }
}

using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.Services.GeoLib;

namespace Taltezo.ClientConfiguration.VesselConfiguration.View
{
    /// <summary>
    /// Interface for a Vessel view.
    /// The view manipulates and displays data for a Vessel.
    /// </summary>
    /// <remarks>Call Dispose after use.</remarks>
    public interface IVesselEditor: IViewEvents, IViewDelegates, IDisposable
    {
        #region Events

        /// <summary>
        /// Event raised when the vessel definition has changed.
        /// </summary>
        event EventHandler<VesselDefinitionEventArgs> VesselDefinitionChanged;

        /// <summary>
        /// Event raised when the reference point has changed.
        /// </summary>
        event EventHandler<ReferencePointEventArgs> ReferencePointChanged;

        /// <summary>
        /// Event raised when an equipment object has changed.
        /// </summary>
        event EventHandler<VerifiableConfigurationItemEventArgs<IEquipmentViewObject>> EquipmentChanged;

        /// <summary>
        /// Event raised when when an equipment object has been added.
        /// </summary>
        event EventHandler<ConfigurationItemEventArgs<IEquipmentViewObject>> EquipmentAdded;

        /// <summary>
        /// Event raised when an equipment object has been deleted.
        /// </summary>
        event EventHandler<ItemIdEventArgs> EquipmentDeleted;

        /// <summary>
        /// Event raised when an equipment object is about to be validated against the Controller.
        /// </summary>
        /// <remarks>
        /// Equipment validators are not implemented yet.
        /// <para>When we implement this, we need to think about how the HUD defines a legal position for equipment, 
        /// a sensor or a monitoring point when they are enabled.</para>
        /// <para>Some suggestions which need further work:
        /// <list type="bullets">
        /// <item>We could use a vessel as a reference point since this then would represent the external engine reference points which 
        /// are the same as the alignment point.
        /// <para>Then we could define tolerance intervals for each equipment type.</para>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        event EventHandler<ItemValidationEventArgs<IEquipmentViewObject>> EquipmentValidating;

        /// <summary>
        /// Event raised when the actual location of the navigation reference needs to be known (Typically fetched from the engine, 
        /// although the controller is responsible for providing the data).
        /// </summary>
        event EventHandler<ItemScreenAccessEventArgs> NavReferencePointLayoutRecalculate;

        /// <summary>
        /// Event raised when the shape type of the vessel changes.
        /// </summary>
        event EventHandler<VesselShapeChangedEventArgs> VesselShapeChanged;

        /// <summary>
        /// Event raised when the vessel specifications are about to be validated against the Controller.
        /// </summary>
        event EventHandler<VesselValidationEventArgs> VesselValidating;

        /// <summary>
        /// Event raised when the reference point is about to be validated against the Controller.
        /// </summary>
        event EventHandler<ReferencePointValidationEventArgs> ReferencePointValidating;

        #endregion

        #region Properties

        /// <summary>
        /// Sets the id of the equipment object to be used as the current equipment during
        /// subsequent manipulations.
        /// </summary>
        int SelectedEquipmentId { set; }

        /// <summary>
        /// Sets the point (in meters), denoting the location of the navigation reference equipment object.
        /// </summary>
        /// <remarks>The nav reference point equipment object is currently presumed not to be possible to
        /// manipulate. Also it will always be placed in the center of the vessel.</remarks>
        PointF3D NavReferencePoint { set; }

        /// <summary>
        ///  Gets the VesselSizeOverride enabling/disabling scale-conversions made in this IVesselEditor.
        /// </summary>
        IVesselSizeOverride VesselSizeOverride { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Add a new equipment owned by the view.
        /// </summary>
        /// <param name="id">The id of the new equipment.</param>
        /// <param name="name">The name of the new equipment.</param>
        /// <param name="type">The type of the new equipment.</param>
        /// <param name="location">The <see cref="PointF3D"/> depicting the new equipment location.</param>
        /// <param name="size">The <see cref="SizeF3D"/> depicting the new equipment size.</param>
        /// <param name="direction">The direction of the new equipment.</param>
        /// <param name="contextName">The context of the new equipment.</param>
        /// <param name="description">The description of the new equipment.</param>
        /// <remarks>The HUD form needs to consult the container to determine the next unique id.</remarks>
        void AddEquipmentObject(int id, string name, EquipmentType type, PointF3D location, SizeF3D size, float direction, string contextName, string description);

        /// <summary>
        /// Change the equipment behind a given id owned by the 
        /// view with a new equipment, and draw it.        
        /// </summary>
        /// <param name="location">The <see cref="PointF3D"/> depicting the new equipment location.</param>
        /// <param name="size">The <see cref="SizeF3D"/> depicting the new equipment size.</param>
        /// <param name="type">The type of the equipment object.</param>
        /// <param name="id">The id of the equipment object to update.</param>
        /// <param name="name">The name of the equipment object.</param>
        /// <param name="direction">The direction of the equipment object.</param>
        /// <param name="mountingAngle">The mounting angle of the equipment object.</param>
        void UpdateEquipmentObject(PointF3D location, SizeF3D size, EquipmentType type, int id, string name, float direction, EulerAngles mountingAngle);

        /// <summary>
        /// Deletes the equipment behind a given id owned by the view, and draws everything but that equipment.
        /// </summary>
        /// <param name="id">The id of the equipment to delete.</param>
        void DeleteEquipmentObject(int id);

        /// <summary>
        /// Clear the view of equipment.
        /// </summary>
        void Clear();

        /// <summary>
        /// Update the vessel specification of the view.
        /// </summary>
        /// <param name="loa">The length over all.</param>
        /// <param name="beam">The beam.</param>
        /// <param name="depth">The depth.</param>
        /// <param name="vesselShape">The new vessel shape specification.</param>
        void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape);

        /// <summary>
        /// Updates the view with a new reference point and its orientation.
        /// </summary>
        /// <param name="location">The reference point in meters.</param>
        /// <param name="name">The nav reference point name</param>
        /// <param name="orientation">The orientation of the nav reference point on the view.</param>
        void UpdateReferencePoint(PointF3D location, string name, RefPointOrientation orientation);

        /// <summary>
        /// Updates the navigation reference point.
        /// </summary>
        /// <param name="id">Equipment object id.</param>
        /// <param name="name">Equipment object name.</param>
        /// <param name="type">Equipment object type.</param>
        /// <param name="location">Equipment object location (in meters).</param>
        /// <param name="size">Equipment object size (in meters).</param>
        void UpdateNavigationReferencePoint(int id, string name, EquipmentType type, PointF3D location, SizeF3D size);

        #endregion
    }
}

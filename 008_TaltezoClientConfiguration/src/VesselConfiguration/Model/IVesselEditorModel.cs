using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.VesselConfiguration.Model
{
    /// <summary>
    /// Interface for a vesselmodel of vessel and equipment.
    /// </summary>
    public interface IVesselEditorModel
    {
        /// <summary>
        /// Gets or sets the model length over all.
        /// </summary>
        float LOA { get; set; }

        /// <summary>
        /// Gets or sets the beam.
        /// </summary>
        float Beam { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        float Height { get; set; }

        /// <summary>
        /// Gets or sets the vessel model offset.
        /// </summary>
        PointF3D VesselModelOffset { get; set; }

        /// <summary>
        /// Gets or sets the vessel model checksum value.
        /// </summary>
        ushort VesselModelChecksum { get; set; }

        /// <summary>
        /// Gets the equipment list.
        /// </summary>
        ICollection<IEquipmentModelObject> EquipmentList { get; }

        /// <summary>
        /// Gets or sets the vessel instance.
        /// </summary>
        IVesselModelObject Vessel { get; set; }

        /// <summary>
        /// Gets or sets the reference point instance.
        /// </summary>
        IEquipmentModelObject NavReferencePoint { get; set; }

        /// <summary>
        /// Gets or sets the zero-ordered Mru of the vessel.
        /// </summary>
        IEquipmentModelObject FirstMru { get; set; }

        /// <summary>
        /// Gets or sets VesselShape related to the model.
        /// </summary>
        IVesselShapeSpecification VesselShape { get; set; }

        /// <summary>
        /// Retrieves the specified equipment object found by the specified id.
        /// </summary>
        /// <param name="id">The id of the equipment object to look for.</param>
        /// <returns>The specified equipment object.</returns>
        IEquipmentModelObject EquipmentById(int id);

        /// <summary>
        /// Adds an equipment object to the model.
        /// </summary>
        /// <param name="equipment">The equipment object to add.</param>
        /// <returns>True, if the equipment object could be added; otherwise false.</returns>
        bool AddNewEquipment(IEquipmentModelObject equipment);

        /// <summary>
        /// Creates and adds an equipment object to the model.
        /// </summary>
        /// <param name="product">Represents Taltezo product.</param>
        /// <param name="id">The id of the equipment object.</param>
        /// <param name="type">The equipment type.</param>
        /// <param name="location">The equipment object location.</param>
        /// <param name="size">The equipment object dimensions.</param>
        /// <param name="direction">The direction of the equipment object.</param>
        /// <param name="name">The name of the equipment object.</param>
        /// <returns>True, if the equipment object was successfully added; otherwise false.</returns>
        bool AddNewEquipment(TaltezoProduct product, int id, EquipmentType type, PointF3D location, SizeF3D size, float direction, string name);

        /// <summary>
        /// Updates the equipment object found by the specified id with a new location, size, direction and name.
        /// </summary>
        /// <param name="id">The id of the equipment.</param>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="name">The name.</param>
        /// <returns>True, if the equipment object was successfully updated.</returns>
        bool UpdateEquipment(int id, PointF3D location, SizeF3D size, float direction, string name);

        /// <summary>
        /// Deletes the equipment found by the specified id.
        /// </summary>
        /// <param name="id">The id of the equipment to remove.</param>
        bool DeleteEquipment(int id);

        /// <summary>
        /// Clears the model. The interface does not say which members are reset: the equipment
        /// list, vessel, reference point, first Mru, shape, dimensions, offset or checksum. Callers
        /// that need a known state afterwards should assign the dimensions and references they
        /// depend on again rather than assume defaults. Unlike DeleteEquipment and the add and
        /// update methods, it returns nothing, so the caller gets no indication of whether anything
        /// was removed. Ids held from before the call may no longer resolve through EquipmentById.
        /// A later UpdateEquipment or DeleteEquipment on such an id reports the miss only through
        /// its false return.
        /// </summary>
        void Clear();
    }
}

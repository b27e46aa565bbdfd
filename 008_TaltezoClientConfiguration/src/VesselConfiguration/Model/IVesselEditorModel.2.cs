using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.VesselConfiguration.Model
{
    /// <summary>
    /// Editable vessel model. Unlike the monitoring point model, its dimensions can be set.
    /// </summary>
    public interface IVesselEditorModel
    {
        /// <summary>
        /// Gets or sets model vessel LOA
        /// </summary>
        float LOA { set; get; }

        /// <summary>
        /// Gets or sets model vessel Beam
        /// </summary>
        float Beam { set; get; }

        /// <summary>
        /// Gets or sets model vessel Height
        /// </summary>
        float Height { set; get; }

        /// <summary>
        /// For internal use only - do not use in view or controller!
        /// </summary>
        PointF3D VesselModelOffset { set; get; }

        /// <summary>
        /// Get a list of the model equipments
        /// </summary>
        ICollection<IEquipmentModelObject> EquipmentList { get; }

        /// <summary>
        /// Holds the vessel model object itself, next to the separate LOA, Beam and Height values.
        /// </summary>
        IVesselModelObject Vessel { set; get; }

        /// <summary>
        /// Two specific pieces of equipment are held directly: the navigation reference point and
        /// the first MRU.
        /// </summary>
        IEquipmentModelObject NavReferencePoint { set; get; }
        IEquipmentModelObject FirstMru { set; get; }

        /// <summary>
        /// Gets and sets the vessel shape type
        /// </summary>
        IVesselShapeSpecification VesselShape { set; get; }

        /// <summary>
        /// Gets the equipment model for the specified ID
        /// </summary>
        /// <param name="id">ID to get</param>
        /// <returns>Equipment model found for the specified id</returns>
        IEquipmentModelObject EquipmentById(int id);
        
        /// <summary>
        /// Adds a new equipment
        /// </summary>
        /// <param name="equipment">Equipment model</param>
        bool AddNewEquipment(IEquipmentModelObject equipment);

        /// <summary>
        /// Adds a new equipment
        /// </summary>
        /// <param name="id">Id or the equipment</param>
        /// <param name="location">Location</param>
        /// <param name="size">Physical size</param>
        /// <param name="direction">Antenna direction [deg]</param>
        /// <param name="name">Name (Antenna 1 - Reference point) </param>
        /// <param name="type">Equipment type</param>
        /// <param name="product">Supplier</param>
        
        bool AddNewEquipment(TaltezoProduct product, int id, EquipmentType type, PointF3D location, SizeF3D size, float direction, string name);

        /// <summary>
        /// Update an equipment model
        /// </summary>
        /// <param name="id">Id of the equipment</param>
        /// <param name="location">Location</param>
        /// <param name="size">Physical size</param>
        /// <param name="direction">Antenna direction [deg]</param>
        /// <param name="name">Name (Antenna 1 - Reference point) </param>
        bool UpdateEquipment(int id, PointF3D location, SizeF3D size, float direction, string name);

        /// <summary>
        /// Deletes an equipment with the specified id.
        /// Attempting to delete the Reference point will cause the method to return false.
        /// </summary>
        /// <param name="id">Id of the equipment to delete</param>
        /// <returns>True if the equipment was deleted, otherwise false</returns>
        bool DeleteEquipment(int id);

        /// <summary>
        /// Clears the model removing previous data
        /// </summary>
        void Clear();
    }
}

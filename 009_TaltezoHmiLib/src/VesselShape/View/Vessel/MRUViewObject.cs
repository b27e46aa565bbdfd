namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    using Taltezo.HmiLib.VesselShape.Common;
    using Taltezo.Services.GeoLib;

    /// <summary>
    /// View object that is used to represent the MRU on the vessel display.
    /// </summary>
    public class MRUViewObject : BaseEquipmentViewObject
    {
        /// <summary>
        /// Initializes a new instance of the MRUViewObject class.
        /// </summary>
        /// <param name="location">The location of the MRU</param>
        /// <param name="name">The name of the equipment.</param>
        /// <param name="id">The id of the equipment</param>
        public MRUViewObject(PointF3D location, int id, string name)
            : this(location, new SizeF3D(0.10F, 0.10F, 0.15F), id, name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MRUViewObject class.
        /// </summary>
        /// <param name="location">The location of the MRU</param>
        /// <param name="size">The size of the MRU.</param>
        /// <param name="id">The id of the equipment</param>
        /// <param name="name">The name of the equipment.</param>
        public MRUViewObject(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, 0F, id, name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MRUViewObject class.
        /// </summary>
        /// <param name="location">The location of the MRU</param>
        /// <param name="size">The size o fthe MRU.</param>
        /// <param name="id">The id of the equipment</param>
        /// <param name="name">The name of the equipment.</param>
        /// <param name="direction">The direction of the MRU on the vessel.</param>
        public MRUViewObject(PointF3D location, SizeF3D size, int id, string name, float direction)
            : base(location, size, direction, id, name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MRUViewObject class.
        /// </summary>
        /// <param name="location">The location of the MRU</param>
        /// <param name="size">The size o fthe MRU.</param>
        /// <param name="id">The id of the equipment</param>
        /// <param name="name">The name of the equipment.</param>
        /// <param name="direction">The direction of the MRU on the vessel.</param>
        /// <param name="angle">The angle of the MRU on the vessel.</param>
        public MRUViewObject(PointF3D location, SizeF3D size, int id, string name, float direction, EulerAngles angle)
            : base(location, size, direction, id, name, angle)
        {
        }

        /// <summary>
        /// Gets the type of equipment that is attached to the vessel. 
        /// </summary>
        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Mru; }
        }

        /// <summary>
        /// Gets wheter this view object can be renamed
        /// </summary>
        public override bool CanRename
        {
            get { return false; }
        }

        /// <summary>
        /// Gets wheter this view object can be rotated.
        /// </summary>
        public override bool CanRotate
        {
            get { return false; }
        }

        /// <summary>
        /// Gets wheter this view object can be resized.
        /// </summary>
        public override bool CanResize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets wheter this view object can be deleted.
        /// </summary>
        public override bool CanDelete
        {
            get { return false; }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            return new MRUViewObject(this.Location, this.Size, this.Id, this.Name, this.Direction, this.Angle);
        }
    }
}

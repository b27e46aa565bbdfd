using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// Base of the equipment items drawn on the vessel: location of the item's reference point,
    /// size, direction (degrees) and orientation. Every edit is allowed unless a subclass says no.
    /// </summary>
    [Serializable]
    public abstract class BaseEquipmentViewObject : IEquipmentViewObject
    {
        protected BaseEquipmentViewObject(PointF3D location, SizeF3D size, float direction, int id, string name)
            : this(location, size, direction, id, name, new EulerAngles())
        {
        }

        protected BaseEquipmentViewObject(PointF3D location, SizeF3D size, float direction, int id, string name, EulerAngles angle)
        {
            Location = location;
            Size = size;
            Direction = direction;
            Id = id;
            Name = name;
            Angle = angle;
        }

        public PointF3D Location { get; set; }

        public EulerAngles Angle { get; set; }

        public SizeF3D Size { get; set; }

        public string Name { get; set; }

        public int Id { get; private set; }

        public float Direction { get; set; }

        public abstract EquipmentType EquipmentType { get; }

        public virtual bool CanRelocate
        {
            get { return true; }
        }

        public virtual bool CanResize
        {
            get { return true; }
        }

        public virtual bool CanRotate
        {
            get { return true; }
        }

        public virtual bool CanRename
        {
            get { return true; }
        }

        public virtual bool CanDelete
        {
            get { return true; }
        }

        public abstract object Clone();

        /// <summary>
        /// Takes over location, size, direction, orientation and name of the source.
        /// </summary>
        public virtual void Update(IEquipmentViewObject source)
        {
            Location = source.Location;
            Size = source.Size;
            Direction = source.Direction;
            Angle = source.Angle;
            Name = source.Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

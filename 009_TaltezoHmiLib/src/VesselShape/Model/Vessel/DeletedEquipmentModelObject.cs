using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// Stands in the equipment list for an item the user deleted, until the next save: it shows the
    /// item's values and, when saved, empties the item's slot (Type Invalid, which loads no item), so the
    /// slot stays free for a new item (a VMS deletes the container itself instead of saving this).
    /// </summary>
    public class DeletedEquipmentModelObject : IEquipmentModelObject
    {
        private readonly IEquipmentModelObject _equipment;

        public DeletedEquipmentModelObject(IEquipmentModelObject equipment)
        {
            _equipment = equipment;
        }

        public int Id { get { return _equipment.Id; } }
        public string Name { get { return _equipment.Name; } set { _equipment.Name = value; } }
        public PointF3D Location { get { return _equipment.Location; } set { _equipment.Location = value; } }
        public SizeF3D Size { get { return _equipment.Size; } set { _equipment.Size = value; } }
        public BoxF Bounds { get { return _equipment.Bounds; } }
        public string ContextName { get { return _equipment.ContextName; } }
        public float Direction { get { return _equipment.Direction; } set { _equipment.Direction = value; } }
        public EquipmentType EquipmentType { get { return _equipment.EquipmentType; } }
        public bool IsDisabled { get { return true; } }
        public string Description { get { return _equipment.Description; } }

        public bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            return _equipment.Load(container, translator);
        }

        public bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container == null)
            {
                return false;
            }
            container.SetString("Type", EquipmentType.Invalid.ToString());
            return true;
        }
    }
}

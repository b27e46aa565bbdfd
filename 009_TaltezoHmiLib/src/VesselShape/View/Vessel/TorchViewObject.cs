/*
 * Describes a torch item on the vessel view as base equipment with a size and a direction. It
 * reports its type as Torch and does not override the rename, rotate, resize or delete
 * permissions.
 */
namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    using Taltezo.HmiLib.VesselShape.Common;

    public class TorchViewObject : BaseEquipmentViewObject
    {
        /// <summary>
        /// Without a size, a default of 8 by 0.5 by 10 and a direction of zero are used.
        /// </summary>
        public TorchViewObject(PointF3D location, int id, string name)
            : base(location, new SizeF3D(8, 0.5F, 10), 0F, id, name)
        {
        }

        public TorchViewObject(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, 0F, id, name)
        {
        }

        public TorchViewObject(PointF3D location, SizeF3D size, float direction, int id, string name)
            : base(location, size, direction, id, name)
        {
        }

        public override EquipmentType EquipmentType
        {
            get
            {
                return EquipmentType.Torch;
            }
        }

        public override object Clone()
        {
            return new TorchViewObject(this.Location, this.Size, this.Direction, this.Id, this.Name);
        }
    }
}

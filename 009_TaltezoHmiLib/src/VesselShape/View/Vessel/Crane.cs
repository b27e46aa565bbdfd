using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// A crane: Location is the kingpost, Size the boom, Direction the boom's slew angle.
    /// </summary>
    [Serializable]
    public class Crane : BaseEquipmentViewObject
    {
        public Crane(PointF3D location, int id, string name)
            : base(location, new SizeF3D(20, 2, 10), 0, id, name)
        {
        }

        public Crane(PointF3D location, SizeF3D size, float direction, int id, string name)
            : base(location, size, direction, id, name)
        {
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Crane; }
        }

        public override object Clone()
        {
            return new Crane(Location, Size, Direction, Id, Name);
        }
    }
}

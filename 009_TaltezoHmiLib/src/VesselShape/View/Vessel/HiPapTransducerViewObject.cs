/*
 * Describes a HiPAP transducer item whose direction is always 0 and which can't be rotated. It is
 * created at a 2×2×2 size unless a size is given; moving, resizing, renaming and deleting stay
 * allowed by the base.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// A HiPAP transducer under the hull; it has no direction.
    /// </summary>
    [Serializable]
    public class HiPapTransducerViewObject : BaseEquipmentViewObject
    {
        public HiPapTransducerViewObject(PointF3D location, int id, string name)
            : base(location, new SizeF3D(2, 2, 2), 0, id, name)
        {
        }

        public HiPapTransducerViewObject(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, 0, id, name)
        {
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.HiPAP; }
        }

        public override bool CanRotate
        {
            get { return false; }
        }

        public override object Clone()
        {
            // Copies location, size, id and name; direction is 0 again through the constructor.
            return new HiPapTransducerViewObject(Location, Size, Id, Name);
        }
    }
}

/*
 * Describes moonpool equipment with a default size of 10 by 7.5 by 5 and direction 0; it reports
 * that it cannot be rotated.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel {
    public class MoonPool : BaseEquipmentViewObject  {
        public MoonPool(PointF3D location, int id, string name) : 
            base(location, new SizeF3D(10, 7.5f, 5), 0, id, name) {}

        public MoonPool(PointF3D location, SizeF3D size, int id, string name) : 
            base(location, size, 0, id, name) {}

        #region IEquipmentViewObject Members
        public override EquipmentType EquipmentType {
            get { return EquipmentType.Moonpool; }
        }

        public override bool CanRotate {
            get { return false; }
        }
        #endregion

        #region ICloneable Members
        public override object Clone() {
            // Direction is not passed, so the copy gets 0, which matches both constructors, since
            // neither sets another direction.
            return new MoonPool(this.Location, this.Size, this.Id, this.Name);
        }
        #endregion
    }
}

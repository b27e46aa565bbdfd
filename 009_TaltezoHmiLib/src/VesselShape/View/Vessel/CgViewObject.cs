/*
 * Describes equipment of type CG with a fixed size of 5 by 5 by 5 and direction 0. Its overrides
 * report that it cannot be resized, rotated, renamed or deleted.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel {
    public class CgViewObject : BaseEquipmentViewObject {
        public CgViewObject(PointF3D location, int id, string name) : 
            base(location, new SizeF3D(5.0f, 5.0f, 5.0f), 0, id, name) {}

        #region IEquipmentViewObject Members
        public override   EquipmentType EquipmentType {
            get { return EquipmentType.CG; }
        }

        public override bool CanResize {
            get { return false; }
        }

        public override bool CanRotate {
            get { return false; }
        }

        public override bool CanRename {
            get { return false; }
        }

        public override bool CanDelete {
            get { return false; }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Passing only location, id and name is enough, because the constructor always sets the
        /// same size and direction.
        /// </summary>
        public override object Clone() {
            return new CgViewObject(this.Location, this.Id, this.Name);
        }
        #endregion
    }
}

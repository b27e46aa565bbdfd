/*
 * View object for A-frame equipment. It reports the Aframe equipment type and never rotates with
 * horizontal hold. It passes 0 as the third base argument and uses a default size of 5 x 20 x 5
 * when none is given.
 */
namespace Taltezo.HmiLib.VesselShape.View.Vessel {
    using System;
    using Taltezo.HmiLib.VesselShape.Common;
    using Taltezo.HmiLib.VesselShape.View;
    using Taltezo.HmiLib.VesselShape.Model;

    /// <summary>
    /// A-frame equipment.
    /// </summary>
    [Serializable]
    public class Aframe : BaseEquipmentViewObject {
        #region Constructors 
        public Aframe(PointF3D location, int id, string name)
            : base(location, new SizeF3D(5, 20, 5), 0, id, name) {
        }

        public Aframe(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, 0, id, name) {
        }
        #endregion Constructors 

        #region Properties 

        public override EquipmentType EquipmentType {
            get { return EquipmentType.Aframe; }
        }

        #endregion Properties 

        #region Method Overrides 

        /// <summary>
        /// Gets a value indicating whether the equipment can rotate with horisontal hold.
        /// </summary>
        public override bool CanRotate {
            get { return false; }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override object Clone() {
            // Builds the copy through the size-taking constructor from Location, Size, Id and Name
            // only, so the third base argument is 0 again.
            return new Aframe(Location, Size, Id, Name);
        }

        #endregion Method Overrides 
    }
}

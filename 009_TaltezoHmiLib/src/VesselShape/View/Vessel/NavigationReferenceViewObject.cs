/*
 * Describes the navigation reference mark, which is created at 3×3×3 with direction 0. Of the
 * base's editing flags, only CanRelocate stays true.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// The navigation reference point: a fixed-size mark that can only be moved.
    /// </summary>
    [Serializable]
    public class NavigationReferenceViewObject : BaseEquipmentViewObject
    {
        public NavigationReferenceViewObject(PointF3D location, int id, string name)
            : base(location, new SizeF3D(3, 3, 3), 0, id, name)
        {
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.NavigationReferencePoint; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override bool CanRotate
        {
            get { return false; }
        }

        public override bool CanRename
        {
            get { return false; }
        }

        public override bool CanDelete
        {
            get { return false; }
        }

        public override object Clone()
        {
            // Size is not passed on, so a clone always gets the 3×3×3 default size whatever this
            // object's Size holds.
            return new NavigationReferenceViewObject(Location, Id, Name);
        }
    }
}

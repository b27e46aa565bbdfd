/*
 * Describes helideck equipment in the vessel view. The constructors fill in any value not given, a
 * default size of 10 by 10 by 2 and direction 0, and pass everything to the base class.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    public class Helideck : BaseEquipmentViewObject
    {
        public Helideck(PointF3D location, int id, string name) :
            base(location, new SizeF3D(10.0f, 10.0f, 2.0f), 0, id, name)
        {
        }

        public Helideck(PointF3D location, SizeF3D size, int id, string name) :
            base(location, size, 0, id, name)
        {
        }

        public Helideck(PointF3D location, SizeF3D size, float direction, int id, string name) : 
            base(location, size, direction, id, name) {}

        #region IEquipmentViewObject Members
        public override EquipmentType EquipmentType
        {
            get
            {
                return EquipmentType.Helideck;
            }
        }
        #endregion

        #region ICloneable Members
        public override object Clone()
        {
            // Uses the full constructor, so a helideck built with its own size and direction keeps
            // both in the copy.
            return new Helideck(this.Location, this.Size, this.Direction, this.Id, this.Name);
        }
        #endregion
    }
}

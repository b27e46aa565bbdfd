/*
 * Models a helideck as a BaseModelObject whose Size setter forces a square footprint before
 * storing it in the base class.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class HelideckModelObject : BaseModelObject
    {

        public HelideckModelObject(string contextName) : base(contextName)
        {
            
        }

        public override EquipmentType EquipmentType
        {
            get
            {
                return EquipmentType.Helideck;
            }
        }

        public override SizeF3D Size
        {
            get
            {
                return base.Size;
            }
            // Length is copied into Width and the incoming width is dropped, so assigning (20, 5,
            // 3) stores (20, 20, 3).
            set
            {
                // helideck has no width, so we apply an equivalent to the length as width!
                base.Size = new SizeF3D(value.Length, value.Length, value.Height);
            }
        }
    }
}

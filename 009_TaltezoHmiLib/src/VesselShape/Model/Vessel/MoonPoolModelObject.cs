/*
 * Moonpool model object: reports EquipmentType.Moonpool and ignores writes to Direction, which
 * keeps reading the base value.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class MoonPoolModelObject : BaseModelObject
    {
        public MoonPoolModelObject(string contextName)
            : base(contextName)
        {
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Moonpool; }
        }

        public override float Direction
        {
            get { return base.Direction; }
            set { }
        }
    }
}

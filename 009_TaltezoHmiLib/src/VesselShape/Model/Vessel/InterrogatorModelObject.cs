using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// Everything except the equipment type comes from BaseModelObject.
    /// </summary>
    public class InterrogatorModelObject : BaseModelObject
    {
        public InterrogatorModelObject(string contextName) : base(contextName)
        {

        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Interrogator; }
        }
    }
}

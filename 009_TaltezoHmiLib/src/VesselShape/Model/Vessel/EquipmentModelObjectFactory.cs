using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// Makes the model object of an equipment type for its configuration context.
    /// </summary>
    public static class EquipmentModelObjectFactory
    {
        /// <summary>
        /// Takes the type as the configuration stores it (the member name, any letter case); null for
        /// a name that is no equipment type.
        /// </summary>
        public static IEquipmentModelObject CreateEquipment(string type, string contextName)
        {
            EquipmentType equipmentType;
            if (!System.Enum.TryParse(type, true, out equipmentType))
                return null;
            return CreateEquipment(equipmentType, contextName);
        }

        /// <summary>
        /// Returns null for a type that has no model object of its own (secondary antenna).
        /// </summary>
        public static IEquipmentModelObject CreateEquipment(EquipmentType type, string contextName)
        {
            switch (type)
            {
                case EquipmentType.Aframe: return new AframeModelObject(contextName);
                case EquipmentType.CG: return new CGModelObject(contextName);
                case EquipmentType.Crane: return new CraneModelObject(contextName);
                case EquipmentType.DgnssAntenna: return new DgnssAntennaModelObject(contextName);
                case EquipmentType.GnssAntenna: return new GnssAntennaModelObject(contextName);
                case EquipmentType.Helideck: return new HelideckModelObject(contextName);
                case EquipmentType.Interrogator: return new InterrogatorModelObject(contextName);
                case EquipmentType.Mru: return new MRUModelObject(contextName);
                case EquipmentType.Moonpool: return new MoonPoolModelObject(contextName);
                case EquipmentType.NavigationReferencePoint: return new NavigationReferenceModelObject(contextName);
                case EquipmentType.Seapath: return new SeapathModelObject(contextName);
                case EquipmentType.Torch: return new TorchModelObject(contextName);
                default: return null;
            }
        }
    }
}

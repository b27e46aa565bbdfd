/*
 * Stores an interrogator unit's DP id, serial number, IP address and eight transponder slots on
 * top of what BaseModelObject loads and saves. Load and Save both call the base class first. Load
 * then reads its own values only when the container is not null. Save writes them only when the
 * base save succeeded. Each transponder slot is kept in a child container named after the slot's
 * context name, so the names given in the constructor are also the storage keys.
 */
using System.Net;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// Geometry and name come from BaseModelObject; the unit adds its DP id, serial number, IP
    /// address and a fixed set of transponder slots (child containers "Transponder0".."Transponder7",
    /// a slot with TransponderId -1 is unused).
    /// </summary>
    public class InterrogatorModelObject : BaseModelObject
    {
        public const int TRANSPONDER_SLOTS = 8;

        private readonly TransponderModelObject[] _transponders = new TransponderModelObject[TRANSPONDER_SLOTS];

        public InterrogatorModelObject(string contextName) : base(contextName)
        {
            for (int i = 0; i < TRANSPONDER_SLOTS; i++)
            {
                // Every slot starts with id -1 and a context name from "Transponder0" to
                // "Transponder7". Load and Save use that name to find the slot's child container.
                _transponders[i] = new TransponderModelObject(-1, "Transponder" + i);
            }
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Interrogator; }
        }

        public int DPID { get; set; }

        public string Serial { get; set; }

        public IPAddress IPAddress { get; set; }

        public TransponderModelObject[] Transponders
        {
            get { return _transponders; }
        }

        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool result = base.Load(container, translator);
            if (container != null)
            {
                bool ok;
                DPID = container.GetInteger("DPID", 0, out ok);
                Serial = container.GetString("Serial", string.Empty, out ok);
                IPAddress address;
                // An empty or unparseable stored string gives a null address. Save writes a null
                // address back as an empty string, so a missing address keeps the same form
                // through a load and save.
                IPAddress = IPAddress.TryParse(container.GetString("IPAddress", string.Empty, out ok), out address) ? address : null;
                foreach (TransponderModelObject transponder in _transponders)
                {
                    // The value Load returns comes from the base load alone, because the
                    // transponder load results are not combined into it.
                    transponder.Load(container.GetChildContainer(transponder.ContextName));
                }
            }
            return result;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool result = base.Save(container, translator);
            if (result)
            {
                container.SetInteger("DPID", DPID);
                container.SetString("Serial", Serial ?? string.Empty);
                container.SetString("IPAddress", IPAddress != null ? IPAddress.ToString() : string.Empty);
                foreach (TransponderModelObject transponder in _transponders)
                {
                    // The &= means result stays true only if the base save and every one of the
                    // eight slot saves succeed.
                    result &= transponder.Save(container.GetChildContainer(transponder.ContextName, true));
                }
            }
            return result;
        }
    }
}

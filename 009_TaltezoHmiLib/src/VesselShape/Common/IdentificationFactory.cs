using System.Collections.Generic;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Hands out item ids: each sensor type and each type of generated id has its own range of
    /// ID_RANGE ids, starting at its offset. An equipment item's id is the number of its context
    /// (Equipment3 is 3), as the equipment is saved and added by that name. Clear starts every range over.
    /// </summary>
    public class IdentificationFactory
    {
        private const int ID_RANGE = 1000;
        private const int SENSOR_BASE = 100000;
        private static readonly IdentificationFactory _instance = new IdentificationFactory();
        private readonly Dictionary<EquipmentType, int> _next = new Dictionary<EquipmentType, int>();

        private IdentificationFactory()
        {
        }

        public static IdentificationFactory Instance
        {
            get { return _instance; }
        }

        public int EquipmentOffset(EquipmentType type)
        {
            return 0;
        }

        public int SensorOffset(SensorType type)
        {
            return SENSOR_BASE + (int)type * ID_RANGE;
        }

        /// <summary>
        /// The next unused id of the type: 1, 2, 3 ... above its offset.
        /// </summary>
        public int NextIdentifier(EquipmentType type)
        {
            lock (_next)
            {
                int next;
                _next.TryGetValue(type, out next);
                _next[type] = ++next;
                return (int)type * ID_RANGE + next;
            }
        }

        public void Clear()
        {
            lock (_next)
            {
                _next.Clear();
            }
        }
    }
}

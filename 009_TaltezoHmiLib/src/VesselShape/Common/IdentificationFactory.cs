using System.Collections.Generic;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Hands out item ids: each equipment type and each sensor type has its own range of
    /// ID_RANGE ids, starting at its offset. Clear starts every range over.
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
            return (int)type * ID_RANGE;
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
                return EquipmentOffset(type) + next;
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

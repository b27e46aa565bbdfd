/*
 * Holds a structure id and instance id pair, plus a timeout length, a time tag and a timeout flag
 * that callers set and read. Identity comes only from the id pair, so objects with different
 * timing state compare equal and hash alike.
 */
namespace Taltezo.Services.DataPool
{
    public class DataStructureInfo
    {
        /// <summary>
        /// Instance value meaning every instance; Equals still compares it literally, so an object
        /// holding 65535 equals only another holding 65535.
        /// </summary>
        public const      ushort AllInstances = 0xFFFF;
        public const      double NoTimeout = double.MaxValue;

        private uint       structureid;
        private ushort     instance;		// 65535 == all instances
        /// <summary>
        /// The default of 10 is always replaced, since the only constructor assigns the timeout
        /// argument.
        /// </summary>
        private double     data_timeout = 10; // [seconds]
        private double     timetag = 0; 
        private bool       timeout = false;


        public DataStructureInfo(uint structure_id, ushort instance_id, double timeout)
        {
            structureid = structure_id;
            instance = instance_id;
            data_timeout = timeout;
        }

        public bool Received
        {
            get 
            {
                // Zero is the initial time tag, so only a value above it counts as received; a
                // negative tag also reads as not received.
                return timetag > 0;
            }
        }
        public ushort InstanceID
        {
            get 
            { 
                return instance; 
            }
            set
            {
                instance = value;
            }
        }
        public bool EveryInstance
        {
            get
            {
                return (instance == AllInstances);
            }
        }

        public uint StructureID
        {
            get
            {
                return structureid;
            }
            set
            {
                structureid = value;
            }
        }

        public double DataTimeout
        {
            get
            {
                return data_timeout;
            }
            set
            {
                data_timeout = value;
            }
        }

        public bool Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public double TimeTag
        {
            get
            {
                return timetag;
            }
            set
            {
                timetag = value;
            }
        }


        /// <summary>
        /// Equality and GetHashCode use only structure and instance; keys must not rely on the
        /// hash while those fields change.
        /// </summary>
        public override bool Equals(object obj) 
        {
            DataStructureInfo dsi = obj as DataStructureInfo;

            if (dsi == null)
            {
                return false;
            }

            return structureid == dsi.structureid && instance == dsi.instance;
        }

        public override int GetHashCode() 
        {
            // XOR can collide, e.g. structure 3 instance 3 and structure 5 instance 5 both hash to
            // 0; Equals still tells them apart.
            return structureid.GetHashCode() ^ instance.GetHashCode();
        }
    }
}

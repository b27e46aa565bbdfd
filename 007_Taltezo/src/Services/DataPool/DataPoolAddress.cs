/*
 * A mutable holder for a data pool address: a 16-bit instance ID that defaults to 0, a 32-bit
 * source address, and a pool ID string that defaults to empty.
 */
namespace Taltezo.Services.DataPool
{
    public class DataPoolAddress
    {
        private ushort instanceid=0;
        private uint sourceaddress;
        private string poolId = "";

        public ushort InstanceID
        {
            get { return instanceid; }
            set { instanceid = value; }
        }

        public uint SourceAddress
        {
            get { return sourceaddress; }
            set { sourceaddress = value; }
        }

        public string PoolId
        {
            get { return poolId; }
            set { poolId = value; }

        }

    }
}

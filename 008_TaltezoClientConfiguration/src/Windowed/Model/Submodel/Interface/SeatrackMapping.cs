/*
 * Pairs a 16-bit serial number with a logical ID string, both set in the constructor and both
 * still settable afterwards.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public class SeatrackMapping
    {
        public SeatrackMapping(UInt16 serialNumber, string logicalID)
        {
            SerialNumber = serialNumber;
            LogicalID = logicalID ;
        }

        public UInt16 SerialNumber
        {
            get;
            set;
        }

        public string LogicalID
        {
            get;
            set;
        }
    }
}

/*
 * Shows radio link status as a list of RelativeLinkStatusItem entries, each created through the
 * factory method. It blanks all entries when no data is present and copies fields from
 * RadioLinkInfo updates. A field is written only when it differs from the incoming value. The
 * write order keeps the target-count rule and the InfoAvailable formatting consistent.
 */
using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.HmiLib.Views.Controls
{
    public class RelativeLinkStatusView : LinkStatusViewBase
    {
        protected override LinkStatusItemBase CreateLinkStatusItem( int identifier )
        {
            return new RelativeLinkStatusItem( identifier );
        }

        public override void SetNoDataState()
        {
            // foreach casts each entry to RelativeLinkStatusItem, which holds while items come
            // from CreateLinkStatusItem; null entries are skipped.
            foreach( RelativeLinkStatusItem litem in LinkDataItems )
            {
                if( litem != null )
                {
                    litem.LinkStatus = LinkStatus.NoData;
                    // The received count is zeroed before the used count, so 0 used passes the
                    // used ≤ received check.
                    litem.TargetsReceived = 0;
                    litem.TargetsUsed = 0;
                    litem.SerialNo = 0;
                    litem.SlotNo = 0;
                    litem.Frequency = 0; 
                    litem.InfoAvailable = false;
                    litem.VcuStatus = LinkStatus.Inactive;
                }
            }
        }

        protected override void UpdateItemFields( LinkStatusItemBase it, ILinkInfo li )
        {
            RelativeLinkStatusItem ritem = it as RelativeLinkStatusItem;
            RadioLinkInfo rinfo = li as RadioLinkInfo;
            // An update whose item or info is of another type is ignored.
            if( ritem != null && rinfo != null )
            {
                // The received count is updated before the used count. With an item at 3/3 and
                // info at 8/6, received becomes 8 first, so 6 used is accepted; the reverse order
                // would drop 6 against 3.
                if( ritem.TargetsReceived != rinfo.TargetsReceived )
                {
                    ritem.TargetsReceived = rinfo.TargetsReceived;
                }
                if( ritem.TargetsUsed != rinfo.TargetsUsed )
                {
                    ritem.TargetsUsed = rinfo.TargetsUsed;
                }
                // InfoAvailable is set before serial, slot and frequency, so those tooltip values
                // are formatted against the new flag.
                if( ritem.InfoAvailable != rinfo.InfoAvailable )
                {
                    ritem.InfoAvailable = rinfo.InfoAvailable;
                }
                if( ritem.SerialNo != rinfo.SerialNo )
                {
                    ritem.SerialNo = rinfo.SerialNo;
                }
                if( ritem.SlotNo != rinfo.SlotNo )
                {
                    ritem.SlotNo = rinfo.SlotNo;
                }
                if( ritem.Frequency != rinfo.Frequency )
                {
                    ritem.Frequency = rinfo.Frequency;
                }
                if( ritem.VcuStatus != rinfo.VCUState )
                {
                    ritem.VcuStatus = rinfo.VCUState;
                }
            }
        }

        protected override string NoDataText
        {
            get { return "No radio link data available"; }
        }
    }

}

/*
 * Lets a sentence group through only when its decoded message has VDL message ID 9. A null message
 * is dropped, and the sentences and source address do not affect the result. The filter has no
 * settings, and every read of EditorControl creates a new SARTargetControl.
 */
using System.Collections.Generic;
using System.Collections;
using Taltezo.Services.Nmea;
using System.Net;
using Taltezo.UI.Controls.AisFilters;

namespace Taltezo.Services.Ais.Filtering.Filters
{
    public class SARTargetFilter : GroupedFilter
    { 
        public SARTargetFilter( )
            : base( )
        {
        }

        public override bool TransmitSentences( NmeaSentence[] sentences, AisMessage msg, IPAddress source )
        {
            if ( msg == null )
                return false;

            if ( msg.VDLMsgID == 9 )
            {
                return true;
            }
            return false;
        }

        public override void SetConfiguration( IDictionary settings )
        {
        }

        public override UI.Controls.AisFilters.FilterControl EditorControl
        {
            get { return new SARTargetControl( ); }
        }
    }
}

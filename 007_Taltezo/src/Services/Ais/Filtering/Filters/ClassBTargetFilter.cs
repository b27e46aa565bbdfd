/*
 * Passes only AIS messages of types 18 and 19, the Class B position reports, and rejects a null
 * message. Settings are ignored, and each read of EditorControl builds a new ClassBTargetControl.
 */
using System.Net;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;



namespace Taltezo.Services.Ais.Filtering.Filters {
    public class ClassBTargetFilter : GroupedFilter {

        public ClassBTargetFilter() {
        }


        public override bool TransmitSentences(NmeaSentence[] sentences, AisMessage msg, IPAddress source) {
            if (msg == null) {
                return false;
            }
            // Both Class B report types pass, and any other message ID falls through to false.
            if(msg.VDLMsgID == 18 || msg.VDLMsgID == 19) {
                return true;
            }

            return false;
        }

        public override void SetConfiguration(System.Collections.IDictionary settings) {

        }

        public override FilterControl EditorControl {
            get {
                return new ClassBTargetControl();
            }
        }
    }
}

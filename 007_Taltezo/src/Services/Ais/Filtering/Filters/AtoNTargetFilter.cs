/*
 * Passes only AIS messages of type 21, the aid-to-navigation report, and rejects a null message.
 * The filter has no configuration, and each read of EditorControl builds a new AtoNTargetControl.
 */
using System.Net;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;



namespace Taltezo.Services.Ais.Filtering.Filters {
    public class AtoNTargetFilter : GroupedFilter {

        public AtoNTargetFilter() {
        }


        public override bool TransmitSentences(NmeaSentence[] sentences, AisMessage msg, IPAddress source) {
            if (msg == null) {
                return false;
            }
            if(msg.VDLMsgID == 21) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Settings are ignored because the filter has no adjustable state.
        /// </summary>
        public override void SetConfiguration(System.Collections.IDictionary settings) {

        }

        public override FilterControl EditorControl {
            get {
                return new AtoNTargetControl();
            }
        }
    }
}

/*
 * Passes an AIS message on only when it comes from a vessel whose navigational status has matched
 * the configured one at least once. Message types 4, 8, 9, 17, 20, 21 and 22 always pass. A vessel
 * that matches is remembered by its MMSI in a hashtable, and no code here removes it, so its later
 * messages pass whatever status they report. SetConfiguration turns a numeric string into the
 * status to match, and EditorControl builds a fresh editor each time it is read.
 */
using System.Collections;
using System.Collections.Generic;
using Taltezo.UI.Controls.AisFilters;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Windows.Forms;
using System.Net;
using Taltezo.UI.Controls.MenuPanel;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais.Filtering.Filters
{
    public class NavStatusFilter : GroupedFilter
    {
        #region Private variables
        /// <summary>
        /// Status a message must report for its vessel to pass; it stays Default until
        /// SetConfiguration picks another value.
        /// </summary>
        private AisNavigationalStatus navstatus;

        /// <summary>
        /// MMSIs of vessels that have matched once, used as a set; the value stored is the MMSI
        /// again.
        /// </summary>
        private Hashtable ok_vessels;
        #endregion

        public NavStatusFilter()
        {
            ok_vessels = new Hashtable();
            navstatus = AisNavigationalStatus.Default;
        }

        /// <summary>
        /// A null message is dropped; any non-static message from an unknown vessel that is not a
        /// VdlMsg1 falls through to the final false.
        /// </summary>
        public override bool TransmitSentences(NmeaSentence[] sentences, AisMessage msg, IPAddress source)
        {
            if (msg == null)
                return false;

            // Just pass the static messages
            if (msg.VDLMsgID == 4 || msg.VDLMsgID == 9 || msg.VDLMsgID == 17 || msg.VDLMsgID == 8 || msg.VDLMsgID == 20 || msg.VDLMsgID == 21 || msg.VDLMsgID == 22)
                return true;

            //Check vessel state and return true if state matches parameter
            if (ok_vessels[msg.MMSI] == null)
            {
                // Only VdlMsg1 exposes NavigationalStatus here, so other message types from a
                // vessel not yet known are dropped.
                VdlMsg1 v = msg as VdlMsg1;
                if (v != null && v.NavigationalStatus == navstatus)
                {
                    // The lookup above returned null, so the key is absent and Add cannot throw
                    // for a duplicate key.
                    ok_vessels.Add(msg.MMSI, v.MMSI);
                    return true;
                }
            }
            else
                return true;

            //Nothing found, return false
            return false;
        }

        public override Taltezo.UI.Controls.AisFilters.FilterControl EditorControl
        {
            get
            {
                // A new control is created on every get, so callers should keep the instance they
                // receive.
                FilterControl c = new NavStatusControl();
                return c;
            }
        }

        public override void SetConfiguration(IDictionary settings)
        {
            // A value that is null or not a string leaves the current status unchanged.
            string navst = settings["navstatus"] as string;
            if (navst != null)
            {
                // int.Parse throws on text that is not a whole number; for example "5" selects
                // Moored.
                int i = int.Parse(navst);
                switch (i)
                {
                    case 0: 
                        navstatus = AisNavigationalStatus.UnderWayUsingEngine;
                        break;
                    case 1: 
                        navstatus = AisNavigationalStatus.AtAnchor;
                        break;
                    case 2: 
                        navstatus = AisNavigationalStatus.NotUnderCommand;
                        break;
                    case 3: 
                        navstatus = AisNavigationalStatus.RestrictedManoeuvrability;
                        break;
                    case 4: 
                        navstatus = AisNavigationalStatus.ConstrainedByHerDrahght;
                        break;
                    case 5: 
                        navstatus = AisNavigationalStatus.Moored;
                        break;
                    case 6: 
                        navstatus = AisNavigationalStatus.Aground;
                        break;
                    case 7: 
                        navstatus = AisNavigationalStatus.EngagedInFishing;
                        break;
                    case 8: 
                        navstatus = AisNavigationalStatus.UnderWaySailing;
                        break;
                    case 9: 
                        navstatus = AisNavigationalStatus.ReservedForFutureHSC;
                        break;
                    case 10: 
                        navstatus = AisNavigationalStatus.ReservedForFutureWIG;
                        break;
                    case 11: 
                        navstatus = AisNavigationalStatus.Reserved_11;
                        break;
                    case 12: 
                        navstatus = AisNavigationalStatus.Reserved_12;
                        break;
                    case 13: 
                        navstatus = AisNavigationalStatus.Reserved_13;
                        break;
                    case 14: 
                        navstatus = AisNavigationalStatus.Reserved_14;
                        break;
                    case 15: 
                        navstatus = AisNavigationalStatus.Default;
                        break;
                    // Numbers outside 0 to 15 fall back to Default, the same result as 15.
                    default: 
                        navstatus = AisNavigationalStatus.Default;
                        break;
                }

            }
        }
    }
}

/*
 * Decides which AIS messages pass by checking each vessel's size and draught, using limits loaded
 * from a settings dictionary. Static reports (VdlMsg5 with draught and dimensions, VdlMsg19 with
 * dimensions only) decide whether a vessel's MMSI is kept in a pass list. Every later message from
 * that MMSI is passed or blocked by that list. A limit of -1 means it is unset, and Configuration
 * writes the limits back in the same keys SetConfiguration reads.
 */
using System.Collections.Generic;
using System.Collections;
using System.Net;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Ais.Filtering.Filters
{
    public class Dimensions : GroupedFilter
    {
        /// <summary>
        /// MMSI to vessel name, for vessels whose most recent static report met every limit; it
        /// lasts across calls and is the only state linking static reports to the messages that
        /// follow.
        /// </summary>
        private Hashtable ok_vessels;
        private int minwidth = -1;
        private int maxwidth = -1;
        private int minlength = -1;
        private int maxlength = -1;
        private double mindraught = -1;
        private double maxdraught = -1;

        public Dimensions()
            : base()
        {
            ok_vessels = new Hashtable();
        }
        public override bool TransmitSentences(Nmea.NmeaSentence[] sentences, AisMessage msg, IPAddress source)
        {

            // A null message means nothing is decoded yet, so the sentences are blocked rather
            // than checked.
            if (msg == null) //No message is encoded yet..
                return false;

            if (msg is VdlMsg5)
            {
                VdlMsg5 ms = (VdlMsg5)msg;

                if (DraughtOK(ms.MaxStaticDraught) && DimensionsOK(ms.ReferencePoint))
                    ok_vessels[msg.MMSI] = ms.Name;
                else
                    ok_vessels.Remove(msg.MMSI);


            }
            else if (msg is VdlMsg19)
            {

                VdlMsg19 ms = (VdlMsg19)msg;

                if (DimensionsOK(ms.ReferencePoint))
                    ok_vessels[msg.MMSI] = ms.Name;
                else
                    ok_vessels.Remove(msg.MMSI);

            }

            // Position and other reports carry no dimensions, so they inherit the decision from
            // the vessel's last static report; an MMSI never seen in a type 5 or 19 message is
            // always blocked.
            if (ok_vessels[msg.MMSI] != null)
                return true;


            return false;
        }

        private bool DimensionsOK(AisAntennaReferencePosition pos)
        {
            // When any size limit is set, a zero width or length counts as unknown and fails, so
            // vessels that report no size cannot slip through.
            if (minlength >= 0 || maxlength >= 0 || minwidth >= 0 || maxwidth >= 0)
            {
                if (pos.Width == 0 || pos.Length == 0)
                    return false;

            }

            bool dimok = true;
            // A negative bound is skipped and the bounds are inclusive: with minlength 50 and
            // maxlength -1, length 50 passes and length 40 fails.
            if ((minlength >= 0 && minlength > pos.Length) || (maxlength >= 0 && maxlength < pos.Length))
                dimok = false;
            if ((minwidth >= 0 && minwidth > pos.Width) || (maxwidth >= 0 && maxwidth < pos.Width))
                dimok = false;


            return dimok;

        }

        private bool DraughtOK(double draught)
        {
            // Each negative bound disables its side; with mindraught 2.5 and maxdraught -1, a
            // draught of 3.0 passes and 2.0 fails.
            if ((mindraught < 0 || draught >= mindraught) && (maxdraught < 0 || draught <= maxdraught))
                return true;

            return false;

        }



        public override UI.Controls.AisFilters.FilterControl EditorControl
        {
            get
            {
                // A new control is built on each read, so callers should keep the instance they
                // get.
                return new UI.Controls.AisFilters.DimensionsControl();
            }
        }


        /// <summary>
        /// Returns -1 (unset) when the key is missing, the value is not a string, or parsing
        /// throws, so bad settings never raise an error.
        /// </summary>
        protected double GetDoubleSetting(IDictionary coll, string key) 
        {
            double val = -1;
            try {
                string str = coll[key] as string;
                if (str != null) {
                    val = ENFormat.StringToDouble(str);
                } else
                    val = -1;
            } catch {
                val = -1;
            }
            return val;
        }

        protected int GetIntSetting(IDictionary coll, string key) 
        {
            int val = -1;
            try {
                string str = coll[key] as string;
                if (str != null) {
                    // Parsed by int.Parse with the current culture; text such as "12.5" throws and
                    // becomes -1.
                    val = int.Parse(str);
                } else
                    val = -1;
            } catch {
                val = -1;
            }
            return val;
        }
        
        public override void SetConfiguration(IDictionary settings)
        {

            // Each limit is reloaded from its own key, with -1 given as the fallback so a missing
            // key leaves that limit unset.
            maxdraught = GetDoubleSetting(settings, "maxdraught", -1);

            mindraught = GetDoubleSetting(settings, "mindraught", -1);
            minlength = GetIntSetting(settings, "minlength", -1);
            maxlength = GetIntSetting(settings, "maxlength", -1);
            minwidth = GetIntSetting(settings, "minwidth", -1);
            maxwidth = GetIntSetting(settings, "maxwidth", -1);


        }

        public override bool Configurable
        {
            get { return true; }
        }

        public override IDictionary Configuration
        {
            get
            {
                Hashtable result = new Hashtable();
                // Draughts are stored with one decimal place, so finer limits are rounded in the
                // saved configuration; -1 is written as "-1.0" and still reads back as unset.
                result["mindraught"] = ENFormat.DoubleToString(mindraught, "0.0");
                result["maxdraught"] = ENFormat.DoubleToString(maxdraught, "0.0");
                result["minlength"] = minlength.ToString();
                result["maxlength"] = maxlength.ToString();
                result["minwidth"] = minwidth.ToString();
                result["maxwidth"] = maxwidth.ToString();

                return result;
            }
        }
       
    }
}

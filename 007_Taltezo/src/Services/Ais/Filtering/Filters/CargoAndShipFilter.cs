using System.Collections;
using System.Net;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;

namespace Taltezo.Services.Ais.Filtering.Filters
{
    /* Configuration: cargo (type of ship and cargo code, e.g. 70 for a cargo ship) */

    /// <summary>
    /// Passes a vessel's messages only when its last static report (type 5, 19 or 24 part B)
    /// gave the configured type of ship and cargo. One filter per type; the types chosen share a
    /// group, so any of them lets a vessel through.
    /// </summary>
    public class CargoAndShipFilter : GroupedFilter
    {
        /// <summary>
        /// Holds MMSIs whose last static report matched; a vessel never seen in one is rejected.
        /// </summary>
        private Hashtable ok_vessels;
        private int cargo = -1;

        public CargoAndShipFilter()
        {
            ok_vessels = new Hashtable();
        }

        public override bool TransmitSentences(NmeaSentence[] sentences, AisMessage msg, IPAddress source)
        {
            if (msg == null)
                return false;

            int reported = -1;
            if (msg is VdlMsg5)
                reported = ((VdlMsg5)msg).CargoAndShip;
            else if (msg is VdlMsg19)
                reported = ((VdlMsg19)msg).CargoAndShip;
            else if (msg is VdlMsg24 && ((VdlMsg24)msg).MessagePartNumber == 1)
                reported = ((VdlMsg24)msg).CargoAndShip;

            if (reported >= 0)
            {
                if (reported == cargo)
                    ok_vessels[msg.MMSI] = "ok";
                else
                    ok_vessels.Remove(msg.MMSI);
            }

            return ok_vessels[msg.MMSI] != null;
        }

        public override void SetConfiguration(IDictionary settings)
        {
            cargo = GetIntSetting(settings, "cargo", -1);
        }

        public override FilterControl EditorControl
        {
            get { return new CargoAndShipControl(); }
        }
    }
}

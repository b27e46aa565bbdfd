namespace Taltezo.Services.Ais.Targets
{
    /// <summary>
    /// A search and rescue aircraft, known from its message 9 reports.
    /// </summary>
    public class SAR : AISObject
    {
        private VdlMsg9 msg9;
        private uint tempmmsi;

        public VdlMsg9 Message9
        {
            get { return msg9; }
            set
            {
                msg9 = value;
                UpdateTS();
            }
        }

        public override uint MMSI
        {
            get { return (msg9 != null) ? msg9.MMSI : tempmmsi; }
            set { tempmmsi = value; }
        }

        /// <summary>
        /// A SAR aircraft reports every 10 s; three missed reports (30 s) time it out.
        /// </summary>
        public override bool TimedOut
        {
            get { return AgeOfLastMessage > 30; }
        }

        public override string ToolTipText
        {
            get
            {
                if (msg9 == null)
                    return "";
                string text = "MMSI: " + MMSI + "\r\nSAR aircraft\r\nSOG: " + SpeedToString(msg9.SOG);
                if (msg9.Position != null)
                    text += "\r\n" + PositionToString(msg9.Position.Latitude, false, true) + "  " + PositionToString(msg9.Position.Longitude, true, true);
                return text;
            }
        }
    }
}

namespace Taltezo.Services.Ais.Targets
{
    /// <summary>
    /// An aid to navigation, known from its message 21 reports.
    /// </summary>
    public class AtoN : AISObject
    {
        private VdlMsg21 msg21;
        private uint tempmmsi;

        public VdlMsg21 Message21
        {
            get { return msg21; }
            set
            {
                msg21 = value;
                UpdateTS();
            }
        }

        public override uint MMSI
        {
            get { return (msg21 != null) ? msg21.MMSI : tempmmsi; }
            set { tempmmsi = value; }
        }

        public string Name
        {
            get { return (msg21 != null) ? msg21.Name : ""; }
        }

        /// <summary>
        /// An AtoN reports every 3 minutes; after 180 s without a report it has timed out.
        /// </summary>
        public override bool TimedOut
        {
            get { return AgeOfLastMessage > 180; }
        }

        public override string ToolTipText
        {
            get
            {
                if (msg21 == null)
                    return "";
                string text = "MMSI: " + MMSI + "\r\nName: " + Name;
                if (msg21.Position != null)
                    text += "\r\n" + PositionToString(msg21.Position.Latitude, false, true) + "  " + PositionToString(msg21.Position.Longitude, true, true);
                return text;
            }
        }
    }
}

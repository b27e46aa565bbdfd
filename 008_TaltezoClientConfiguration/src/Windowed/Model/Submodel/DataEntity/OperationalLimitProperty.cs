namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// One row of helideck operational limits: the vessel and helicopter category, day or night, and
    /// the limits for pitch, roll, heave rate and inclination as text.
    /// </summary>
    public class OperationalLimitProperty
    {
        /// <summary>Row position of the limit in its table.</summary>
        public int Index { get; set; }

        public string VesselCategory { get; set; }

        public string HelicopterCategory { get; set; }

        public string DayOrNight { get; set; }

        public string Pitch { get; set; }

        public string Roll { get; set; }

        public string HeaveRate { get; set; }

        public string Inclination { get; set; }
    }
}

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// A transponder of an interrogator as the view shows it: id and expected range.
    /// </summary>
    public class TransponderViewObject
    {
        public int Id { get; set; }

        public float RangeMin { get; set; }

        public float RangeMax { get; set; }
    }
}

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// One transponder slot of an interrogator: the transponder's id (-1 when the slot is unused)
    /// and the range it is expected within.
    /// </summary>
    public class TransponderModelObject
    {
        public TransponderModelObject(int transponderId, string contextName)
        {
            TransponderId = transponderId;
            ContextName = contextName;
        }

        public string ContextName { get; private set; }

        public int TransponderId { get; set; }

        public float RangeMin { get; set; }

        public float RangeMax { get; set; }

        /// <summary>
        /// A missing container leaves the slot as it is.
        /// </summary>
        public bool Load(IStorageContainer container)
        {
            if (container == null)
                return false;
            bool idOk, minOk, maxOk;
            TransponderId = container.GetInteger("Id", -1, out idOk);
            RangeMin = container.GetFloat("RangeMin", 0f, out minOk);
            RangeMax = container.GetFloat("RangeMax", 0f, out maxOk);
            return idOk && minOk && maxOk;
        }

        public bool Save(IStorageContainer container)
        {
            if (container == null)
                return false;
            return container.SetInteger("Id", TransponderId)
                & container.SetFloat("RangeMin", RangeMin)
                & container.SetFloat("RangeMax", RangeMax);
        }
    }
}

namespace Taltezo.Services.Ais.Targets
{
    using Taltezo.Services.GeoLib;

    /// <summary>
    /// Represents a station using GPS Reference position
    /// </summary>
    public class PositionableBaseStation : BaseStation
    {
        /// <summary>
        /// Set the position to fixed position
        /// This is used when BS can act as a GPS RP for X minutes
        /// if parent BS stops sending new position
        /// </summary>
        /// <param name="pos">The fixed position, or null to use the reported position</param>
        public void SetPosition(Geog pos)
        {
            // The position is copied field by field, so later changes to the caller's object do
            // not affect this station.
            if (custposition == null)
                custposition = new Geog();
            
            // Null removes the fixed position, and Position then falls back to the reported one.
            // The timestamp is not updated in that case.
            if (pos == null)
            {
                custposition = null;
                return;
            }
            custposition.Latitude = pos.Latitude;
            custposition.Longitude = pos.Longitude;
            custposition.Altitude = pos.Altitude;
            UpdateTS();
        }

        /// <summary>
        /// Gets the position of the target
        /// </summary>
        /// <returns>The position of the target</returns>
        public override Geog Position 
        { 
            get
            {
                // The fixed position, when set, always takes precedence over the reported one.
                if (custposition == null)
                    return base.Position;
                else
                    return custposition;
            }
        }

        private Geog custposition;
        
        /// <summary>
        /// Gets or sets the unique identity for the target
        /// </summary>
        public virtual uint ID { get { return base.MMSI; } set { base.MMSI = value; } }
    }
}

using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Position of the AIS antenna on the hull, in metres: A to the bow, B to the stern, C to port
    /// and D to starboard (the 30-bit dimension field of messages 5, 19, 21 and 24).
    /// </summary>
    public struct AisAntennaReferencePosition
    {
        private short a;
        private short b;
        private short c;
        private short d;

        public short A { get { return a; } }
        public short B { get { return b; } }
        public short C { get { return c; } }
        public short D { get { return d; } }

        /// <summary>
        /// Overall length, A + B; 0 when either is not available.
        /// </summary>
        public int Length { get { return a + b; } }

        /// <summary>
        /// Overall width, C + D.
        /// </summary>
        public int Width { get { return c + d; } }

        /// <summary>
        /// The antenna relative to the middle of the hull: X forward, Y to starboard, Z 0, in
        /// metres; null while the length or width is not known.
        /// </summary>
        public Cart AntennaPosition
        {
            get
            {
                if (Length == 0 || Width == 0)
                    return null;
                return new Cart((b - a) / 2.0, (c - d) / 2.0, 0);
            }
        }

        public void Set(short toBow, short toStern, short toPort, short toStarboard)
        {
            a = toBow;
            b = toStern;
            c = toPort;
            d = toStarboard;
        }
    }
}

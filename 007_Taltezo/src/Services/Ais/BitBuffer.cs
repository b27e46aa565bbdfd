using System;
using System.Collections.Generic;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// A growing buffer of bits, most significant bit first, used to build VDL payloads before
    /// they are armoured into 6-bit text.
    /// </summary>
    public class BitBuffer
    {
        private readonly List<bool> bits = new List<bool>();

        /// <summary>
        /// Number of bits written so far, up to the end of the furthest field set.
        /// </summary>
        public int BitLength
        {
            get { return bits.Count; }
        }

        /// <summary>
        /// Writes the low nofBits of value at bit position pos, growing the buffer as needed.
        /// </summary>
        public void SetBits(int pos, int nofBits, uint value)
        {
            while (bits.Count < pos + nofBits)
                bits.Add(false);
            for (int i = 0; i < nofBits; i++)
                bits[pos + i] = ((value >> (nofBits - 1 - i)) & 1) != 0;
        }

        /// <summary>
        /// Reads nofBits from bit position pos; bits past the end read as 0.
        /// </summary>
        public uint GetBits(int pos, int nofBits)
        {
            uint value = 0;
            for (int i = 0; i < nofBits; i++)
            {
                value <<= 1;
                if (pos + i < bits.Count && bits[pos + i])
                    value |= 1;
            }
            return value;
        }
    }
}

/*
 * Recovers NMEA sentences from raw byte blocks that carry either plain text or ASCII hex pairs
 * separated by spaces. ProcessData treats a block as hex when every byte is a space or hex digit.
 * Hex blocks collect in HexDataBufferScanner, are cut into space-delimited chunks, decoded two
 * digits per character and fed as text to the NmeaBufferScanner. Other blocks go to that scanner
 * directly unless ProcessOnlyHexData is set. Each valid sentence raises NmeaSentenceConverted
 * synchronously on the caller's thread.
 */
using System;
using System.Text;
using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Utils
{
    internal class RawDataConverter
    {
        private readonly HexDataBufferScanner _hexBufferScanner;
        private readonly NmeaBufferScanner _bufferScanner;

        public RawDataConverter()
        {
            _hexBufferScanner = new HexDataBufferScanner();
            _bufferScanner = new NmeaBufferScanner();
        }

        #region Public Events

        public event NmeaSentenceEventHandler NmeaSentenceConverted;

        #endregion

        /// <summary>
        /// When true, blocks that are not pure hex are discarded instead of scanned as text.
        /// </summary>
        public bool ProcessOnlyHexData { get; set; }


        #region Public methods
        /// <summary>
        /// Process and distributes the received data
        /// </summary>
        /// <param name="hexData"></param>
        public void ProcessData(byte[] hexData)
        {
            // An empty block counts as hex, but AppendBuffer ignores zero lengths, so nothing is
            // emitted.
            bool isHex = ContainsHexData(hexData);
            if (isHex)
            {
                AddDataToHexStore(hexData, hexData.Length);
            }
            else if (!ProcessOnlyHexData)
            {
                AddDataToMessageStore(hexData, hexData.Length);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Convert the data in buffer to hex, and put in back in buffer again, remove the parts that has already been processed
        /// </summary>
        /// <param name="inbuffer">received block of data (ASCII formatted hex data)</param>
        /// <param name="len">The length of the buffer</param>
        private void AddDataToHexStore(byte[] inbuffer, int len)
        {
            _hexBufferScanner.AppendBuffer(inbuffer, len);
            // Each call takes everything up to the last complete pair, so the loop usually runs
            // once. A lone trailing digit stays buffered until the next block completes it.
            string hexBlock = _hexBufferScanner.GetNextHexBlock();
            while (!string.IsNullOrEmpty(hexBlock))
            {
                // Find the data and put it in a temporary buffer, tmp[i]
                hexBlock = hexBlock.Trim();
                StringBuilder tmpbuffer = new StringBuilder();

                // pick out the hex numbers, convert to char and store them in the temporary buffer
                for (int i = 0; i <= hexBlock.Length - 2; i = i + 3)
                {
                    // Assumes pairs at every third position, one space apart: 24 47 50 decodes at
                    // offsets 0, 3 and 6 to $GP.
                    tmpbuffer.Append(Convert.ToString(Convert.ToChar(Int32.Parse(hexBlock.Substring(i, 2), System.Globalization.NumberStyles.HexNumber))));
                }
                if (tmpbuffer.Length > 0)
                {
                    // ASCII encoding turns decoded characters above 0x7F into question marks
                    // before sentence scanning.
                    byte[] buffer = Encoding.ASCII.GetBytes(tmpbuffer.ToString());
                    AddDataToMessageStore(buffer, buffer.Length);
                }
                hexBlock = _hexBufferScanner.GetNextHexBlock();
            }
            // Discards the consumed bytes, so the next block is appended to the kept remainder.
            _hexBufferScanner.Purge();
        }

        /// <summary>
        /// Scan the data in buffer for sentences and distribute the valid ones, remove the parts that has already been processed
        /// </summary>
        private void AddDataToMessageStore(byte[] inbuffer, int len)
        {
            _bufferScanner.AppendBuffer(inbuffer, len);
            NmeaSentence sentence = _bufferScanner.GetNextSentence();
            while (sentence != null)
            {
                // Invalid sentences are dropped silently; only valid ones reach subscribers.
                if (sentence.IsValid)
                {
                    OnNmeaSentenceConverted(new NmeaSentenceEventArgs(sentence));
                }
                sentence = _bufferScanner.GetNextSentence();
            }
            _bufferScanner.Purge();
        }


        private static bool ContainsHexData(byte[] data)
        {
            foreach (byte b in data)
            {
                char c = (char)b;
                // Any byte other than space, 0-9, A-F or a-f makes the whole block non-hex, so a
                // single $ or CR among hex pairs moves it off the hex path.
                if (c != ' ' && (c < '0' || c > '9') &&
                    (c < 'A' || c > 'F') && (c < 'a' || c > 'f'))
                    return false;
            }
            return true;
        }

        #endregion

        #region Event Invokers

        private void OnNmeaSentenceConverted(NmeaSentenceEventArgs e)
        {
            if (NmeaSentenceConverted != null)
                NmeaSentenceConverted(this, e);
        }
        #endregion

        /// <summary>
        /// Holds undecoded hex text across calls. currentpos marks how much of buffer has already
        /// been returned, and Purge drops that prefix.
        /// </summary>
        private class HexDataBufferScanner
        {

            private byte[] buffer;
            private int currentpos;

            /// <summary>
            /// Add all data in buffer to buffer
            /// </summary>
            /// <param name="newbuffer"></param>
            public void AppendBuffer(byte[] newbuffer, int len)
            {
                if (newbuffer == null || len < 1)
                {
                    return;
                }
                lock (this)
                {
                    if (buffer != null)
                    {
                        byte[] tmp = new byte[buffer.Length + len];
                        Array.Copy(buffer, 0, tmp, 0, buffer.Length);
                        Array.Copy(newbuffer, 0, tmp, buffer.Length, len);
                        buffer = tmp;
                    }
                    else
                    {
                        buffer = new byte[len];
                        Array.Copy(newbuffer, buffer, len);
                    }
                }
            }


            /// <summary>
            /// Read the next hex block.
            /// </summary>
            /// <returns></returns>
            public string GetNextHexBlock()
            {
                string ret = string.Empty;
                if (buffer != null && buffer.Length > 1)
                {
                    // Scans backward from the end for the byte that closes a chunk. That is either
                    // a space (32), or a non-space whose predecessor is also non-space, meaning a
                    // complete pair. A lone digit after a space is stepped over and left for
                    // later.
                    int start = buffer.Length - 1;
                    while (String.IsNullOrEmpty(ret) && start >= currentpos)
                    {
                        // Example: with 24 47 5, the scan steps back from index 6 to the space at
                        // index 5, returns 24 47 and sets currentpos to 6, so Purge keeps 5 to
                        // join the next block.
                        if (buffer[start] == 32)
                        {
                            int length = start - currentpos;
                            byte[] tmp = new byte[length];
                            Array.Copy(buffer, currentpos, tmp, 0, length);
                            ret = Encoding.ASCII.GetString(tmp);
                            currentpos = start + 1;
                            continue;
                        }
                        // Here the chunk ends inside data, so the closing byte is included in the
                        // result.
                        if (buffer[start] != 32 && buffer[start - 1] != 32)
                        {
                            int length = start - currentpos + 1;
                            byte[] tmp = new byte[length];
                            Array.Copy(buffer, currentpos, tmp, 0, length);
                            ret = Encoding.ASCII.GetString(tmp);
                            currentpos = start + 1;
                            continue;
                        }
                        start--;
                    }
                }
                return ret;
            }

            /// <summary>
            /// Remove all data that has already been read
            /// </summary>
            public void Purge()
            {

                lock (this)
                {
                    if (buffer == null)
                    {
                        return;
                    }
                    // Keeps the unread tail from currentpos and resets the index. When everything
                    // was read, the buffer becomes null so the next append starts fresh.
                    if (currentpos < buffer.Length)
                    {
                        byte[] tmp = new byte[buffer.Length - currentpos];
                        Array.Copy(buffer, currentpos, tmp, 0, tmp.Length);
                        buffer = tmp;
                    }
                    else
                    {
                        buffer = null;
                    }
                    currentpos = 0;
                }
            }
        }
    }
}

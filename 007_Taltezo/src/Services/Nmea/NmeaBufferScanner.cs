using System;
using System.Net;
using System.Text;
using Taltezo.Services.Win32;
using Taltezo.Services.Conversion;
using System.IO.Ports;

namespace Taltezo.Services.Nmea {
    /// <summary>
    /// The NmeaBufferScanner class is different from the NmeaScanner class in the 
    /// sense that the NmeaScanner scans messages from a stream, while the NmeaBufferScanner
    /// scans messages from a buffer (e.g. received via the UDP protocol).
    /// </summary>
    public class NmeaBufferScanner {
        /// <summary>
        /// Compared with the four bytes just before the scan position, read in the machine's byte
        /// order.
        /// </summary>
        public const uint AisExtendedPreamble = 0xFAEB0101;

        /// <summary>
        /// Bytes that must follow the preamble before a header is read; shorter tails are left for
        /// a later pass.
        /// </summary>
        public const int MinimumHeaderSize = 28;

        private byte[] buffer;

        private bool extended;

		private bool nonconforming_length =	NmeaSentence.AllowLongSentences;

		private IPAddress address;

		private ushort port;

		private DateTime timestamp;

		private int currentpos;
		
		private int remaining_extended_bytes;

		private bool useCommentBlock;

        /// <summary>
        /// Append a buffer at the end of the current
        /// buffer. The method is thread safe.
        /// </summary>
        public void AppendBuffer(byte[] newbuffer, int len) {
            // Empty or null input is ignored so that a zero byte receive never allocates.
            if (newbuffer == null || len < 1) {
                return;
            }
            lock (this) {
                if (buffer != null) {
                    // Every append copies the whole unscanned buffer; Purge keeps this small by
                    // dropping bytes already read.
                    byte[] combi = new byte[buffer.Length + len];
                    Array.Copy(buffer, 0, combi, 0, buffer.Length);
                    // Append new buffer
                    Array.Copy(newbuffer, 0, combi, buffer.Length, len);
                    buffer = combi;
                }
                else {
                    // no previous stuff exist
                    buffer = new byte[len];
                    Array.Copy(newbuffer, buffer, len);
                }
            }
        }

        public bool IsExtended {
            get { return extended; }
        }

        /// <summary>
        /// Allow NMEA sentences longer than the standard (80 char).
        /// </summary>
        public bool NonconformingSentencesAllowed {
            get { return nonconforming_length; }
            set { nonconforming_length=value; }
        }
        
        public bool UseCommentBlock {
            set{useCommentBlock=value;}
        }

        /// <summary>
        /// Get next sentence from the scanner. The sentence has
        /// normally not been checked against the checksum, so use
        /// the IsChecksumOK function of the NmeaSentence class to
        /// do so if the checksum is available. This method is thread
        /// safe.
        /// </summary>
        public NmeaSentence GetNextSentence() {
            bool has_commblock = false;

            int commblock_start_pos = -1;

            bool sentence_started = false;

            int sentence_start_pos = -1;

            lock (this) {
                // Skip ahead to the next "$" or "!" char in the buffer
                if (buffer == null) {
                    return null;
                }

                // Resumes where the last sentence ended, so one scan can return several sentences
                // over repeated calls.
                for(int i = currentpos; i < buffer.Length; i++)	{
					// Find extended buffer header!
					if (i >= 4 && BitConverter.ToUInt32(buffer, i-4) == AisExtendedPreamble) {
						// Check buffer size; must be large enough for one legal
						// extended header to be processed, if not, break!
						if (buffer.Length >= i + MinimumHeaderSize) {
							// Read each time the preamble is met, so the sender address and time
							// belong to the most recent header.
							ReadExtendedHeader(i);
							extended = true;
						}
					}

                    // A comment block starts with a backslash two bytes before a colon; its start
                    // is only noted when comment blocks are turned on.
                    if(useCommentBlock && i >= 2 && buffer[i] == (byte)':' && buffer[i-2] == (byte) '\\') {
                        has_commblock = true;
                        commblock_start_pos = i-2;
                    }
                    if(buffer[i] == (byte) '$' || buffer[i] == (byte) '!') { //Start of a new sentence!
                        sentence_started = true;
                        sentence_start_pos=i;
                    }
                    else { // A line termination
                        // A sentence ends only on CR followed by LF after a start character; the
                        // text includes both terminator bytes.
                        if (sentence_started && i>0 && buffer[i-1] == (byte)'\r' && buffer[i] == (byte)'\n') {
                            NmeaSentence ns = new NmeaSentence(Encoding.ASCII.GetString(buffer, sentence_start_pos, i-sentence_start_pos+1), 
								NmeaSentence.NMEATreatment.RequireOK, NonconformingSentencesAllowed);

							if (useCommentBlock) {
								if (has_commblock) {
									// The comment block text runs up to the start of the sentence,
									// so the block must come before the sentence in the buffer.
									CommentBlock b = new CommentBlock(Encoding.ASCII.GetString(buffer, commblock_start_pos, sentence_start_pos - commblock_start_pos));
									ns.CommentBlock = b;
								}
							}
							// Remember next position to read
							currentpos=i;

                            return ns;
                        }
                        else { // A part of the line
							// Counts down the payload declared by the extended header; once it is
							// used up the extended information is cleared.
							remaining_extended_bytes--;
							if (remaining_extended_bytes < 0 && extended)
								ResetExtendedInfo();
                        }
                    }
                }
                // Remember next position to read
                if (!sentence_started) 
					currentpos = buffer.Length;
            }
            return null;
        }


		private void ResetExtendedInfo()
		{
			extended = false;
			address = null;

			// When there is no header, the current GPS time stands in as the receive time.
			timestamp = GPSTime.UtcNow;

			port = 0;
		}


		private void ReadExtendedHeader(int pos)
		{
			lock	(this)	{
				// Reads an IPv4 address as four bytes in the machine's byte order, followed by a
				// two byte port.
				address = new IPAddress(BitConverter.GetBytes(BitConverter.ToUInt32(buffer, pos)));
				pos += 4;

				port = BitConverter.ToUInt16(buffer, pos);
				pos += 2;

				SystemTime systemTime	= new SystemTime();
				systemTime.Set(buffer, ref	pos);

				try {
					// A header date outside the DateTime range falls back to the current GPS time
					// rather than failing the scan.
					timestamp = new DateTime(systemTime.year, systemTime.month, systemTime.day, systemTime.hour, systemTime.minute, systemTime.second, systemTime.milliseconds);
				}
				catch (ArgumentOutOfRangeException) {
					timestamp = GPSTime.UtcNow;
				}

				// Payload length from the header plus the header size and one, counted down per
				// sentence byte in GetNextSentence.
				remaining_extended_bytes = BitConverter.ToUInt16(buffer, pos) + MinimumHeaderSize + 1;
			}
		}


		public IPAddress CurrentAddress {
			get { return address; }
		}


		public int Port {
			get { return port; }
		}


		public DateTime CurrentTime {
			get { return timestamp; }
		}


        /// <summary>
        /// Cleans the buffer removing the part of the buffer that is
        /// already scanned. The method is thread safe.
        /// </summary>
        public void Purge() {
            lock (this) {
                if (buffer == null) {
                    return;
                }
                // Keeps only unscanned bytes and resets the position; with nothing left the buffer
                // goes back to null.
                if (currentpos < buffer.Length) {
                    byte[] temp = new byte[buffer.Length-currentpos];
                    Array.Copy(buffer, currentpos, temp, 0, temp.Length);
                    buffer=temp;
                }
                else {
                    buffer=null;
                }
                currentpos=0;
            }
        }
    }
}

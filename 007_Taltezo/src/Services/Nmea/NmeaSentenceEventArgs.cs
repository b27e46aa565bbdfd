using System;

namespace Taltezo.Services.Nmea
{
	/// <summary>
	/// Signature shared by the four sentence events on INmeaDataSource.
	/// </summary>
	public delegate void NmeaSentenceEventHandler(object source, NmeaSentenceEventArgs args);

	/// <summary>
	/// A sentence that arrived, with the IPv4 address (as the int of its bytes) and port it came
	/// from; both 0 for a serial source.
	/// </summary>
	public class NmeaSentenceEventArgs : EventArgs
	{
		public NmeaSentenceEventArgs(NmeaSentence sentence) : this(sentence, 0) { }

		public NmeaSentenceEventArgs(NmeaSentence sentence, int address)
		{
			Sentence = sentence;
			Address = address;
		}

		public NmeaSentence Sentence { get; private set; }
		public int Address { get; private set; }
		public int Port { get; set; }
	}
}

using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// Summary description for AISTextMessage.
	/// </summary>
	public class AISTextMessage
	{
		/// <summary>
		/// The NMEA sentence
		/// </summary>
		private NmeaSentence sentence;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="s">The nmea sentence</param>
		public AISTextMessage(NmeaSentence s)
		{
			sentence = s;
		}

		/// <summary>
		/// The sentence
		/// </summary>
		public NmeaSentence Sentence
		{
			get { return sentence; }
			set{ sentence = value;}
		}

		/// <summary>
		/// The edentifier
		/// </summary>
		public int MessageID
		{
			get
			{
				// Field 3 holds the text id; a non-numeric value makes Int32.Parse throw.
				return Int32.Parse(sentence[3]);
			}
		}

		/// <summary>
		/// The free text token
		/// </summary>
		public string Text
		{
			get { return sentence[4]; }
		}

		/// <summary>
		/// Utility method for determining wether a sentence is a text sentence or nor
		/// </summary>
		/// <param name="s">The sentence to check</param>
		/// <returns>True or false</returns>
		public static bool IsTextMessage(NmeaSentence s)
		{
			if(s != null && s.SentenceFormatter.Equals("TXT"))
				return true;
			return false;
		}

		/// <summary>
		/// Method to map a text sentence id to a default text
		/// </summary>
		/// <param name="id">The text sentence id</param>
		/// <returns>The text</returns>
		public static string TextFromId(int id)
		{
			// Maps known TXT ids to fixed strings; any other id gives a generic text with the
			// number, so the result is never null.
			switch(id)
			{
				case 7: 
					return "AIS: UTC clock lost.";

				case 21: 
					return "AIS: Ext. DGNSS in use";

				case 22: 
					return "AIS: Ext. GNSS in use";

				case 23: 
					return "AIS: Int. DGNSS in use (beacon)";

				case 24: 
					return "AIS: Int. DGNSS in use (message 17)";

				case 25: 
					return "AIS: Int. GNSS in use";

				case 27: 
					return "AIS: Ext. SOG/COG in use";

				case 28: 
					return "AIS: Int. SOG/COG in use";

				case 31: 
					return "AIS: Heading valid";

				case 33: 
					return "AIS: ROT indicator in use";

				case 34: 
					return "AIS: Other ROT source in use";

				case 36: 
					return "AIS: Channel mgmt params changed";

				default:
					return "TXT id " + id;
			} 
		}
	}
}

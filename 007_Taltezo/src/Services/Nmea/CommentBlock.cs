namespace Taltezo.Services.Nmea
{
	using System;

	/// <summary>
	/// Nmea time block
	/// Represents a comment block that more less looks like this one: \s:SGA,d:MCON,c:1295708371748,l:10000*73\
	/// </summary>
	public class CommentBlock
	{
		// The naked message without ",*CC" at the end
		private string message = "";
		// Class fields - UTC Date/time as a long, Observe this is including ms
		private string time = "";
		// Class fields - Destination identifier oneshot,st100,xmrx
		private string destinationIdentifier = "";
		// Class fields - Source identifier sgasgar,sat,
		private string sourceIdentifer = "";

		/// <summary>
		/// CommentBlock class - used to parse comment blocks
		/// </summary>
		/// <param name="message">a valid comment block</param>
		public CommentBlock(string message)
		{
			this.message = message;
			PopulateFields();
		}

		public string Message
		{
			get { return message; }
		}


		// Split the input buffer into fields and populate the CommentBlock with text
		private void PopulateFields()
		{
			// Takes the text between the leading backslash and the '*'; with no '*' IndexOf gives
			// -1, the length goes negative and Substring throws, so the constructor fails on such
			// input.
			string l2 = message.Substring(1, (message.IndexOf('*') - 1)); // Copy the line without leading \ and from the * on

			string[] allFields = l2.Split(','); // Store every fields in an array
			foreach (string str in allFields)
			{
				if (!string.IsNullOrEmpty(str))
				{
					// Each field must hold at least two characters; a one-character field such as
					// "x" makes Substring(2) throw.
					string fieldContent = str.Substring(2);
					// Unknown tags like "l:" are ignored, and a repeated tag keeps the last value.
					switch (str.Substring(0, 2))
					{
						case "c:":
							time = fieldContent;
							break;
						case "d:":
							destinationIdentifier = fieldContent;
							break;
						case "s:":
							sourceIdentifer = fieldContent;
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Provides access to the UTC time field
		/// </summary>
		public string Time
		{
			get { return time; }
		}

		/// <summary>
		/// Provides access to the destination identifier
		/// The line 'c:1295708371748,d:BCON,l:10000,s:GP' has  the value 'BCON'
		/// </summary>
		public string DestinationIdentifier
		{
			get { return destinationIdentifier; }
		}

		/// <summary>
		/// Provides access to the Source identifier
		/// The line 'L:200,d:MCON,s:SGAsgar,c:1295708371748' has the value 'SGAsgar'
		/// </summary>
		public string SourceIdentifier
		{
			get { return sourceIdentifer; }
		}


		public bool IsValid
		{
			get { return CheckValid(); }
		}


		private bool CheckValid()
		{
			// 1: Correct start and end
			if (!message.StartsWith("\\")) return false;
			if (!message.EndsWith("\\")) return false;

			// 2: Check checksum
			if (!CheckCheckSum()) return false;

			// else all good .....
			return true;
		}



		/// <summary>
		/// Checks if the checksum is correct
		/// </summary>
		/// <returns>true if the checksum is OK</returns>
		private bool CheckCheckSum()
		{
			// Reads the two characters after the first '*'; fewer than two left after it makes
			// Substring throw instead of returning false.
			string valC = message.Substring(message.IndexOf('*') + 1, 2);
			string computedC = CalcCheckSum(message);
			return (valC == computedC);
		}

		/// <summary>
		/// Calculates the checksum
		/// </summary>
		/// <param name="msg">The whole comment block, including the leading \ and the trailing *CC\
		/// </param>
		/// <returns>The checksum as two hex digits</returns>
		private string CalcCheckSum(string msg)
		{
			byte checksum = 0;
			// Length minus 4 drops the "*CC\" tail, and starting at 1 skips the leading backslash,
			// so only the text between them is XORed.
			int length = msg.Length - 4;

			for (int i = 1; i < length; i++)
			{
				checksum ^= (byte)msg[i];
			}

			// Make sure the value is exactly as NMEA requires (two digits)
			string cs_as_string = checksum.ToString("X2");
			return cs_as_string;
		}
	}
}

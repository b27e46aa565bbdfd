/*
 * Decodes a type 6 binary message and turns its payload into a typed message object. The base
 * constructor receives the sentence and the number 6. ProcessMessage checks the length and the
 * common fields, then GetMessageContents reads two identifiers from the start of msgdata and picks
 * the class that parses it. The result is exposed through Message and cleared by Reset.
 */
using System;

namespace Taltezo.Services.Ais
{
	public class VdlMsg6 : VDLAddressedMessage
	{
		protected int appid;
		protected int funcid;
		protected AisMessage.BinaryMessage contents;
		
		public VdlMsg6(Taltezo.Services.Nmea.NmeaSentence s) : base(s, 6)
		{
		}

		public override void Reset()
		{
			ResetCommonFields();
			contents = null;
			appid = funcid = 0;
		}

		protected override bool ProcessMessage()
		{
			try
			{
				// A vdlmsg shorter than 11 bytes is rejected before any field is read.
				if( vdlmsg.Length < 11)
					return false;
				VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();

				if(!ProcessCommonFields(ref bab))
					return false;

				// Any exception thrown while parsing is caught and true is still returned, so
				// Message may stay null afterwards.
				GetMessageContents();
			}
			catch(Exception)
			{}
			return true;
		}

		protected void GetMessageContents()
	        {
			// A fresh position starts at bit 0 of msgdata, not where the common fields ended.
			VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();

			appid = 0;
			// Reads 10 bits of application id, then 6 bits of function id. For example, appid 1
			// with funcid 16 yields NumberOfPersonsOnBoard.
			bab = VdlMessage.breakbyte(msgdata, ref appid, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
		
			funcid = 0;
			bab = VdlMessage.breakbyte(msgdata, ref funcid, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);

			switch(appid)
			{
				case 1:	//imo
					switch(funcid)
					{
						case 0:	// Text telegram
							// Each typed class receives the whole msgdata, including the 16 id
							// bits just read.
							contents = new AisMessage.TextTelegram(msgdata);
							break;
                        case 1:	// Ack
							contents = new AisMessage.AckMessage(msgdata);
							break;
						case 2:	// Interrogation
							contents = new AisMessage.InterrogationMessage(msgdata);
							break;
						case 3:	// Capability interrogation
							contents = new AisMessage.CapabilityInterrogation(msgdata);
							break;
						case 4:	// Capability Reply
							contents = new AisMessage.CapabilityReply(msgdata);
							break;
						case 16: // Number of persons on board
							contents = new AisMessage.NumberOfPersonsOnBoard(msgdata);
							break;
						case 19: //Height over keel
							contents = new AisMessage.HeightOverKeel(msgdata);
							break;
						default:
							contents = new AisMessage.GenericBinaryMessage(appid, funcid, msgdata);
							break;
					}
					break;
				// Any other application id, and any unlisted function id under application 1,
				// falls back to GenericBinaryMessage, which keeps both ids.
				default:
                    contents = new AisMessage.GenericBinaryMessage(appid, funcid, msgdata);
					break;
			}
        	}

		public AisMessage.BinaryMessage Message
		{
			get
			{
				return contents;
			}
		}
    }
}

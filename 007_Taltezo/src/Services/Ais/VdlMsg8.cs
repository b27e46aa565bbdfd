/*
 * Decodes an AIS message 8 binary broadcast. ProcessMessage lets the base class read the common
 * header fields. Then GetMessageContents reads the application and function identifiers from the
 * start of msgdata and picks a payload class for them. Known function identifiers under
 * application identifier 1 get a dedicated parser, and every other pair falls back to a generic
 * binary message.
 */
using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais {
  public class VdlMsg8 : VDLBroadcastMessage{

    AisMessage.BinaryMessage contents;
    int appid;
    int funcid;

    public VdlMsg8(NmeaSentence s):base(s, 8) {
    }

    public override void Reset() {
      // Clears the base header fields as well as the payload and both identifiers.
      ResetCommonFields();
      contents = null;
      appid = 0;
      funcid = 0;
    }
    protected override bool ProcessMessage() {
      try {
        VdlMessage.bitsandbytes bits = new VdlMessage.bitsandbytes();
        // If the common fields fail to parse, the payload is not examined and false is returned.
        // Once they parse, true is returned even when payload decoding throws, and contents is
        // left as last set.
        if(ProcessCommonFields(ref bits) == false)return(false);
        GetMessageContents();
      }
      catch(Exception) {
      }
      return (true);
    }

    //   Parses data payload from AIS binary messages.
    //   Assumes bit structure:
    //     appid (10 bit)
    //     funcid (6 bit)
    //     data[]
    protected void GetMessageContents() {
      // A fresh cursor starts at bit 0 of msgdata, and each payload constructor receives the whole
      // msgdata, identifier bits included. Example: appid 1 with funcid 16 selects
      // NumberOfPersonsOnBoard. Appid 1 with funcid 5, or any appid other than 1, gives
      // GenericBinaryMessage.
      VdlMessage.bitsandbytes bits = new VdlMessage.bitsandbytes();

      appid = 0;
      bits = VdlMessage.breakbyte(msgdata, ref appid, 0, 10, bits.ucCurrentPos, bits.ucCurrentByte);
      funcid = 0;
      bits = VdlMessage.breakbyte(msgdata, ref funcid, 0, 6, bits.ucCurrentPos, bits.ucCurrentByte);

      if (appid == 1) {
        switch (funcid) {
          case 0: // text telegram
            contents = new AisMessage.TextTelegram(msgdata); 
            break;
          case 1: // Acknowledge
            contents = new AisMessage.AckMessage(msgdata); 
            break;
          case 2: // Interrogation
            contents = new AisMessage.InterrogationMessage(msgdata); 
            break;
          case 3: // Capability Interrogation
            contents = new AisMessage.CapabilityInterrogation(msgdata); 
            break;
          case 4: // Capability Reply
            contents = new AisMessage.CapabilityReply(msgdata); 
            break;
          case 11: // Met Data 
            contents = new AisMessage.MetData(msgdata); 
            break;
          case 16: // NumberOfPersonsOnBoard
            contents = new AisMessage.NumberOfPersonsOnBoard(msgdata); 
            break;
          case 19:  // Height Above Keel
            contents = new AisMessage.HeightOverKeel(msgdata);
            break;
          default: // Unknown messages
            contents = new AisMessage.GenericBinaryMessage(appid, funcid, msgdata); 
            break;
        }
      }
      else { // unknown message identifier
        contents = new AisMessage.GenericBinaryMessage(appid, funcid, msgdata);
      }
    }


    public AisMessage.BinaryMessage Message {
      get { return (contents); }
    }
    public int ApplicationIdentifier {
      get { return (appid); }
    }
    public int FunctionIdentifier {
      get { return (funcid); }
    }

  }
}

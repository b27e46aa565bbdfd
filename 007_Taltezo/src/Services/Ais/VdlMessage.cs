/*
 * Base for AIS messages carried in NMEA VDM/VDO sentences. SetCommonFields reads a sentence's
 * fragment counters, channel, six-bit payload and fill bits, and NMEA_Decode packs the payload
 * characters into the vdlmsg bit buffer through bitfix. Field readers then walk that buffer with
 * breakbyte, passing a bitsandbytes cursor along by ref, as GetRepeatIndicator and GetSourceMMSI
 * do. Bits are written and read most significant first. SetCommonFields must run before NMEALength
 * is read, and NMEA_Decode before VDLLength or any field reader, because data and vdlmsg are null
 * until then.
 */
using System;
using Taltezo.Services.Nmea;
namespace Taltezo.Services.Ais
{
	/// <summary>
	/// Vdl Message class (abstract)
	/// </summary>
	public abstract class VdlMessage
	{
		#region Internalgetter/setters
		private AisChannel channel;
		private byte ucRepeatIndicator;
		private UInt32 ulUserID;
		private bool isvdo = false;
		#endregion
		#region Protected data
		protected string data;
		protected byte[] vdlmsg;
		protected int fillbits;
		/// <summary>
		/// Result of divide: the top bits that still fit in the current byte, and the remaining low
		/// bits for the next byte.
		/// </summary>
		protected struct lowandhighbits
		{
			public byte highbits;
			public UInt32 lowbits;
		}

		/// <summary>
		/// A cursor into vdlmsg: the byte index, and the bit offset counted from that byte's most
		/// significant bit.
		/// </summary>
		protected struct bitsandbytes
		{
			public byte ucCurrentPos;
			public byte ucCurrentByte;
		}
		protected struct tMsgBookKeeping
		{
			public int iPosStart;
			public int iLength;
			public byte Type;
			public bool bOK;
		}

		/// <summary>
		/// These stay -1 until SetCommonFields parses them, and also when the sentence field is
		/// empty.
		/// </summary>
		protected int msgNo = -1, msgTot = -1, seqNo = -1;
		#endregion
		#region Private data
		private Int32 msgId = -1;
		#endregion
		#region Properties
		/// <summary>
		/// Length of the binary encoded VDLmessage
		/// </summary>
		public Int32 VDLLength
		{
			get
			{
				return vdlmsg.Length;
			}
		}
		/// <summary>
		/// Number of fill bits of the NMEA encoded VDLmessage
		/// </summary>
		public Int32 VDLFillBits
		{
			get
			{
				return fillbits;
			}
		}
		public Int32 NMEALength
		{
			get
			{
				return data.Length;
			}
		}
		/// <summary>
		/// The number of the fragement message within a sequence of the NMEA sentece
		/// NMEA: VDM/VDO-x-y-z
		/// x-total fragments that make up the sequence
		/// y-The index of the fragment
		/// z-sequence identifier, z should be between 0-9 inclusive
		/// </summary>
		public int MsgNo
		{
			get
			{
				return msgNo;
			}
		}
		public int TotMsg
		{
			get
			{
				return msgTot;
			}
		}
		public int SequenceID
		{
			get
			{
				return (seqNo);
			}
		}
		public AisChannel Channel
		{
			get
			{
				return (channel);
			}
		}

		/// <summary>
		/// VDL Message ID.
		/// </summary>
		public Int32 VDLMsgID
		{
			get
			{
				return msgId;
			}
		}

		/// <summary>
		/// Repeat indicator.
		/// </summary>
		public byte RepeatIndicator
		{
			get
			{
				return ucRepeatIndicator;
			}
		}
		public UInt32 MMSI
		{
			get
			{
				return ulUserID;
			}
		}
		public bool Complete
		{
			get
			{
				return msgNo == msgTot ? true : false;
			}
		}
		public string NMEAData
		{
			get
			{
				return data;
			}
		}
		public byte[] VDLData
		{
			get
			{
				return vdlmsg;
			}
		}
		public bool VDOMessage
		{
			get
			{
				return isvdo;
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Maps a payload character to its six-bit value: '0' (48) through 'W' (87) give 0 to 39,
		/// and higher characters lose 56 more, so 'A' (65) gives 17 and 'w' (119) gives 63.
		/// </summary>
		protected byte make_eightbit_nmea_binary(byte number)
		{
			if (number <= 87) return (byte)(number - 48);
			else return (byte)(number - 56);
		}
		/// <summary>
		/// Splits an ucNumOBits-wide value: highbits is its top ucReqBits bits, and lowbits is the
		/// rest. For example, divide(45, 6, 4) on 101101 gives highbits 1011 (11) and lowbits 01
		/// (1).
		/// </summary>
		protected lowandhighbits divide(UInt32 ulNumber, byte ucNumOBits, byte ucReqBits)
		{
			lowandhighbits lah = new lowandhighbits();
			lah.highbits = (byte)(ulNumber >> (ucNumOBits - ucReqBits));
			lah.lowbits = (UInt32)((ulNumber & (UInt32)(Math.Pow(2, (double)ucNumOBits - ucReqBits) - 1)));
			return lah;
		}
		/// <summary>
		/// Writes the low ucTotalBits of ulNumber at the cursor and returns the advanced cursor. A
		/// value that overruns the byte is split by divide and finished by a recursive call on the
		/// next byte. For example, 45 written at bit offset 4 ORs 1011 into the byte's low nibble,
		/// then sets the next byte to 0x40, and the cursor ends at offset 2.
		/// </summary>
		protected bitsandbytes bitfix(UInt32 ulNumber, byte ucTotalBits,
			byte ucCurrentByte, byte ucCurrentPos)
		{
			byte ucByteIncrement = 0;
			lowandhighbits lah = new lowandhighbits();
			bitsandbytes bab = new bitsandbytes();

			// A byte index past the buffer writes nothing and returns a zeroed cursor.
			if (vdlmsg.Length <= ucCurrentByte) return bab;

			ulNumber = (UInt32)(ulNumber & (UInt32)(Math.Pow(2, (double)ucTotalBits) - 1));
			if (ucTotalBits > 0)
			{
				if (8 - ucCurrentPos >= ucTotalBits)
				{
					// Writing at offset 0 assigns the whole byte, so stale bits from a reused
					// buffer are cleared, and later writes to that byte OR into it.
					if (ucCurrentPos == 0) vdlmsg[ucCurrentByte] = (byte)(ulNumber << (8 - ucTotalBits));
					else vdlmsg[ucCurrentByte] |= (byte)(ulNumber << (8 - ucCurrentPos - ucTotalBits));
					ucCurrentPos += ucTotalBits;
					if (ucCurrentPos >= 8)
					{
						ucByteIncrement += ucCurrentPos;
						ucCurrentPos = (byte)(8 - ucCurrentPos);
						ucCurrentByte++;
					}
					bab.ucCurrentByte = ucCurrentByte;
					bab.ucCurrentPos = ucCurrentPos;
				}
				else
				{
					lah = divide(ulNumber, ucTotalBits, (byte)(8 - ucCurrentPos));
					if (ucCurrentPos == 0) vdlmsg[ucCurrentByte] = lah.highbits;
					else vdlmsg[ucCurrentByte] |= lah.highbits;
					ucByteIncrement = (byte)(8 - ucCurrentPos);
					ucCurrentPos = 0;
					ucCurrentByte++;
					bab = bitfix(lah.lowbits, (byte)(ucTotalBits - ucByteIncrement), ucCurrentByte, ucCurrentPos);
				}
			}
			return bab;
		}
		/// <summary>
		/// Reads ucWantedSizeDataField bits into lDataField, starting at the cursor, and returns
		/// the cursor after them. ucCurrSizeDataField counts the bits already gathered by earlier
		/// recursive calls, and bytes outside ucArray read as 0. For example, 2 bits at offset 0 of
		/// 0x40 give (0x40 &gt;&gt; 6) &amp; 3 = 1, and the cursor ends at offset 2.
		/// </summary>
		protected static bitsandbytes breakbyte(byte[] ucArray, ref int lDataField, byte ucCurrSizeDataField,
			byte ucWantedSizeDataField, byte ucCurrBitPos, byte ucCurrentByte)
		{
			int lTemp = 0;
			if (ucCurrSizeDataField == 0) lDataField = 0;
			lTemp = (ucArray != null && ucCurrentByte < ucArray.Length) ? ucArray[ucCurrentByte] : 0;
			bitsandbytes bab;
			if (ucWantedSizeDataField - ucCurrSizeDataField <= 8 - ucCurrBitPos)
			{
				lDataField = (Int32)(lDataField | (lTemp >> (8 - ucCurrBitPos - (ucWantedSizeDataField - ucCurrSizeDataField)) &
					(Int32)(Math.Pow(2, ucWantedSizeDataField - ucCurrSizeDataField) - 1)));
				bab.ucCurrentPos = (byte)((ucWantedSizeDataField - ucCurrSizeDataField) + ucCurrBitPos);
				bab.ucCurrentByte = ucCurrentByte;
				if (bab.ucCurrentPos >= 8)
				{
					bab.ucCurrentByte = (byte)(ucCurrentByte + 1);
					bab.ucCurrentPos = 0;
				}
			}
			else
			{
				// The rest of this byte becomes the next most significant part of the field,
				// shifted left by the number of bits still wanted after it.
				lDataField = (lDataField | ((Int32)(lTemp & (Int32)(Math.Pow(2, 8 - ucCurrBitPos) - 1))) <<
					(ucWantedSizeDataField - ucCurrSizeDataField - 8 + ucCurrBitPos));
				ucCurrSizeDataField += (byte)(8 - ucCurrBitPos);
				ucCurrentByte++;
				ucCurrBitPos = 0;
				bab = breakbyte(ucArray, ref lDataField, ucCurrSizeDataField, ucWantedSizeDataField, ucCurrBitPos, ucCurrentByte);
			}
			return bab;
		}
		protected void NMEA_Decode(string NMEAField, tMsgBookKeeping mbkMsgCtrl)
		{
			int i;
			bitsandbytes lByteAndBitPos = new bitsandbytes();

			int MsgLengthBits = NMEAField.Length * 6;
			int MsgLengthBytesRem = MsgLengthBits % 8;
			int MsgLengthBytes = MsgLengthBits / 8;
			if (MsgLengthBytesRem != 0) MsgLengthBytes++;
			// The buffer size is the bit count rounded up to whole bytes. For example, 28
			// characters give 168 bits and 21 bytes, and 1 character gives 6 bits and 1 byte.
			vdlmsg = new byte[NMEAField.Length * 6 / 8 + (MsgLengthBytes - (MsgLengthBits / 8))];
			for (i = mbkMsgCtrl.iPosStart; i < (mbkMsgCtrl.iPosStart + mbkMsgCtrl.iLength); i++)
			{
				// The returned cursor is fed back in, so each character's six bits follow the
				// previous character's directly.
				lByteAndBitPos = bitfix((UInt32)make_eightbit_nmea_binary((byte)NMEAField[i]), (byte)6, lByteAndBitPos.ucCurrentByte, lByteAndBitPos.ucCurrentPos);
			}
		}

		/// <summary>
		/// Reads the sentence fields in this order: 1 is the fragment total, 2 the fragment number,
		/// 3 the sequence id, 4 the channel, 5 the payload and 6 the fill bits. Returns true only
		/// when the payload's message id equals VDLMsgNo.
		/// </summary>
		protected bool SetCommonFields(NmeaSentence s, Int32 VDLMsgNo)
		{
			try
			{
				msgNo = s[2].Length > 0 ? int.Parse(s[2]) : -1;
				msgTot = s[1].Length > 0 ? int.Parse(s[1]) : -1;
				seqNo = s[3].Length > 0 ? int.Parse(s[3]) : -1;
			}
			catch (FormatException)
			{
				throw new ArgumentException("The VDL message fields are not processed properly", "NMEASentence");
			}
			// An empty channel field leaves channel unchanged.
			if (s[4].Length > 0)
				if (s[4].ToUpper()[0] == 'A')
					channel = AisChannel.A;
				else if (s[4].ToUpper()[0] == 'B')
					channel = AisChannel.B;
				else channel = AisChannel.Undefined;
			// This is -1 unless the sentence is VDM or VDO and its fragment-number field is 1.
			msgId = VDLMsgId(s);
			data = s[5];
			try
			{
				fillbits = Int32.Parse(s[6]);
			}
			catch (FormatException)
			{
				throw new ArgumentException("Fill bits in VDL message isn't formatted properly", "NMEASentence");
			}
			if (s.SentenceFormatter.Equals("VDO")) isvdo = true;
			else isvdo = false;
			return msgId == VDLMsgNo ? true : false;
		}

		/// <summary>
		/// Reads the 2-bit field at the cursor and moves the cursor past it, so a following
		/// GetSourceMMSI call reads the next 30 bits.
		/// </summary>
		protected void GetRepeatIndicator(ref bitsandbytes bab)
		{
			Int32 lDataField = 0;
			bab = breakbyte(vdlmsg, ref lDataField, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte);
			ucRepeatIndicator = (byte)lDataField;
		}
		protected void GetSourceMMSI(ref bitsandbytes bab)
		{
			Int32 lDataField = 0;
			bab = breakbyte(vdlmsg, ref lDataField, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
			ulUserID = (UInt32)lDataField;
		}
		#endregion

		#region Public static methods
		/// <summary>
		/// Returns the VDM message Id
		/// </summary>
		public static int VDLMsgId(NmeaSentence s)
		{
			if (s.SentenceFormatter.Equals("VDM") || s.SentenceFormatter.Equals("VDO"))
			{
				int fragments;
				if (Int32.TryParse(s[2], out fragments) && fragments == 1)
				{
					return VDLMsgId(s[5]);
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the VDLMsgID of a six bit NMEA encoded string
		/// </summary>
		/// <param name="s">A six bit encoded string</param>
		/// <returns>The Id of the message type</returns>
		public static int VDLMsgId(string s)
		{
			// Subtracts 48 from the first character, so "1..." gives 1. A null or empty string
			// gives 0.
			if (s == null || s.Length < 1) return 0;
			int num = (int)s[0];
			num -= 48;
			return (num);
		}
		#endregion
	}
}

/*
 * A client for a request/response protocol over UDP: each public call builds a Message from a
 * header and a fixed-layout action struct, plus a payload for Write, and SendReceive sends it as
 * one datagram and waits up to Timeout milliseconds for one reply. The reply header's action id
 * picks the struct type to unmarshal. Failures become SBLException, which each public method
 * catches, records in ErrorCode and reports as false. Init must run first, because it stores the
 * server endpoint that every later send uses. Static helpers turn structs into raw bytes and back
 * and convert times to numeric offsets.
 */
using System;
using System.Net.Sockets;
using System.Net;
using Taltezo.Services.SBL;
using System.Runtime.InteropServices;

namespace Taltezo.Services.SBL
{
    public class SBLLib
    {
        /// <summary>
        /// Default reply wait in milliseconds, passed to SendReceive by every public call.
        /// </summary>
        private uint _timeout = 1000;
        /// <summary>
        /// Incremented once for each header built for a known action type.
        /// </summary>
        private uint _seqNo;
        /// <summary>
        /// Replaced with a fresh client whenever a reply times out.
        /// </summary>
        private UdpClient _udp = new UdpClient();
        private readonly object _sync = new object();
        /// <summary>
        /// Set by Init and read by every SendReceive.
        /// </summary>
        private IPEndPoint _serverAddr;
        private SBLLibStructs.SBLSrvReturnCode _errorCode;

        /// <summary>
        /// Scratch fields shared by SendReceive calls; they are rewritten under the lock on each
        /// call.
        /// </summary>
        private byte[] _buffer;
        private byte[] headerBytes;
        private byte[] actionBytes;
        private byte[] bufAction;
        private byte[] bufHeader;
        private object state;
        private IPEndPoint senderAddr;			
        private SBLLibStructs.SBLSrvMsgHeader retHeader;

		/// <summary>
		/// Read at the start of each public call, so a new value affects only calls that begin
		/// after it is set.
		/// </summary>
		public uint Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				_timeout = value;
			}
		}

		/// <summary>
		/// Holds the outcome of the latest call: SendReceive sets OK for an accepted reply, and a
		/// public method overwrites it with the exception's code whenever it returns false.
		/// </summary>
		public SBLLibStructs.SBLSrvReturnCode ErrorCode
		{
			get
			{
				return _errorCode;
			}
		}

		/// <summary>
		/// Maps the action's runtime type to its action id. A type not in the list gets a zero
		/// magic and size, keeps the default action id and uses no sequence number.
		/// </summary>
		private SBLLibStructs.SBLSrvMsgHeader CreateMsgHeader(
			SBLLibStructs.ISBLAction action)
		{
			SBLLibStructs.SBLSrvMsgHeader r = new SBLLibStructs.SBLSrvMsgHeader();

			if (action is SBLLibStructs.SBLSrvMsgInit)

				r.actionId =  SBLLibStructs.SBLActionId.SBL_Init;

			else if (action is SBLLibStructs.SBLSrvMsgOpenWrite)
				r.actionId =  SBLLibStructs.SBLActionId.SBL_OpenWrite;

			else if (action is SBLLibStructs.SBLSrvMsgOpenRead)
				r.actionId =  SBLLibStructs.SBLActionId.SBL_OpenRead;

			else if (action is SBLLibStructs.SBLSrvMsgClose)
				r.actionId =  SBLLibStructs.SBLActionId.SBL_Close;

			else if (action is SBLLibStructs.SBLSrvMsgWrite)
				r.actionId =  SBLLibStructs.SBLActionId.SBL_Write;

			else if (action is SBLLibStructs.SBLSrvMsgRead)
				r.actionId =  SBLLibStructs.SBLActionId.SBL_Read;

			else if (action is SBLLibStructs.SBLSrvMsgStatus)
				r.actionId = SBLLibStructs.SBLActionId.SBL_Status;

			else if (action is SBLLibStructs.SBLSrvMsgSetGpsTime)
				r.actionId = SBLLibStructs.SBLActionId.SBL_SetGpsTime;

			else {
				r.magic = 0x00000000;
				r.actionStructSize = 0;
				return r;
			}

			// The size is the unmarshalled layout size of the boxed struct, so the receiver knows
			// how many bytes follow the header.
			r.actionStructSize = System.Convert.ToUInt32(Marshal.SizeOf(action));
			r.magic = 0xBADEBABE;
			// Post-increment: the first header gets 0, the next 1, and so on.
			r.seqNo = _seqNo++;
			return r;
		}

		public bool Init(SBLLibStructs.SBLSrvMsgInit actionStruct, IPEndPoint sendTo)
		{
			// Stored before sending, so the endpoint stays set even when this call fails.
			_serverAddr = sendTo;

			Message cmd = new Message();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;

			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}
				
		/// <summary>
		/// Any reply that SendReceive accepts counts as success; its type is not checked here.
		/// </summary>
		public bool OpenWrite(
			SBLLibStructs.SBLSrvMsgOpenWrite actionStruct)
		{
			Message cmd = new Message();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;

			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		public bool OpenRead(
			SBLLibStructs.SBLSrvMsgOpenRead actionStruct,
			out SBLLibStructs.SBLSrvMsgOpenReadResp respAction)
		{
			// Set to a default first, so the out value is defined even when the call fails.
			respAction = new SBLLibStructs.SBLSrvMsgOpenReadResp();
			Message cmd = new Message();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;

			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
				// Any other reply type is refused before the cast.
				if (resp.header.actionId != SBLLibStructs.SBLActionId.SBL_OpenReadResp)
				{
					throw new SBLException(SBLLibStructs.SBLSrvReturnCode.SBL_SRV_CALL_ERROR);
				}
				respAction = (SBLLibStructs.SBLSrvMsgOpenReadResp)resp.action;
				respAction = ((SBLLibStructs.SBLSrvMsgOpenReadResp)resp.action);
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		/// <summary>
		/// The payload bytes are placed right after the action struct in the outgoing datagram.
		/// </summary>
		public bool Write(
			SBLLibStructs.SBLSrvMsgWrite actionStruct, byte[] data)
		{
			Message cmd = new Message();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;
			cmd.data = data;

			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		/// <summary>
		/// On failure data stays null and respAction keeps its default; on success data holds the
		/// bytes that followed the reply's action struct.
		/// </summary>
		public bool Read(
			SBLLibStructs.SBLSrvMsgRead actionStruct, 			
			out SBLLibStructs.SBLSrvMsgReadResp respAction,
			out byte[] data)
		{		
			Message cmd = new Message();

			data = null;
			respAction = new SBLLibStructs.SBLSrvMsgReadResp();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;
			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			
				if (resp.header.actionId != SBLLibStructs.SBLActionId.SBL_ReadResp)
				{
					throw new SBLException(SBLLibStructs.SBLSrvReturnCode.SBL_SRV_CALL_ERROR);
				}
				
				respAction = ((SBLLibStructs.SBLSrvMsgReadResp)resp.action);
				data = resp.data;
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		public bool Status(out SBLLibStructs.SBLSrvMsgStatusResp respAction)
		{		
			Message cmd = new Message();
			// Status needs no input fields, so it sends an empty struct of its own.
			SBLLibStructs.SBLSrvMsgStatus actionStruct = new SBLLibStructs.SBLSrvMsgStatus();
			respAction = new SBLLibStructs.SBLSrvMsgStatusResp();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;
			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			
				if (resp.header.actionId != SBLLibStructs.SBLActionId.SBL_StatusResp)
				{
					throw new SBLException(SBLLibStructs.SBLSrvReturnCode.SBL_SRV_CALL_ERROR);
				}
				
				respAction = ((SBLLibStructs.SBLSrvMsgStatusResp)resp.action);				
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		/// <summary>
		/// The reply type is checked, but the reply's contents are not passed back to the caller.
		/// </summary>
		public bool SetGpsTime(SBLLibStructs.SBLSrvMsgSetGpsTime actionStruct)
		{
			Message cmd = new Message();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;

			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			
				if (resp.header.actionId != SBLLibStructs.SBLActionId.SBL_SetGpsTimeResp)
				{
					throw new SBLException(SBLLibStructs.SBLSrvReturnCode.SBL_SRV_CALL_ERROR);
				}				
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		/// <summary>
		/// As with OpenWrite, any reply that SendReceive accepts counts as success.
		/// </summary>
		public bool Close(SBLLibStructs.SBLSrvMsgClose actionStruct)
		{
			Message cmd = new Message();
			cmd.header = CreateMsgHeader(actionStruct);
			cmd.action = actionStruct;

			try
			{				
				Message resp;
				SendReceive(cmd, out resp, _timeout);
			}
			catch (SBLException ex)
			{
				_errorCode = ex.RetCode;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Serializes cmd, sends it and parses one reply into resp. Every failure leaves as an
		/// SBLException, and a reply of an unexpected type is reported as SBL_SRV_CALL_ERROR.
		/// </summary>
		private void SendReceive(Message cmd, out Message resp, uint timeoutMS)
		{			
			// Monitor locks are re-entrant, so the inner lock on the same object below does not
			// block this thread.
			lock(_sync)
			{
			headerBytes = RawSerialize(cmd.header);
			actionBytes = RawSerialize(cmd.action);

			int dataSize = 0;
			if (cmd.data != null)
				dataSize = cmd.data.Length;

			// Only bufAddr bytes are sent, so the last five bytes of the array are never
			// transmitted: with a 16-byte header, an 8-byte action and 100 data bytes the array
			// holds 129 bytes and 124 are sent.
			_buffer = new byte[headerBytes.Length + actionBytes.Length + dataSize + 5];
			
			Array.Copy(headerBytes, 0, _buffer, 0, headerBytes.Length);

			int bufAddr = headerBytes.Length;
			Array.Copy(actionBytes, 0, _buffer, bufAddr, actionBytes.Length);

			bufAddr += actionBytes.Length;

			if (cmd.data != null)
			{
				Array.Copy(cmd.data, 0, _buffer, bufAddr, cmd.data.Length);
				bufAddr += cmd.data.Length;
			}
			
			// EndReceive overwrites this with the endpoint the reply actually came from.
			senderAddr = new IPEndPoint(_serverAddr.Address, _serverAddr.Port);
			state = new object();	

			lock(_sync)
			{
				try
				{
					_udp.Send(_buffer, bufAddr, _serverAddr);

					IAsyncResult result = _udp.BeginReceive(null, state);

					bool success = result.AsyncWaitHandle.WaitOne(
						(int)timeoutMS);

					// On timeout the client is closed and recreated so the pending receive is
					// dropped; the IOException is caught below and becomes SBL_SRV_READ_TIMEOUT.
					if (!success)
					{
						_udp.Close();
						_udp = new UdpClient();
						throw new System.IO.IOException();
					}

					_buffer = _udp.EndReceive(result, ref senderAddr);
				}
				catch (Exception)
				{				
					throw new SBLException(
						SBLLibStructs.SBLSrvReturnCode.SBL_SRV_READ_TIMEOUT);
				}
			}

			//
			// Read response
			//
			retHeader = new SBLLibStructs.SBLSrvMsgHeader();

			// A datagram shorter than the header's marshalled size is rejected before any parsing.
			bufHeader = new byte[Marshal.SizeOf(retHeader)];			
			if (_buffer.Length < bufHeader.Length)
			{
				_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_READ_TIMEOUT;
				throw new SBLException(_errorCode);
			}
			System.Buffer.BlockCopy(_buffer, 0, bufHeader, 0, bufHeader.Length);
			
			retHeader = (SBLLibStructs.SBLSrvMsgHeader)
				RawDeserialize(bufHeader, typeof(SBLLibStructs.SBLSrvMsgHeader));

			// The declared action size must fit in the bytes after the header. With a 40-byte
			// datagram and a 16-byte header, a size up to 24 passes.
			if (retHeader.actionStructSize > _buffer.Length - bufHeader.Length)
			{
				_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_READ_TIMEOUT;
				throw new SBLException(_errorCode);
			}

			bufAction = new byte[retHeader.actionStructSize];
			System.Buffer.BlockCopy(_buffer, bufHeader.Length,
				bufAction, 0, (int)retHeader.actionStructSize);
				
			resp = new Message();
			resp.header = retHeader;

			try
			{
				// Every accepted reply type sets ErrorCode to OK; the calling method then decides
				// whether the type fits its request.
				switch (retHeader.actionId)
				{
					case SBLLibStructs.SBLActionId.SBL_InitResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgInitResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_OpenWriteResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgOpenWriteResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_OpenReadResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgOpenReadResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_WriteResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgWriteResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_ReadResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgReadResp));

						// RawDeserialize returns null when the action bytes are shorter than the
						// struct.
						if (resp.action == null)
						{
							throw new System.IO.IOException();
						}

						long readDataSize =
							(long)((SBLLibStructs.SBLSrvMsgReadResp)resp.action).DataSize;
						// The payload must fit after the header and action. With a 100-byte
						// datagram, a 16-byte header and a 12-byte action, DataSize may be at most
						// 72.
						if (readDataSize < 0 ||
							readDataSize > _buffer.Length - bufHeader.Length - bufAction.Length)
						{
							throw new System.IO.IOException();
						}

						resp.data = new byte[
							((SBLLibStructs.SBLSrvMsgReadResp)resp.action).DataSize];

						System.Buffer.BlockCopy(_buffer,
							bufHeader.Length + bufAction.Length, resp.data, 0,
							resp.data.Length);

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_CloseResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgCloseResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_StatusResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgStatusResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;

					case SBLLibStructs.SBLActionId.SBL_SetGpsTimeResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgSetGpsTimeResp));

						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK;

						break;					
					
					// An error reply whose status is OK does not throw. Init, OpenWrite and Close
					// then treat it as success, while the methods that check the reply type reject
					// it as SBL_SRV_CALL_ERROR.
					case SBLLibStructs.SBLActionId.SBL_ErrorResp :
						resp.action = (SBLLibStructs.ISBLAction)
							RawDeserialize(bufAction,
							typeof(SBLLibStructs.SBLSrvMsgErrorResp));

						_errorCode = 
							((SBLLibStructs.SBLSrvMsgErrorResp)resp.action).Status;

						if (_errorCode != SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK)
						{
							throw new SBLException(_errorCode);
						}

						break;

					default :
						_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_CALL_ERROR;
						throw new SBLException(_errorCode);					
				}
			}
			catch (System.IO.IOException)
			{
				_errorCode = SBLLibStructs.SBLSrvReturnCode.SBL_SRV_READ_TIMEOUT;
				throw new SBLException(_errorCode);
			}
			}
		}		
			
		/// <summary>
		/// One protocol message: a header, an action struct, and payload bytes that only some
		/// messages carry.
		/// </summary>
		private class Message
		{
			public SBLLibStructs.SBLSrvMsgHeader header;
			public SBLLibStructs.ISBLAction action;
			public byte[] data;

			public Message()
			{
				action = null;
				data = null;
			}
		}

		/// <summary>
		/// Copies the struct's unmarshalled layout, field by field, into a new byte array of
		/// exactly that size.
		/// </summary>
		public static byte[] RawSerialize(object anything) 
		{
			int rawsize = Marshal.SizeOf(anything);
			IntPtr buffer = Marshal.AllocHGlobal(rawsize);
			Marshal.StructureToPtr(anything, buffer, false);
			byte[] rawdatas = new byte[rawsize];
			Marshal.Copy(buffer, rawdatas, 0, rawsize);
			Marshal.FreeHGlobal(buffer);
			return rawdatas;
		}

		/// <summary>
		/// Returns null when the array is shorter than the type's layout; extra trailing bytes are
		/// ignored. The array is pinned while PtrToStructure reads it.
		/// </summary>
		public static Object RawDeserialize(
			byte[] rawdatas, Type anytype) 
		{
			int rawsize = Marshal.SizeOf(anytype);
			if(rawsize > rawdatas.Length)
				return null;
			GCHandle handle = 
				GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
			IntPtr buffer = handle.AddrOfPinnedObject();
			Object obj = Marshal.PtrToStructure(buffer, anytype);
			handle.Free();
			return obj;
		}

		//Convert an arbitrary object to a byte array by means of the .net binary formatter.
		public static byte[] SerializeObject(object obj)
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new 
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

			formatter.Serialize(memoryStream, obj);

			byte[] data = new byte[memoryStream.Length];
			// GetBuffer returns the stream's whole internal array, which may be longer than what
			// was written, so only Length bytes are copied.
			Array.Copy(memoryStream.GetBuffer(), data, memoryStream.Length);

			memoryStream.Close();

			return data;
		}

		//Convert a byte array to an arbitrary object by means of the .net binary formatter.
		public static T DeserializeObject<T>(byte[] data)
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new 
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);	

			// The cast throws InvalidCastException if the stream holds an object of another type.
			T obj = (T)formatter.Deserialize(memoryStream);

			memoryStream.Close();

			return obj;
		}

		
		/// <summary>
		/// Returns whole milliseconds since the reference instant built below, with the fraction
		/// cut off toward zero: a time 1.5 seconds after it gives 1500, and earlier times give
		/// negative values. The DateTime's Kind is not looked at.
		/// </summary>
		public static Int64 DateTimeToSBLTime(DateTime dt)
		{		
			DateTime refTime = new DateTime(2000, 1, 1, 0, 0, 0);
			double msec = dt.Subtract(refTime).TotalMilliseconds;
			
			return (Int64)msec;
		}
		
		/// <summary>
		/// Inverse of DateTimeToSBLTime: adds st milliseconds to the same reference instant.
		/// </summary>
		public static DateTime SBLTimeToDateTime(Int64 st)
		{		
			DateTime refTime = new DateTime(2000, 1, 1, 0, 0, 0);
			return refTime.AddMilliseconds(st);
		}

		/// <summary>
		/// Returns fractional seconds since the reference instant built below.
		/// </summary>
		public static double DateTimeToUnixTime(DateTime dt)
		{		
			DateTime refTime = new DateTime(1970, 1, 1);
			double sec = dt.Subtract(refTime).TotalSeconds;
			
			return sec;
		}
		
		/// <summary>
		/// Adds st to the reference instant as a number of milliseconds.
		/// </summary>
		public static DateTime UnixTimeToDateTime(double st)
		{		
			DateTime refTime = new DateTime(1970, 1, 1);
			return refTime.AddMilliseconds(st);
		}

	}
}

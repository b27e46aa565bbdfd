using System;
using System.Collections.Generic;

namespace Taltezo.Services.DataPool
{
	public class DataPool : IDisposable
	{
		/// <summary>
		/// Signature of the native change notification; it is the managed side of
		/// RegisterDataCallback.
		/// </summary>
		private delegate void DataCallbackDelegate (UInt16 SenderID, UInt32 SourceID, UInt32 StructureID, UInt16 InstanceID );

		/// <summary>
		/// May be used as source in calls to Subscribe
		/// </summary>
		public const int LocalSource   = 0;
		
		/// <summary>
		/// May be used as instance when getting data from current instance
		/// </summary>
		public const int LocalInstance = 0;

		private const string DLLFILE = "swlibDLL.dll";
		private readonly string DLLFILE_PATH;
		/// <summary>
		/// MAX_BLOCKS and MAX_POOLS are passed as the capacity counts to the native calls, which
		/// overwrite them with the number of records actually written.
		/// </summary>
		private const int MAX_BLOCKS = 1000; 
		private const int MAX_POOLS = 20;
		/// <summary>
		/// One megabyte scratch buffer shared by both record readers; 1000 source records of 40
		/// bytes each fit easily.
		/// </summary>
		private const int BUFFER_SIZE = 1024 * 1024;

		/// <summary>
		/// This structure defines information about an active DataPool.
		/// </summary>
		public struct PoolInfo 
		{
			/// <summary>
			/// The structure contantly filled with empty PoolInfo struct values
			/// </summary>
			public static PoolInfo Empty 
			{
				get { PoolInfo Empty;
					Empty.PoolID = "";
					Empty.PoolName = "";
					Empty.SenderID = 0;
					Empty.SourceID = 0;
					Empty.SequenceErrors = 0;
					Empty.PoolVersion = "";
					Empty.HasData = false;
					return Empty; 
				}
			}

			/// <summary>
			/// The ID of this DataPool. This ID is unique on the network. 
			/// </summary>
			public UInt16 SenderID;	

			/// <summary>
			/// The source IP address of this DataPool. May be translated to a dot4.
			/// </summary>
			public UInt32 SourceID;
			
			/// <summary>
			/// The number of missed SourceDataPackets. The number is reset when a new DataPool with the particular 
			/// IP address is registered in the DataPool
			/// </summary>
			public UInt16 SequenceErrors;	

			/// <summary>
			/// The ID of the particular DataPool. This ID must be unique at least on the local computer
			/// </summary>
			public string PoolID;
			
			/// <summary>
			/// The presentation name of the particular DataPool
			/// </summary>
			public string PoolName;
			
			/// <summary>
			/// The version of the DataPool as string. Contains mainly debug information.
			/// </summary>
			public string PoolVersion;	
			
			/// <summary>
			/// Does this DataPool send data
			/// </summary>
			public bool HasData;
			
			/// <summary>
			/// Returns the source IP Address as a dot4 string.
			/// </summary>
			public string IpAddress
			{
				get { return Taltezo.Services.Conversion.Strings.IntToDot4((int) SourceID); }
			}	
		}

		/// <summary>
		/// Key on source and sender together; the hash XORs both, so equal keys always hash alike.
		/// The comparer overload assumes neither argument is null.
		/// </summary>
		public class PoolInfoKey : IEqualityComparer<PoolInfoKey> 
		{
			private UInt32 _sourceId;
			private UInt16 _senderId;

			public PoolInfoKey() 
			{
				_sourceId = 0;
				_senderId = 0;
			}

            public PoolInfoKey(UInt32 sourceId, UInt16 senderId)
			{
				_sourceId = sourceId;
				_senderId = senderId;
			}

			public override bool Equals(object obj)
			{
				PoolInfoKey otherObj = obj as PoolInfoKey;

				return otherObj != null &&
					   _sourceId == otherObj._sourceId &&
					   _senderId == otherObj._senderId;
			}

			public override int GetHashCode()
			{
				return _sourceId.GetHashCode() ^ _senderId.GetHashCode();
			}

			public override string ToString()
			{
				return string.Format(Taltezo.Services.i18n.ENFormat.NumberFormat, "Source {0}, sender {1}", _sourceId, _senderId);
			}

			#region IEqualityComparer<DataPool.PoolInfoKey> Members

			public bool Equals(PoolInfoKey x, PoolInfoKey y)
			{
				return x._senderId.Equals(y._senderId) && x._sourceId.Equals(y._sourceId);
			}

			public int GetHashCode(PoolInfoKey obj)
			{
				return obj.GetHashCode();
			}

			#endregion
		}

		/// <summary>
		/// This structure defines information about a Source, i.e. Structure received from a particular SenderID
		/// </summary>
		public struct SourceInfo 
		{
			/// <summary>
			/// The structure contantly filled with empty SourceInfo struct values
			/// </summary>
			public static readonly SourceInfo Empty;

			/// <summary>
			/// The ID of the DataPool this source was received from
			/// </summary>
			public UInt16 SenderID;		

			/// <summary>
			/// IP address of the sender of this Structure
			/// </summary>
			public UInt32 SourceID;		

			/// <summary>
			/// The structure ID of this source structure
			/// </summary>
			public UInt32 StructureID;	

			/// <summary>
			/// The instance of this source structure
			/// </summary>
			public UInt16 InstanceID;	

			/// <summary>
			/// The age of this source structure defined as current time  - time of last change, in seconds.
			/// </summary>
			public double DataAge;			
		}

		/// <summary>
		/// Holds a match count per source; sorting puts the highest count first and, on ties, the
		/// local source 0 ahead of others.
		/// </summary>
		private class PoolCounts : IComparable 
		{
			private UInt32 sourceid;
			private UInt16 instance;
			private int matches;

			public PoolCounts(UInt32 source, UInt16 inst, int count) 
			{
				sourceid = source;
				instance = inst;
				matches = count;
			}

			public int Matches 
			{
				get { return matches; }
				set { matches = value; }
			}

			public UInt32 SourceID
			{
				get { return sourceid; }
			}

			public UInt16 SenderID
			{
				// Returns the value stored as the instance passed to the constructor.
				get { return instance; }
			}

			#region IComparable Members
			/// <summary>
			/// Sorts PoolCounts descending by Matches value and secondary by IP (prefer index 0, i.e.
			/// a DataPool with IP address 0)
			/// </summary>
			/// <param name="o">The PoolCounts object to compare to</param>
			/// <returns>a value indicating wether the object is zero, less or greater</returns>
			public int CompareTo(object o)
			{
				PoolCounts pc = o as PoolCounts;
				// Inverting the comparison of matches gives descending order. The argument is
				// assumed to be a non-null PoolCounts.
				switch (matches.CompareTo(pc.Matches)) 
				{
					case -1:
						return 1;
					case 0:
						if (sourceid == 0 && pc.sourceid != 0) 
						{
							return -1;
						}
						if (pc.sourceid == 0 && sourceid != 0) 
						{
							return 1;
						}
						return 0;
					case 1:
						return -1;
				}
				return 0;
			}
			#endregion
		}

		public delegate void DataPoolEventHandler(object source, DataPoolEventArgs args);

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="StartDataPool")]
		static extern bool StartDataPool(string id, string name, string address, UInt16 port, UInt16 ttl, string interfaceName, UInt16 networkConnTimeout, string errorfile, string errorpath );
	
		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="StopDataPool")]
		static extern void StopDataPool();

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="GetDataPoolID")]
		static extern UInt16 GetDataPoolID();
    
		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="GetData")]
		static extern bool GetData( UInt16 sender, UInt32 source, UInt32 str, UInt16 instance, ref UInt32 size, byte[] data );
			
		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="GetSources")]
		static extern bool GetSources(ref UInt32 length, byte[] info);
			
		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="StartSubscription")]
		static extern bool StartSubscription(UInt16 inst, UInt32 src, UInt32 str, UInt32 instance, bool bReturnData );
			
		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="StopSubscription")]
		static extern bool StopSubscription (UInt16 inst, UInt32 src, UInt32 str, UInt32 instance);
			
		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="PutData")]
		static extern bool PutData(UInt32 structure, UInt32 instance, UInt32 size, byte[] data);

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="QueryPoolInfo")]
		static extern bool QueryPoolInfo();

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="GetPools")]
		static extern bool GetPools(ref UInt32 count, byte[] info);

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="HasSubscribers")]
		static extern bool HasAnySubscribers(UInt32 structure, UInt32 instance);

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="IsSubscribingTo")]
		static extern bool IsSubscribingToStruct(UInt16 ID, UInt32 SourceID, UInt32 StructureID, UInt16 InstanceID); 

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="RegisterDataCallback")]
		static extern void DPRegisterDataCallback( DataCallbackDelegate dataCb );

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="ProcessEvents")]
		static extern bool DPProcessEvents( int timeoutMs );

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="GetPoolVersion")]
		static extern IntPtr DPGetPoolVersion();

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="EnableNetwork")]
		static extern void DPEnableNetwork( bool bEnableNetwork );

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="SkipCleanup")]
		static extern void DPSkipCleanup( bool bSkipCleanup );

		[System.Runtime.InteropServices.DllImport(DLLFILE, EntryPoint="HasNetwork")]
		static extern bool DPHasNetwork( );

		/// <summary>
		/// The delegate is kept in a field so the garbage collector does not collect it while
		/// native code still holds the callback pointer.
		/// </summary>
		private DataCallbackDelegate _dataCb;

		private string id;
		private string name;
		private static DataPool inst;
		private bool validDatapoolDll;

		public event DataPoolEventHandler StructureModified;

		System.Threading.AutoResetEvent eventsChanged = new System.Threading.AutoResetEvent(false);

		private DataPool()
		{
			string currentDir = System.Environment.CurrentDirectory;
			DLLFILE_PATH = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, DLLFILE);
			// Every native call is guarded by this flag so a missing library yields false, zero or
			// empty results instead of a load failure. HasSubscribers, IsSubscribingTo,
			// PoolVersion, EnableNetwork, SkipCleanup and HasNetwork are not guarded.
			validDatapoolDll = System.IO.File.Exists(DLLFILE_PATH) || System.IO.File.Exists(System.IO.Path.Combine(currentDir, DLLFILE));
			_dataCb = new DataCallbackDelegate(this.DataCallback);
			// Registration calls into the native library without the guard, so constructing the
			// singleton still needs the library to be loadable.
			DPRegisterDataCallback( _dataCb );
		}

		/// <summary>
		/// Singleton property returning the single instance of this class 
		/// </summary>
		public static DataPool Instance 
		{
			get 
			{
				// Lazy creation without locking; two threads calling first at the same time could
				// each construct an instance and register a callback.
				if (inst == null) 
				{
					inst = new DataPool();
				}
				return inst;
			}
		}

		/// <summary>
		/// Get or set the DataPool ID. The DataPool ID is used for locating DataPools on a network. This should therefore be unique. 
		/// Set this property prior to Start.
		/// </summary>
		public string ID 
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Get or set the DataPool name. This is a human-readable name. Set this property prior to Start.
		/// </summary>
		public string Name 
		{
			get { return name; }
			set { name = value; }
		}

		public string PoolVersion
		{
			get 
			{
				IntPtr versionPtr = DPGetPoolVersion();
				if (versionPtr != IntPtr.Zero) 
				{
					// The native string is read as ANSI and copied; this code does not free the
					// returned pointer.
					return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(versionPtr);
				}
				return null;
			}
		}

		public bool EnableNetwork 
		{
			set 
			{
				DPEnableNetwork( value );
			}
		}

		public bool SkipCleanup 
		{
			set 
			{
				DPSkipCleanup( value );
			}
		}

		public bool HasNetwork 
		{
			get 
			{
				return DPHasNetwork();
			}
		}

		public string GetPoolVersion(ushort SenderID, uint SourceID)
		{
			// Looks up the version from a fresh network snapshot; returns an empty string, not
			// null, when no pool matches.
			DataPool.PoolInfo[] pools = GetPools();
			foreach (DataPool.PoolInfo pool in pools) 
			{
				if (pool.SenderID == SenderID && pool.SourceID == SourceID) 
				{
					return pool.PoolVersion;
				}
			}
			return "";
		}

		private void DataCallback( UInt16 SenderID, UInt32 SourceID, UInt32 StructureID, UInt16 InstanceID )
		{
			if (StructureModified != null)
			{
				// Raised on whichever thread runs ProcessEvents, since the native library delivers
				// callbacks from there.
				StructureModified(this, new DataPoolEventArgs(SenderID, SourceID, StructureID, InstanceID));
			}
		}

		/// <summary>
		/// Process pending events for this DataPool. Should be called frequently if the internal callbacks
		/// are being used.
		/// </summary>
		/// <param name="timeoutMs">
		///   The amount of milliseconds the function will block waiting for new events to arrive. 
		///   If 0 is specified, the caller thread will not block but simply go through pending events
		///   and return control back as soon as completed.
		/// </param>
		/// <returns>
		///   true if there were one or more pending events which were delivered, false if there were no events.
		/// </returns>
		public bool ProcessEvents(int timeoutMs)
		{
			if (!validDatapoolDll)
				return false;
			return DPProcessEvents(timeoutMs);
		}

		/// <summary>
		/// Start a DataPool manually without specifying specific network interface
		/// </summary>
		/// <param name="address">The multicast address to send data to. Recommended standard is 224.225.226.227</param>
		/// <param name="port">The UDP port to send data on. Recommended standard is 8000.</param>
		/// <returns>true of the DataPool was successfully started, false otherwise</returns>
		public bool Start(string address, UInt16 port)
		{
			return Start(address, port, null, 0);
		}

		public bool Start(string address, UInt16 port, UInt16 networkConnTimeout)
		{
			return Start(address, port, null, networkConnTimeout);
		}

		/// <summary>
		/// Start a DataPool manually while specifying network interface.
		/// </summary>
		/// <param name="address">The multicast address to send data to. Recommended standard is 224.225.226.227</param>
		/// <param name="port">The UDP port to send data on. Recommended standard is 8000.</param>
		/// <param name="interfaceName">The interface to use.</param>
		/// <returns>true of the DataPool was successfully started, false otherwise</returns>
		public bool Start(string address, UInt16 port, string interfaceName, UInt16 networkConnTimeout)
		{
			// Start refuses to run until both ID and Name are set.
			if (id == null)
				return false;
			if (name == null)
				return false;
			if (!validDatapoolDll)
				return false;

			// The error file goes next to the executing assembly, while the library itself is
			// looked up in the application base directory and the current working directory;
			// these can differ.
			string currentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

			// The value 3 is passed as the multicast time-to-live.
			if (StartDataPool( ID, Name, address, port, 3, interfaceName, networkConnTimeout, "errors.txt", currentDirectory ))
				return true;
			return false;
		}

		/// <summary>
		/// Returns the ID of this DataPool. This ID is guaranteed to be unique on a network. 
		/// </summary>
		public ushort PoolID
		{
			get 
			{
				if (!validDatapoolDll)
					return 0;
				return GetDataPoolID();
			}
		}

		/// <summary>
		/// Stops the DataPool
		/// </summary>
		public void Stop() 
		{
			if (!validDatapoolDll)
				return;

			StopDataPool();
		}
		
		/// <summary>
		/// Get the content of the specified structure into the provided buffer. 
		/// The DataPool of instance provided is asked for the data. This means you can request data from a DataPool in another application, 
		/// but if the other DataPool stops responding, or if there is no response within approximately 3 seconds, the call will return with no data. 
		/// Using ID 0 will source the current instance.
		/// </summary>
		/// <param name="sender">The DataPool ID of the instance to get the data from. 0 will get the current instance.</param>
		/// <param name="src">
		///   The source, i.e. the IP Address of the particular DataPool (see PoolInfo.SourceID) you want to request the data from. 
		///   Set to 0 if you are requesting your own data (i.e. internal or local sources). 
		/// </param>
		/// <param name="structure">StructureID to get.</param>
		/// <param name="instance">The instance of that particular structure you want to retrieve.</param>
		/// <param name="buffer">The buffer that will contain the structure on return.</param>
		/// <param name="size">The actual length of the structure received.</param>
		/// <returns>true if the call was successful, false otherwise.</returns>
		public bool GetBuffer(UInt16 sender, UInt32 src, UInt32 structure, UInt16 instance, byte[] buffer, ref UInt32 size)
		{
			if (buffer == null)
				return false;
			if (!validDatapoolDll)
				return false;
			// size carries the buffer capacity in and the received length out, so it must be set
			// to the buffer length before calling.
			return GetData(sender, src, structure, instance, ref size, buffer);
		}

		/// <summary>
		/// Sends an EcStructureQueryPoolInfo telling all DataPools to respond (connect) to announce themselves.
		/// </summary>
		/// <returns>true if the call was successful, false otherwise.</returns>
		public bool SendPoolInfoQuery()
		{
			if (!validDatapoolDll)
				return false;
			return QueryPoolInfo();
		}

		/// <summary>
		/// Returns a SourceInfo array with information about all known sources.
		/// </summary>
		public SourceInfo[] GetSources() 
		{
			if (!validDatapoolDll)
				return new SourceInfo[0];
			byte[] buffer = new byte[BUFFER_SIZE];
			UInt32 counter = MAX_BLOCKS;

			if (GetSources(ref counter, buffer)) 
			{
				// Each source record is 40 bytes: 16-bit sender padded to 4, source 4, structure
				// 4, 16-bit instance padded to 4, age 8, and 16 trailing bytes that are skipped.
				SourceInfo[] oSrcInfoArr = new SourceInfo[counter];
				int idx = 0;
				for (int i = 0; i < oSrcInfoArr.Length; i++) 
				{
					oSrcInfoArr[i].SenderID = BitConverter.ToUInt16(buffer, idx);
					idx += 4;
					oSrcInfoArr[i].SourceID = BitConverter.ToUInt32(buffer, idx);
					idx += 4;
					oSrcInfoArr[i].StructureID = BitConverter.ToUInt32(buffer, idx);
					idx += 4;
					oSrcInfoArr[i].InstanceID = BitConverter.ToUInt16(buffer, idx);
					idx += 4; // because of Delphi type alignment
					oSrcInfoArr[i].DataAge = BitConverter.ToDouble(buffer, idx);
					idx += 8;
					// Read only to keep idx moving in step with the 40-byte record stride.
					System.Int64 unused = BitConverter.ToInt64(buffer, idx);
					idx += 16;
				}
				return oSrcInfoArr;
			}
			return new SourceInfo[0];
		}

		/// <summary>
		/// Returns a PoolInfo array with information about all known DataPools
		/// </summary>
		/// <returns>Array of information about discovered DataPools</returns>
		public PoolInfo[] GetPools() 
		{
			if (!validDatapoolDll)
				return new PoolInfo[0];
			byte[] buffer = new byte[BUFFER_SIZE];
			UInt32 counter = MAX_POOLS;
			if (GetPools(ref counter, buffer)) 
			{
				// Each pool record is 76 bytes: sender padded to 4, source 4, errors 2, three
				// fixed text fields of 23, 23 and 16 bytes, then a boolean padded to 4. The
				// offsets must match the native layout exactly.
				PoolInfo[] oPInfoArr = new PoolInfo[counter];
				int idx = 0;
				for (int i = 0; i < oPInfoArr.Length; i++) 
				{
					oPInfoArr[i].SenderID = BitConverter.ToUInt16(buffer, idx);
					idx += 4;
					oPInfoArr[i].SourceID = BitConverter.ToUInt32(buffer, idx);
					idx += 4;
					oPInfoArr[i].SequenceErrors = BitConverter.ToUInt16(buffer, idx);
					idx += 2;
					// Fixed-width fields are decoded with the system ANSI code page and cut at the
					// first NUL.
					oPInfoArr[i].PoolID = FixString(System.Text.Encoding.Default.GetString(buffer, idx, 23));
					idx += 23;
					oPInfoArr[i].PoolName = FixString(System.Text.Encoding.Default.GetString(buffer, idx, 23));
					idx += 23;
					oPInfoArr[i].PoolVersion = FixString(System.Text.Encoding.Default.GetString(buffer, idx, 16));
					idx += 16;
					// Note: Delphi performs alignment to 4 byte boundary regardless of declared members
					oPInfoArr[i].HasData = BitConverter.ToBoolean(buffer, idx);
					idx += 4;
				}
				return oPInfoArr;
			}
			return new PoolInfo[0];
		}

		/// <summary>
		/// Check if any chatty subscribers exist that subscribe to notifications for any source on the specified StructureID and instance
		/// </summary>
		/// <param name="structure">The structure ID to check</param>
		/// <param name="instance">The instance to check</param>
		/// <returns>true if one or more subscribers are found, false otherwise.</returns>
		public bool HasSubscribers(UInt32 structure, UInt32 instance)
		{
			return HasAnySubscribers(structure, instance);
		}

		/// <summary>
		/// Check if subscription exists for this source
		/// </summary>
		/// <param name="ID">The DataPool ID to check</param>
		/// <param name="SourceID">The source ID to check</param>
		/// <param name="StructureID">The structure ID to check</param>
		/// <param name="InstanceID">The instance to check</param>
		/// <returns>true if subscription by specified source found, false otherwise.</returns>
		public bool IsSubscribingTo(UInt16 ID, UInt32 SourceID, UInt32 StructureID, UInt16 InstanceID)
		{
			return IsSubscribingToStruct(ID, SourceID, StructureID, InstanceID);
		}

		private string FixString(string instr) 
		{
			// Text after the first NUL is dropped untrimmed; only strings with no NUL are trimmed
			// of whitespace.
			for (int i = 0; i < instr.Length; i++) 
			{
				if (instr[i] == 0) 
				{
					return instr.Substring(0, i);
				}
			}
			return instr.Trim();
		}

		/// <summary>
		/// Sets the buffer specified. The length of the data read from the buffer is specified by buffer length by buffer.Length
		/// </summary>
		/// <param name="structure">Structure ID for this data. A DLL must be loaded with the corresponding structureparser in order to notify other applications of the data.</param>
		/// <param name="instance">Instance of this data. This could be parsed when loading the StructureParser in order for it to spawn a COM instance for each new instance.</param>
		/// <param name="buffer">The buffer to send.</param>
		public bool SetBuffer(UInt32 structure, UInt16 instance, byte[] buffer)
		{
			if (buffer == null)
				return false;

			// Sends the whole array; an empty array gives size 0 and is rejected by the overload.
			return SetBuffer(structure, instance, buffer, (UInt32) buffer.Length);
		}

		/// <summary>
		/// Sets the buffer specified. 
		/// </summary>
		/// <param name="structure">Structure ID for this data. A DLL must be loaded with the corresponding structureparser in order to notify other applications of the data.</param>
		/// <param name="instance">Instance of this data. This could be parsed when loading the StructureParser in order for it to spawn a COM instance for each new instance.</param>
		/// <param name="buffer">The buffer to send.</param>
		/// <param name="size">The number of bytes to send (must be less than the length of the buffer.</param>
		public bool SetBuffer(UInt32 structure, UInt16 instance, byte[] buffer, UInt32 size) 
		{
			if (buffer == null) 
			{
				return false;
			}
			// A zero size is rejected before reaching the native PutData.
			if (size == 0) 
			{
				return false;
			}
			if (!validDatapoolDll)
				return false;
			// size is passed unchecked against buffer.Length, so it must not exceed the array
			// length.
			return PutData(structure, instance, size, buffer);
		}

		/// <summary>
		/// Start a subscription for a particular Structure. You can get callbacks from the DataPool that will enable 
		/// your program to poll the DataPool for data, or poll the DataPool in regular intervals. 
		/// </summary>
		/// <param name="sender">The sender ID. Use 0 to subscribe to broadcasts from all (and one own's) DataPool.</param>
		/// <param name="source">The source ID. Use 0 to subscribe to own structures only.</param>
		/// <param name="structure">The structure ID. Specify the particular structure you wish to subscribe for.</param>
		/// <param name="instance">The instance of the particular structure. Use 0 to subscribe to all instances.</param>
		/// <param name="bReturnData">If 
		///   true the DataPool will transmit the particular Structure every time the structure arrives (and is receiving subscribtions)
		///   false the DataPool will simply notify your program that the structure is available. Your program must the poll the DataPool
		///   (using GetBuffer) in order to get the data.
		///  </param>
		public bool Subscribe(UInt16 sender, UInt32 source, UInt32 structure, UInt16 instance, bool bReturnData)
		{	
			if (!validDatapoolDll)
				return false;
			// The 16-bit instance widens to the 32-bit native parameter; 0 means all instances.
			return StartSubscription(sender, source, structure, instance, bReturnData);
		}

		/// <summary>
		/// Stop a subscription.
		/// </summary>
		/// <param name="sender">The sender ID. Use 0 to unsubscribe from broadcasts from all (and one own's) DataPool.</param>
		/// <param name="source">The source ID. Use 0 to unsubscribe from own structures only.</param>
		/// <param name="structure">The structure ID. Specify the particular structure you wish to unsubscribe for.</param>
		/// <param name="instance">The instance of the particular structure. Use 0 to unsubscribe from from all instances.</param>
		public bool Unsubscribe(UInt16 sender, UInt32 source, UInt32 structure, UInt16 instance)
		{
			if (!validDatapoolDll)
				return false;
			return StopSubscription(sender, source, structure, instance);
		}

		#region IDisposable Members

		public void Dispose()
		{
			
		}

		#endregion

		private static string CreateKey(UInt32 source, UInt16 sender)
		{
			return String.Format("{0}:{1}", source, sender);
		}

		public static bool FindDataPoolBySourceId(UInt32 sourceId, out DataPoolAddress address)
		{
			address = null;

			PoolInfo[] pools = Instance.GetPools();
			SourceInfo[] sources = Instance.GetSources();

			List<PoolInfo> discoveredPools = new List<PoolInfo>();
			foreach (PoolInfo info in pools)
			{
				// Only pools that send data count. Contains compares the struct by value, so exact
				// duplicate records collapse to one.
				if (info.SourceID == sourceId && info.HasData)
					if (!discoveredPools.Contains(info))
						discoveredPools.Add(info);
			}

			PoolInfo localInfo = new PoolInfo();
			localInfo.SenderID = 0;

			if (discoveredPools.Count > 0)
			{
				foreach (PoolInfo info in discoveredPools)
				{
					// The pool with the highest SenderID wins; localInfo starts at sender 0, so a
					// match with SenderID 0 is never picked and PoolId then stays null.
					if (info.SenderID > localInfo.SenderID)
						localInfo = info;
				}
				address = new DataPoolAddress();
				address.SourceAddress = sourceId;
				// InstanceID receives the chosen pool's sender id, not a structure instance.
				address.InstanceID = localInfo.SenderID;
				address.PoolId = localInfo.PoolID;
				return true;
			}

			return false;
		}
	}
}

/*
 * Keeps a table of tracked AIS stations keyed by MMSI: vessels, base stations, aids to navigation
 * and SAR aircraft. The table is built from decoded messages raised by one data source. Each
 * incoming message is filtered, then sent by its type to a handler that creates or updates the
 * matching entry and raises an added or updated event. Message arrival also drives an expiry sweep
 * at most every 30 seconds. Objects are removed through one path, which raises removed events and
 * keeps the per-type counters in step. Table changes lock on the list itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Taltezo.Services.Ais.Targets;
using Taltezo.Services.Ais.Filtering;
using System.Net;

namespace Taltezo.Services.Ais
{
	//============================================================================================================
	public class AisObjectList : Hashtable, IDisposable
	{
		private IAisDataSource datasource;
		private AisMessageHandler handler;
		private Services.Ais.Filtering.FilterSet filters;
		/// <summary>
		/// These delegates are created once and kept, so the same instances can be unsubscribed
		/// when the source changes.
		/// </summary>
		private EventHandler connect_handler, disconnect_handler;

		/// <summary>
		/// These per-type counters rise when an entry is added and fall in RemoveObject. ResetList
		/// sets them back to zero.
		/// </summary>
		private int vessel_count;
		private int bs_count;
		private int aton_count;
		private int sar_count;
		private DateTime last_purge;
		/// <summary>
		/// When true, a base-station report that is not a VDO message never creates or updates a
		/// base-station entry.
		/// </summary>
		private bool bs_vdo = true;
		/// <summary>
		/// This is the age limit passed to the expiry sweep for objects that did not come from
		/// satellite. It uses the same unit as AISObject.AgeOfLastMessage.
		/// </summary>
		private int object_timeout = 300;
		private int targetlost_timeout = 185;
		private int sattargetlost_timeout = 900;
		/// <summary>
		/// This limit replaces object_timeout in the sweep for objects marked as satellite-sourced.
		/// </summary>
		private int sat_timeout = 1200;

		/// <summary>
		/// This is null unless UseCache has been set to true.
		/// </summary>
		private VesselCache vesselcache;

		/// <summary>
		/// Resets the shared AisTime singleton. Starting last_purge at the current time delays the
		/// first expiry sweep until a message arrives more than 30 seconds later.
		/// </summary>
		public AisObjectList()
		{
			this.datasource = null;
			this.handler = null;
			AisTime.Instance.Reset();
			this.last_purge = DateTime.Now;
		}

		public Services.Ais.Filtering.FilterSet Filters
		{
			get{return filters;}
			set{filters = value;}
		}

		public IAisDataSource DataClient
		{
			get{return datasource;}
			// The old source is detached before the new one is attached, so it stops feeding this
			// list. ResetList runs even when value is null, so any source change empties the table
			// and raises removed events.
			set
			{
				if (handler != null && datasource != null)
					datasource.NewMessageArrived -= handler;

				if (datasource != null && connect_handler != null) 
					datasource.ConnectCalled -= connect_handler;

				if (datasource != null && disconnect_handler != null) 
					datasource.DisconnectCalled -= disconnect_handler;

				datasource = value; 
				if (datasource != null)
				{	
					if (handler == null)
						handler = new AisMessageHandler(datasource_NewSentenceArrived);
					
					datasource.NewMessageArrived += handler;

					if (connect_handler == null) 
						connect_handler = new EventHandler(datasource_SourceConnected);
					if (disconnect_handler == null) 
						disconnect_handler = new EventHandler(datasource_SourceDisconnected);

					datasource.ConnectCalled += connect_handler;
					datasource.DisconnectCalled += disconnect_handler;
				}

				ResetList();
			}
		}

		/// <summary>
		/// The whole method runs under lock(this), so subscribers to added and updated events run
		/// while the lock is held. When a filter set exists, SourceIP must parse as an IP address
		/// or IPAddress.Parse throws.
		/// </summary>
		private void datasource_NewSentenceArrived(object sender, AisMessageEventArgs args)
		{
			lock (this)
			{
				if (this.filters != null)
				{
					if (!filters.IsValidMessage(null, args.Message, System.Net.IPAddress.Parse(args.SourceIP)))
					{
						return;
					}
				}

				bool satsource = false;
				// A source counts as satellite only when bit 15 and bit 0 of the port are both
				// set. For example, port 0x8001 is satellite, while 0x8000 and 0x0001 are not.
				if ((args.Port & 0x8000) == 0x8000 && (args.Port & 0x1) == 0x1)
					satsource = true;

				AisMessage msg = args.Message;
				if (msg != null)
				{
					// The first matching type wins, so the order of these tests matters. A message
					// of any other type changes no entry but can still trigger the sweep below.
					if (msg is VdlMsg1 || msg is VdlMsg5 || msg is VdlMsg18 || msg is VdlMsg19 || msg is VdlMsg11 || msg is VdlMsg24)
						HandleVesselMessage(msg, args.SourceIP, satsource);
					else if (msg is VdlMsg4)
						HandleBaseStationMessage(msg as VdlMsg4, args.SourceIP);
					else if (msg is VDLAddressedMessage)
						HandleAddressedMessage(msg as VDLAddressedMessage, args.SourceIP);
					else if (msg is VDLBroadcastMessage)
						HandleBroadcastMessage(msg as VDLBroadcastMessage, args.SourceIP);
					else if (msg is VdlMsg21)
						HandleAtoNMessage(msg as VdlMsg21, args.SourceIP);
					else if (msg is VdlMsg9)
						HandleSARMessage(msg as VdlMsg9, args.SourceIP);
				}
			
				// Expiry runs only when a message arrives, so entries never expire while the
				// source is silent.
				TimeSpan span = DateTime.Now - this.last_purge;			
				if (span.TotalSeconds > 30.0)
				{
					this.last_purge = DateTime.Now;
					RemoveExpiredObjects(object_timeout);
				}
			}
		}

		private void datasource_SourceConnected(object sender, EventArgs args)
		{
			// Events from a source that is no longer attached are ignored. Connect and disconnect
			// both restart the shared AIS time.
			if (sender == this.datasource) 
			{
				AisTime.Instance.Reset();
			}
		}

		private void datasource_SourceDisconnected(object sender, EventArgs args)
		{
			if (sender == this.datasource) 
			{
				AisTime.Instance.Reset();
			}
		}

		#region VesselEvents

		public delegate void VesselEventHandler(object sender, VesselEventArgs args);
		/// <summary>
		/// Synchronized add and remove accessors let callers subscribe from any thread.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event VesselEventHandler VesselRemoved;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event VesselEventHandler VesselAdded;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event VesselEventHandler VesselUpdated;

		public class VesselEventArgs : EventArgs
		{
			private Vessel vessel;
			public VesselEventArgs(Vessel v)
			{
				vessel = v;
			}

			public Vessel Vessel
			{
				get{return vessel;}
				set{vessel = value;}
			}

		}

		#endregion

		#region BaseStationEvents

		public delegate void BaseStationEventHandler(object sender, BaseStationEventArgs args);
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event BaseStationEventHandler BaseStationRemoved;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event BaseStationEventHandler BaseStationAdded;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event BaseStationEventHandler BaseStationUpdated;


		public class BaseStationEventArgs : EventArgs
		{
			private BaseStation bs;
			public BaseStationEventArgs(BaseStation b)
			{
				bs = b;
			}

			public BaseStation BaseStation
			{
				get{return bs;}
				set{bs = value;}
			}

		}

		#endregion

		#region AtoNEvents

		public delegate void AtoNEventHandler(object sender, AtoNEventArgs args);
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event AtoNEventHandler AtoNAdded;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event AtoNEventHandler AtoNRemoved;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event AtoNEventHandler AtoNUpdated;


		public class AtoNEventArgs : EventArgs
		{
			private AtoN aton;
			public AtoNEventArgs(AtoN a)
			{
				aton = a;
			}

			public AtoN AtoN
			{
				get{return aton;}
				set{aton = value;}
			}

		}

		#endregion

		#region SAREvents

		public delegate void SAREventHandler(object sender, SAREventArgs args);
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event SAREventHandler SARAdded;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event SAREventHandler SARRemoved;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event SAREventHandler SARUpdated;


		public class SAREventArgs : EventArgs
		{
			private SAR sar;
			public SAREventArgs(SAR s)
			{
				sar = s;
			}

			public SAR SAR
			{
				get{return sar;}
				set{sar = value;}
			}

		}

		#endregion

		#region MessageEvents

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event AisMessageHandler SafetyMessageArrived;
		#endregion


		private void HandleVesselMessage(AisMessage msg, string sourceip, bool satsource)
		{			
			// If this MMSI is already held by a different object type, the lookup yields null and
			// the ContainsKey branch below drops the message.
			Vessel t = this[msg.MMSI] as Vessel;
			if (t != null)
			{
				if (msg is VdlMsg1)
					t.Message1 = (VdlMsg1) msg;
				if (msg is VdlMsg5)
					t.Message5 = (VdlMsg5) msg;
				if (msg is VdlMsg18)
					t.Message18 = (VdlMsg18) msg;
				if (msg is VdlMsg19)
					t.Message19 = (VdlMsg19) msg;
				if (msg is VdlMsg11)
					t.Message11 = (VdlMsg11) msg;
				if (msg is VdlMsg24)
					t.Message24 = (VdlMsg24) msg;

				t.BaseStation = sourceip;
				t.SatelliteSource = satsource;

				t.TargetLostTimeout = this.targetlost_timeout;
				t.SatTargetLostTimeout = this.sattargetlost_timeout;

				if (this.vesselcache != null)
				{
					// Only messages 5, 18 and 19 refresh the cache from an existing vessel.
					if (msg is VdlMsg5 || msg is VdlMsg18 || msg is VdlMsg19)
					{
						vesselcache.Add(t);
					}
				}

				if (VesselUpdated != null)
					VesselUpdated(this, new VesselEventArgs(t));
				return;
			}
			else if (this.ContainsKey(msg.MMSI))
			{
				return;
			}
			else
			{
				t = new Vessel();
				if (msg is VdlMsg1)
					t.Message1 = (VdlMsg1) msg;
				if (msg is VdlMsg5)
					t.Message5 = (VdlMsg5) msg;
				if (msg is VdlMsg18)
					t.Message18 = (VdlMsg18) msg;
				if (msg is VdlMsg19)
					t.Message19 = (VdlMsg19) msg;
				if (msg is VdlMsg11)
					t.Message11 = (VdlMsg11) msg;

				t.BaseStation = sourceip;
				t.SatelliteSource = satsource;

				// An entry is added only if the new vessel reports itself Valid. Otherwise the
				// message is dropped with no event.
				if (t.Valid)
				{
					if (this[msg.MMSI] == null)
					{
						lock (this)
						{
							this.Add(msg.MMSI, t);
						}
					}
					this.vessel_count ++;

					if (this.vesselcache != null)
					{
						// When the first message carries no static data (for example message 1 or
						// 11), the name, call sign, IMO number and antenna dimensions A to D are
						// filled from the cache.
						if (!(msg is VdlMsg5) && !(msg is VdlMsg18) && !(msg is VdlMsg19))
						{
							VesselCache.VesselInfo info = this.vesselcache[msg.MMSI];
							if (info != null)
							{
								t.Name = info.Name;
								t.CallSign = info.CallSign;
								t.IMONumber = info.IMONumber;
								AisAntennaReferencePosition p = new AisAntennaReferencePosition();
								p.Set(info.A, info.B, info.C, info.D);
								t.ReferencePoint = p;
							}
						}
					}

					if (VesselAdded != null)
						VesselAdded(this, new VesselEventArgs(t));
				}
				else return;
			}

			// This is reached only for a newly added vessel, because the update branch returns
			// earlier.
			if (t != null && msg.VDOMessage)
			{
				t.VDOSourceIP = sourceip;
			}
		}

		//========================================================================================================
		private void HandleBaseStationMessage(VdlMsg4 msg, string sourceip)
		{
			if (msg == null) return;

			BaseStation bs = this[msg.MMSI] as BaseStation;
			AtoN atn;
			if (bs != null)
			{
				if (msg.VDOMessage)
				{
					bs.VDOSourceIP = sourceip;
				}
				else if (bs.VDOSourceIP != null && bs.VDOSourceIP.Equals(sourceip) == false)
				{
					foreach (AISObject obj in this.Values)
					{
						BaseStation other = obj as BaseStation;
						if (other != null)
						{
							if (other.VDOSourceIP != null && other.VDOSourceIP.Equals(sourceip))
							{
								bs.AddOverlappingBaseStation(other);
								break;
							}
						}
					}
				}
			}

			if (bs_vdo && msg.VDOMessage == false)
				return;

			if (bs == null)
			{
				// If the MMSI is held by an AtoN, a new base station takes its slot and adopts
				// that AtoN. If it is held by any other type, the message is dropped.
				if (this.ContainsKey(msg.MMSI))
				{
					atn = this[msg.MMSI] as AtoN;
					if (atn != null)
					{
						bs = new BaseStation();
						bs_count ++;
						bs.SourceIP = sourceip;
						bs.Message4 = msg;
						this[msg.MMSI] = bs;

						bs.AddAton(atn);

						if (this.BaseStationAdded != null) 
							this.BaseStationAdded(this, new BaseStationEventArgs(bs));
					}
				}
				else
				{
					bs = new BaseStation();
					bs_count ++;
					bs.SourceIP = sourceip;
					bs.Message4 = msg;
					// The added event fires before the entry is inserted into the table.
					if (this.BaseStationAdded != null) 
						this.BaseStationAdded(this, new BaseStationEventArgs(bs));
					lock (this)
					{
						this.Add(msg.MMSI, bs);
					}
				}
			}
			else 
			{
				bs.SourceIP = sourceip;
				bs.Message4 = msg;
				if (this.BaseStationUpdated != null) 
					this.BaseStationUpdated(this, new BaseStationEventArgs(bs));
			}
		}

		//========================================================================================================
		private void HandleAddressedMessage(VDLAddressedMessage msg, string sourceip)
		{
			// The event fires for every addressed message. The message is then attached to each
			// object that is either its sender or its destination.
			if (this.SafetyMessageArrived != null) 
				this.SafetyMessageArrived(this, new AisMessageEventArgs(msg));

			if (msg == null) return;

			// Values returns a copy taken under the lock, so objects can be updated while
			// iterating.
			foreach (AISObject obj in this.Values)
			{
				if ((msg.MMSI == obj.MMSI || msg.DestinationMMSI == obj.MMSI))
				{
					obj.AddMessage(msg);
				}
			}
		}

		//========================================================================================================
		private void HandleBroadcastMessage(VDLBroadcastMessage msg, string sourceip)
		{
			if (msg == null) return;

			if (this.SafetyMessageArrived != null) 
			{
				// Unlike the addressed case, these event arguments carry the source IP.
				AisMessageEventArgs args = new AisMessageEventArgs(msg);
				args.SourceIP = sourceip;
				this.SafetyMessageArrived(this, args);
			}
			foreach (AISObject obj in this.Values)
			{
				if (obj.MMSI == msg.MMSI)
				{
					obj.AddMessage(msg);
				}
			}
		}

		private void HandleAtoNMessage(VdlMsg21 msg, string sourceip)
		{
			if (msg == null) return;

			AtoN atn = this[msg.MMSI] as AtoN;
			if (atn == null)
			{
				atn = new AtoN();
				atn.SourceIP = sourceip;
				atn.Message21 = msg;
				// An AtoN whose MMSI belongs to a base station is attached to that station. It is
				// not put in the table and not counted. If the MMSI is held by any other type, the
				// message is dropped.
				if (this.ContainsKey(msg.MMSI))
				{
					BaseStation bs = this[msg.MMSI] as BaseStation;
					if (bs != null)
					{
						bs.AddAton(atn);
					}
					else
					{
						return;
					}
				}
				else
				{
					lock (this)
					{
						this.Add(msg.MMSI, atn);
					}

					aton_count ++;

					if (this.AtoNAdded != null) 
						this.AtoNAdded(this, new AtoNEventArgs(atn));
				}
			}
			else 
			{
				atn.SourceIP = sourceip;
				atn.Message21 = msg;
				if (this.AtoNUpdated != null) 
					this.AtoNUpdated(this, new AtoNEventArgs(atn));
			}
			// The VDO source is also recorded on an AtoN that was attached to a base station.
			if (atn != null && msg.VDOMessage)
			{
				atn.VDOSourceIP = sourceip;
			}
		}

		//========================================================================================================
		private void HandleSARMessage(VdlMsg9 msg, string sourceip)
		{
			if (msg == null) return;
			SAR sar = this[msg.MMSI] as SAR;
			if (sar == null)
			{
				// If the MMSI is held by another object type, the SAR message is ignored.
				if (ContainsKey(msg.MMSI)) return;
				sar = new SAR();
				sar.SourceIP = sourceip;
				sar.Message9 = msg;
				lock (this)
				{
					Add(msg.MMSI, sar);
				}
				sar_count ++;
				if (this.SARAdded != null)  
					this.SARAdded(this, new SAREventArgs(sar));
			}
			else 
			{
				sar.SourceIP = sourceip;
				sar.Message9 = msg;
				if (this.SARUpdated != null) 
					this.SARUpdated(this, new SAREventArgs(sar));
			}
			
			if (sar != null && msg.VDOMessage)
			{
				sar.VDOSourceIP = sourceip;
			}
		}

		//========================================================================================================
		private void RemoveObject(uint mmsi)
		{
			// The object is read before removal so the removed event can still carry it. Each type
			// test is independent, and each decrements only its own counter.
			AISObject obj = this[mmsi] as AISObject;
			lock (this)
			{
				this.Remove(mmsi);
			}
			if (obj is Vessel)
			{
				if (this.VesselRemoved != null) 
					this.VesselRemoved(this, new VesselEventArgs(obj as Vessel));
				vessel_count --;
			}
			if (obj is BaseStation)
			{
				if (this.BaseStationRemoved != null) 
					this.BaseStationRemoved(this, new BaseStationEventArgs(obj as BaseStation));
				bs_count --;
			}
			if (obj is SAR)
			{
				if (this.SARRemoved != null) 
					this.SARRemoved(this, new SAREventArgs(obj as SAR));
				sar_count --;
			}
			if (obj is AtoN)
			{
				if (this.AtoNRemoved != null) 
					this.AtoNRemoved(this, new AtoNEventArgs(obj as AtoN));
				aton_count --;
			}
		}

		//========================================================================================================
		public override void Clear()
		{
			// This is routed through ResetList so that subscribers receive removed events instead
			// of a silent clear.
			ResetList();
		}

		//========================================================================================================
		public void ResetList()
		{
			ArrayList aList = new ArrayList();

			lock (this)
			{
				// Keys are copied first because a Hashtable cannot be changed while it is being
				// enumerated.
				foreach (uint mmsi in this.Keys)
				{
					aList.Add(mmsi);
				}
			}
			foreach (uint mmsi in aList)
			{
				RemoveObject(mmsi);
			}

			lock (this)
			{
				base.Clear();
			}

			this.vessel_count = 0;
			this.bs_count = 0;
			this.sar_count = 0;
			this.aton_count = 0;
		}

		/// <summary>
		/// The sweep works in two passes: it collects expired MMSIs under the lock, then removes
		/// them. An object is removed only if TimedOut is true and its age exceeds the limit for
		/// its source. For example, with a limit of 300 and sat_timeout 1200, a terrestrial object
		/// aged 301 is removed, while a satellite object aged 1000 stays.
		/// </summary>
		private void RemoveExpiredObjects(double timeout)
		{
			ArrayList aList = new ArrayList();

			lock (this)
			{
				foreach (uint mmsi in this.Keys)
				{
					AISObject obj = this[mmsi] as AISObject;
					if (obj != null && obj.TimedOut)
					{
						if ((obj.SatelliteSource == false && obj.AgeOfLastMessage > timeout) 
							|| (obj.SatelliteSource == true && obj.AgeOfLastMessage > sat_timeout))
						{
							aList.Add(mmsi);
							continue;
						}
					}
																			
					// Base stations that survive the sweep also have their expired AtoNs and
					// overlapping stations pruned.
					if (obj is BaseStation)
					{
						((BaseStation)obj).RemoveExpiredAtoNs();
						((BaseStation)obj).RemoveOverlappingBaseStations();
					}
				}
			}
			
			lock (this)
			{
				foreach (uint mmsi in aList)
				{
					RemoveObject(mmsi);
				}
			}
		}

		public int VesselCount{get{return this.vessel_count;}}
		public int BaseStationCount{get{return this.bs_count;}}
		public int AtoNCount{get{return this.aton_count;}}
		public int SARCount{get{return this.sar_count;}}

		public AisTime AISTime{get{return AisTime.Instance;}}

		public bool BSReportVDO
		{
			get{return this.bs_vdo;}
			set{this.bs_vdo = value;}
		}
		public int ObjectTimeout
		{
			get{return this.object_timeout;}
			set{this.object_timeout = value;}
		}
		public int TargetLostTimeout
		{
			get{return this.targetlost_timeout;}
			set{this.targetlost_timeout = value;}
		}
		public int SatTimeout
		{
			get { return this.sat_timeout; }
			set { this.sat_timeout = value; }
		}
		public int SatTargetLostTimeout
		{
			get{return this.sattargetlost_timeout;}
			set{this.sattargetlost_timeout = value;}
		}

		/// <summary>
		/// Turning the cache off disposes it and drops it. Turning it on creates a new empty cache.
		/// </summary>
		public bool UseCache
		{
			get { return (this.vesselcache != null); }
			set
			{
				if (value && this.vesselcache == null)
				{
					this.vesselcache = new VesselCache();
				}
				else if (!value && this.vesselcache != null)
				{
					this.vesselcache.Dispose();
					this.vesselcache = null;
				}
			}
		}

		/// <summary>
		/// This only saves the cache. The data source stays attached and the table is kept.
		/// </summary>
		public void Dispose()
		{
			if (this.vesselcache != null)
				this.vesselcache.SaveCache();
		}


		/// <summary>
		/// Copies the values without taking the lock, unlike the Values override below.
		/// </summary>
		public System.Collections.ICollection NonLockValues
		{
			get
			{
				return new ArrayList(base.Values);
			}
		}
		public override System.Collections.ICollection Values
		{
			get
			{
				System.Collections.ICollection values;
				lock (this)
				{
					values = new ArrayList(base.Values);
				}

				return values;
			}
		}

	}
}

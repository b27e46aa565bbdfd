using System;
using System.Collections;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;
using Taltezo.Services.Ais;

namespace Taltezo.Services.Ais.Targets
{
		/// <summary>
		/// Represents a base station
		/// </summary>
		public class BaseStation : AISObject
		{
			#region --- Fields ---
			/// <summary>
			/// Null until the first message 4 arrives; position, time, device, accuracy, RAIM and
			/// the tooltip all read as empty while it is null.
			/// </summary>
			private VdlMsg4 msg4;           // AIS message 4
			private Queue alarms;            // AIS alarm queue
			/// <summary>
			/// Returned by MMSI only while msg4 is null; once a message 4 is set, its MMSI wins.
			/// </summary>
			private uint tempmmsi;           // MMSI, if Msg4 isn't available

      #region added fields for AtoN support
      /// <summary>
      /// Static, so the timeout applies to every base station at once, in seconds of message age.
      /// </summary>
      public static double BSTimeOut
      {
        get { return max_time; }
        set { max_time = value; }
      }

      /// <summary>
      /// Static, so one lock is shared by every base station instance.
      /// </summary>
      private static readonly object _alarmLock = new object ();

      /// <summary>
      /// The queue is trimmed by one entry per AddAlarm call once it holds more than this.
      /// </summary>
      private const int MAX_ALARMS = 20; // max 20 alarms in each base station
      private string name;
      /// <summary>
      /// Set when the last alarm sentence had an empty alarm field; HasActiveAlarms then reports no
      /// queued alarms.
      /// </summary>
      private bool emptyalarm;

      private AISPSTXMessage infoBS1;  // PSTX message for 1th BS
      private AISPSTXMessage infoBS2;  // PSTX message for 2nd BS

      private ArrayList overlapping; // detection status for each aton
      private Hashtable atons; // part of the aton range for this base station
      private Hashtable aton_timestamps; // time stamps for atons
      private static double max_time = 15; // in seconds (age of last message)
      #endregion

      #endregion

      #region --- Construction ---
			public BaseStation() 
			{
				msg4 = null;
				alarms = new Queue();       // no alarms initialy
				tempmmsi = 0;               // N/A
        name = "AIS Base Station";  // default name
			}
			#endregion

      /// <summary>
      /// One queued alarm or text message, plus how often an identical one was seen and when it was
      /// last seen.
      /// </summary>
      public class AlarmListEntry
      {
        public AlarmListEntry(object item)
        {
          this.entry = item;
          this.count = 1;
          this.ts = Taltezo.Services.Conversion.GPSTime.UtcNow;
        }

        private int count;
        private DateTime ts;
        private object entry;

        /// <summary>
        /// Identical means same time, active and acknowledged flags and alarm ID; a change in any
        /// of them makes a new entry.
        /// </summary>
        public bool Equals(AISAlarmMessage alm)
        {
          AISAlarmMessage entryalarm = this.entry as AISAlarmMessage;
          if (entryalarm != null)
          {
            if (alm.Time.Equals(entryalarm.Time) &&
              alm.Active == entryalarm.Active &&
              alm.Acknowledged == entryalarm.Acknowledged &&
              alm.AlarmID == entryalarm.AlarmID)
              return true;        
          }
          return false;
        }

        /// <summary>
        /// Text messages match on message ID and exact text only.
        /// </summary>
        public bool Equals(AISTextMessage msg)
        {
          AISTextMessage entrymsg = this.entry as AISTextMessage;
          if (entrymsg != null)
          {
            if (msg.MessageID == entrymsg.MessageID &&
              msg.Text.Equals(entrymsg.Text))
              return true;
          }
          return false;
        }

        public bool IsAlarm
        {
          get { return this.entry is AISAlarmMessage; }
        }

        public bool IsMessage
        {
          get { return this.entry is AISTextMessage; }
        }

        public object Entry
        {
          get { return this.entry; }
          set { this.entry = value; }
        }

        /// <summary>
        /// A repeat does not add a queue entry; it only counts and refreshes the time stamp.
        /// </summary>
        public void Increment()
        {
          this.count++;
          this.ts = Taltezo.Services.Conversion.GPSTime.UtcNow;
        }

        public int Count
        {
          get { return this.count; }
        }

        public DateTime TimeStampLastMessage
        {
          get { return this.ts; }
        }
      }

      #region --- StxPSTX Extensions ---
      public AISPSTXMessage StxInfo1
      {
        get { return this.infoBS1; }
      }

      public AISPSTXMessage StxInfo2
      {
        get { return this.infoBS2; }
      }

      #endregion

      #region --- Properties ---
      /// <summary>
      /// Gets/sets AIS Message 4, the transponders general information about presence and position
      /// </summary>
			public VdlMsg4 Message4
			{
				get { return msg4; }
				set 
				{
					msg4 = value;
					// Receiving message 4 keeps the station from timing out.
					UpdateTS();
				} 
			}

			/// <summary>
			/// MMSI, the unique identifier for an AIS transponder
			/// </summary>
			public override uint MMSI
			{
				get
				{
					return (msg4 != null) ? msg4.MMSI : tempmmsi;
				}
				set
				{
					tempmmsi = value;				
				}
			}

			/// <summary>
			/// Longitude of the AIS base station. Position is taken from AIS message 4
			/// </summary>
			public string Longitude(bool minutes)
			{
				if (msg4 != null && Geog.IsValid(msg4.Position))
				{
					return PositionToString(msg4.Position.Longitude, true, minutes);
				}
				else return "";
			}
			
			/// <summary>
			/// Latitude of the AIS base station. Position is taken from AIS message 4
			/// </summary>
			public string Latitude(bool minutes)
			{
				if (msg4 != null && Geog.IsValid(msg4.Position))
				{
					return PositionToString(msg4.Position.Latitude, false, minutes);
				}
				else return "";
			}

			/// <summary>
			/// Base station time from AIS message 4
			/// </summary>
			public string BaseStationTime
			{
				get
				{
					if (msg4 != null)
					{
            // A time before 1980 is shown as "-" rather than as a date.
            if (msg4.TimeStamp.Year < 1980)
              return "-";
            else 
              return msg4.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss");
					}
					else return "";
				}
			}

			/// <summary>
			/// Positioning device type as stated in AIS message 4
			/// </summary>
			public string PositioningDevice
			{
				get
				{
					if (msg4 != null)
					{
						return FixDeviceToString(msg4.FixDevice);
					}
					else return "";
				}
			}

			/// <summary>
			/// Accuracy as stated in AIS message 4
			/// </summary>
			public string Accuracy
			{
				get
				{
					if (msg4 != null)
					{
						return AccuracyToString(msg4.Accuracy);
					}
					else return "";
				}
			}

			/// <summary>
			/// RAIM as stated in AIS message 4
			/// </summary>
			public string RAIM
			{
				get
				{
					if (msg4 != null)
					{
						return RAIMToString(msg4.RAIM);
					}
					else return "";
				}
			}

		

			/*
			 * Simulate a "position message timeout" on this base station. We assume that
			 * transponders are only visible for a few seconds after they last
			 * transmitted a position message.
			 */
			public override bool TimedOut
			{
				get
				{
          // Exactly max_time seconds still counts as alive.
          if (base.AgeOfLastMessage <= BaseStation.max_time)
            return false;
          return true;
				}
			}

			/// <summary>
			/// Position of base station (from message 4)
			/// </summary>
			public virtual Geog Position
			{
				get
				{
					if (msg4 != null) 
						return msg4.Position;
					return null;
				}
			}
			#endregion

			#region --- Public Methods ---
			/// <summary>
			/// Adds a status message.
			/// </summary>
			/// <param name="s">Status message from base station.</param>
			/// <param name="unit">Unit the status message came from.</param>
			public void AddStxInfo(NmeaSentence s, PssInfo.PssUnit unit)
			{
			  if (AISPSTXMessage.IsInfoMessage(s))
			  {
			    switch (unit)
			    {
			      case PssInfo.PssUnit.BST1:
			        if (this.infoBS1 == null)
			          this.infoBS1 = new AISPSTXMessage(s);
			        else
			          this.infoBS1.Sentence = s;
			        break;

			      case PssInfo.PssUnit.BST2:
			        if (this.infoBS2 == null)
			          this.infoBS2 = new AISPSTXMessage(s);
			        else
			          this.infoBS2.Sentence = s;
			        break;
			    }
			  }
				// Refreshes the age even when the sentence is not an info message or the unit is
				// neither BST1 nor BST2.
				this.UpdateTS();
			}
      
      /// <summary>
      /// Adds a alarm to list.
      /// </summary>
      /// <param name="s"></param>
      public void AddAlarm(NmeaSentence s)
      {
        if (s == null)
          return;
        bool match_found = false;

        if (AISAlarmMessage.IsAlarmMessage(s))  // all modems in the old BS will send alarm no 1026 if no alarm message are available
        {
          this.emptyalarm = false;
 
          // An alarm sentence with an empty sixth field means "no alarms": nothing is queued and
          // the empty flag is raised.
          if (s[5].Equals(""))
          {
            // no alarms found - do nothing
            this.emptyalarm = true;
            return;
          }
          
          AISAlarmMessage alarm = new AISAlarmMessage(s);
          if (alarm != null)
          {
            lock (_alarmLock)
            {
              #region --- Add alarm ---
              // Scans for an identical entry so repeats bump the counter instead of filling the
              // queue.
              foreach (AlarmListEntry item in this.AlarmList)
              {
                if (item.IsAlarm)
                {
                  if (item.Equals(alarm))
                  {
                    item.Increment();
                    match_found = true; // alarm entry
                    break;
                  }
                }
              }
              #endregion
              // ignore the alarm if it is duplicate only update the time stamp
              if (!match_found)
                this.alarms.Enqueue(new AlarmListEntry(alarm));

            }// end of lock _alarmLock
          }
        }
        else if (AISTextMessage.IsTextMessage(s))
        {
          AISTextMessage msg = new AISTextMessage(s);
          if (msg != null)
          lock (_alarmLock)
          {
            match_found = false;
            #region --- Add message ---
            foreach (AlarmListEntry item in this.AlarmList)
            {
              if (item.IsMessage)
              {
                if (item.Equals(msg))
                {
                  item.Increment();
                  match_found = true; // alarm entry
                }
              }
            }
            #endregion
            // ignore the alarm if it is duplicate only update the time stamp
            if (!match_found)
              this.alarms.Enqueue(new AlarmListEntry(msg));

          }
        }
       
        // Only one entry is dropped per call, the oldest, so the queue settles at MAX_ALARMS + 1
        // at most before trimming.
        lock (_alarmLock)
        if (this.alarms.Count > MAX_ALARMS)
          this.alarms.Dequeue();          // keep max MAX_ALARM alarms

        // Any sentence passed in, even an unrecognised one, refreshes the station age.
        UpdateTS();
      }
      #endregion

      #region --- Properties ---
      public Queue AlarmList
      {
        get { return this.alarms; }
      }

      public override string ToolTipText
      {
        get 
        {
          if (this.msg4 != null)
            return this.MMSI + " " + this.name 
              + "\r\nAlarms: " + (this.HasUnacknowledgedAlarms ? "Yes" : "No")
              + "\r\nTimed out: " + (this.TimedOut ? "Yes" : "No")
              + "\r\nAccuracy: " + this.Accuracy
              + "\r\nLast message: " + this.Message4.TimeStamp.ToLongTimeString();
          else 
            return "";        
        }
      }

      public bool HasActiveAlarms
      {
        get 
        {
          // Status from the PSTX info messages of either unit overrides the queued alarms.
          if (this.infoBS1 != null)
          {
            if (this.infoBS1.ActiveAlarms.Count > 0)
              return true;
          }

          if (this.infoBS2 != null)
          {
            if (this.infoBS2.ActiveAlarms.Count > 0)
              return true;
          }
          
          if (this.emptyalarm)
            return false;
          
          if (this.alarms == null)
            return false;

          Hashtable activeAlarms = new Hashtable ();
          if (this.alarms != null)
          {
            AISAlarmMessage alarm;

            // Walks the queue oldest first: an active entry adds its ID if absent, any other entry
            // for that ID removes it, so an active alarm followed by its cleared report leaves
            // nothing.
            lock (_alarmLock)
            {
              foreach (AlarmListEntry alarmItem in this.alarms)
              {
                alarm = alarmItem.Entry as AISAlarmMessage;
                if (alarm != null)
                {
                  #region Active / Inactive Alarm
                  if (alarm.Active)
                  {
                    activeAlarms[alarm.AlarmID] = alarm;
                  }
                  else
                  { // remove inactive alarms - check the current alarm against all previous
                    // alarms for the base station - if active alarm is found remove the alarm
                    // from the list.
                    activeAlarms.Remove (alarm.AlarmID);
                  }
                  #endregion
                }
              }
            }
          }

          if (activeAlarms.Count > 0)
            return true;

          return false;        
        }
      }

      public bool HasUnacknowledgedAlarms
      {
        get 
        {
          // return true if unacknowledged alarms are present
          if (this.alarms==null)
            return false;

          Hashtable unacknowldegedAlarms = new Hashtable ();

          AISAlarmMessage alarm;
          lock (_alarmLock)
          {
            // Same walk as HasActiveAlarms, keyed on the acknowledged flag instead of the active
            // flag.
            foreach (AlarmListEntry alarmItem in this.alarms)
            {
              alarm = alarmItem.Entry as AISAlarmMessage;
              if (alarm != null)
              {
                #region Acknowledged / Unacknowledged Alarms;
                if (!alarm.Acknowledged)
                {
                  unacknowldegedAlarms[alarm.AlarmID] = alarm;
                }
                else
                { // remove acknowledged alarms - check the current alarm against all previous
                  // alarms for the base station - if a unacknowledged alarm is found remove the alarm
                  // from the list.
                  unacknowldegedAlarms.Remove (alarm.AlarmID);
                }
                #endregion
              }
            }
          }

          if (unacknowldegedAlarms.Count > 0)
            return true;

          return false;        
        }
      }

      public string Name
      {
        get { return name; }
        set { name = value; }
      }

      public ICollection OverlappingBaseStations
      {
        get { return this.overlapping; }
      }
      
      /// <summary>
			/// Adds a overlapping base station. If the station is already added nothing happens.
			/// </summary>
			/// <param name="other">Overlapping base station</param>
			public void AddOverlappingBaseStation(BaseStation other)
			{
        if (this.overlapping == null)
          overlapping = new ArrayList();

        // Duplicates are ignored by reference equality of the station object.
        if (!this.overlapping.Contains(other))
          this.overlapping.Add(other);
			}

			public void RemoveOverlappingBaseStations()
			{
        if (this.overlapping != null)
          this.overlapping.Clear();
			}

      /// <summary>
      /// AtoNs are keyed by name; one without a name is ignored. A known name keeps its first
      /// object and only refreshes its time stamp.
      /// </summary>
      public void AddAton(AtoN newaton)
      {
        if (this.atons == null)
          this.atons = new Hashtable ();

        if (this.aton_timestamps == null)
          this.aton_timestamps = new Hashtable ();

        if (!string.IsNullOrEmpty (newaton.Name))
        {
          if (!this.atons.ContainsKey (newaton.Name))
            this.atons.Add (newaton.Name, newaton);

          this.aton_timestamps [newaton.Name] = DateTime.Now;
        }
      }

      public bool HasVirtualAtons
      {
        get { return (this.atons != null) && (this.atons.Count > 0); }
      }

      public ICollection AtoNs
      {
        // Throws while no AtoN has been added, because the table is still null; check
        // HasVirtualAtons first.
        get { return this.atons.Values; }
      }

      public void RemoveExpiredAtoNs()
      {
        if (this.atons == null || this.atons.Count == 0)
          return;

        // Expired names are collected first because removing from a Hashtable while enumerating
        // its keys throws.
        ArrayList expired_atons = new ArrayList ();

        foreach (string s in this.aton_timestamps.Keys)
        {
          DateTime ts = (DateTime)this.aton_timestamps [s];
          TimeSpan diff = DateTime.Now - ts;

          // aton timeout after three minutes 
          if (diff.TotalSeconds > 180)
            expired_atons.Add (s);
        }

        foreach (string s in expired_atons)
        {
          this.aton_timestamps.Remove (s);
          this.atons.Remove (s);
        }
      }
      
      #endregion
		}
}

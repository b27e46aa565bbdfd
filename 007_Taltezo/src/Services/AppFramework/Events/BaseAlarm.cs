/*
 * An abstract alarm entry whose Active and Acknowledged flags live in the State bit field. Update
 * merges another entry into this one. On the first call, while Key is null, it copies that entry's
 * fields. After that it applies activation, acknowledgement and counter differences locally and
 * returns the combined change flags. SetState and Acknowledge raise StateChanged themselves, and
 * RaiseChangeEvent raises it for a flag set the caller supplies. Sorting puts larger severities
 * first, then orders by key, source and message, and Equals is defined through that same ordering.
 * TaltezoHMIAlarm builds its key from an id and a time, and it clones itself by updating an empty
 * instance.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;

namespace Taltezo.Services.AppFramework.Events
{
	/// <summary>
	/// Serializable class representing a Taltezo HMI alarm. 
	/// </summary>
	[Serializable]
	public abstract class BaseAlarm : IAlarmEntry, IComparable<IAlarmEntry>, IEquatable<IAlarmEntry>, ICloneable
	{
		#region IAlarmEntry Members

		public abstract bool IsValid { get; }

		public abstract object Clone();

		/// <summary>
		/// The add and remove accessors are marked Synchronized, so subscribing and unsubscribing
		/// lock on this instance.
		/// </summary>
		public event EventHandler<EventChangedArgs> StateChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { stateChanged += value; }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { stateChanged -= value; }
		}

		/// <summary>
		/// Returns flags rather than raising them. A first fill (Key null) reports New and resets
		/// ActivationCounter to 0 instead of copying it. Later calls can combine flags, for example
		/// Activation | Count.
		/// </summary>
		public virtual EventStateChange Update(IAlarmEntry ae)
		{
			EventStateChange eventStateChange = EventStateChange.NoChange;

			if (Key == null)
			{
				eventStateChange |= EventStateChange.New;
				ActivationCounter = 0;
				Key = ae.Key;
				Severity = ae.Severity;
				AutoAck = ae.AutoAck;
				State = ae.State;

				Stateless = ae.Stateless;
				AcknowledgedBy = ae.AcknowledgedBy;
				AcknowledgedTime = ae.AcknowledgedTime;

				AlarmSenderID = ae.AlarmSenderID;
				AlarmSenderIP = ae.AlarmSenderIP;
				AlarmUIMessage = ae.AlarmUIMessage;

				AutoAck = ae.AutoAck;
				Message = ae.Message;
				Source = ae.Source;

				TimeTag = ae.TimeTag;
			}
			else
			{
				if (IsActive != ae.IsActive)
				{
					eventStateChange |= EventStateChange.Activation;

					// Only use local time when receiving remote event active state changes
					SetState(ae.IsActive);
				}

				// The flag is reported even when only the local entry is acknowledged, but
				// Acknowledge then returns false and leaves State as it was. The acknowledger
				// recorded is the local user name and the current time, not the values from ae.
				if (IsAcknowledged != ae.IsAcknowledged)
				{
					// Acknowledge with local time
					eventStateChange |= EventStateChange.Acknowledge;
					Acknowledge(Environment.UserName);
				}

				if (ActivationCounter != ae.ActivationCounter)
				{
					eventStateChange |= EventStateChange.Count;
					ActivationCounter = ae.ActivationCounter;
				}
			}

			// Overwrites LastChange on every call, even when nothing changed, including the
			// ack_time that Acknowledge has just set.
			LastChange = GPSTime.UtcNow;

			return eventStateChange;
		}

		/// <summary>
		/// Filters out the two flags that mean nothing happened, so subscribers only ever see real
		/// changes.
		/// </summary>
		public void RaiseChangeEvent(EventStateChange change)
		{
			if (change == EventStateChange.NoChange || change == EventStateChange.Failed)
			{
				return;
			}

			OnStateChanged(new EventChangedArgs() { Change = change });
		}

		public EventState State { get; protected set; }

		public string AcknowledgedBy { get; protected set; }

		public DateTime? LastChange { get; protected set; }

		public virtual bool Acknowledge()
		{
			return Acknowledge("", GPSTime.UtcNow);
		}

		/// <summary>
		/// Acknowledgement only goes one way: once the Acknowledged bit is set, further calls
		/// return false and change nothing. This method never clears the bit.
		/// </summary>
		public virtual bool Acknowledge(string acked_by, DateTime ack_time)
		{
			if (!IsAcknowledged)
			{
				AcknowledgedBy = acked_by;
				AcknowledgedTime = ack_time;
				LastChange = ack_time;

				State = State | EventState.Acknowledged;

				OnStateChanged(new EventChangedArgs() { Change = EventStateChange.Acknowledge });

				return true;
			}
			else
			{
				return false;
			}
		}

		public virtual bool Acknowledge(string acknowledged_by)
		{
			return Acknowledge(acknowledged_by, GPSTime.UtcNow);
		}

		/// <summary>
		/// Only flips the Active bit and keeps Acknowledged as it is. The event fires only on a
		/// real transition.
		/// </summary>
		public virtual void SetState(bool active)
		{
			if (IsActive != active)
			{
				EventStateChange change = EventStateChange.Activation;
				if (active)
				{
					State = State | EventState.Active;
				}
				else
				{
					State = State & ~EventState.Active;
				}

				OnStateChanged(new EventChangedArgs() { Change = change });
			}
		}

		/// <summary>
		/// LastChange is written before SetState raises the event, so handlers see the new time. A
		/// call with no transition leaves LastChange unchanged.
		/// </summary>
		public virtual void SetState(bool active, DateTime change_time)
		{
			if (IsActive != active)
			{
				LastChange = change_time;
				SetState(active);
			}
		}

		public DateTime? AcknowledgedTime { get; protected set; }

		public bool IsAcknowledged
		{
			get { return ((State & EventState.Acknowledged)) != 0; }
		}

		public virtual bool IsActive
		{
			get { return ((State & EventState.Active)) != 0; }
		}

		public IAlarmEntryKey Key { get; protected set; }

		/// <summary>
		/// Stays null until a key is assigned by the constructor or by the first Update.
		/// </summary>
		public IComparable ID
		{
			get
			{
				if (Key == null)
				{
					return null;
				}
				else
				{
					return Key.ID;
				}
			}
		}

		public Int32 ActivationCounter { get; set; }

		public EventSeverity Severity { get; protected set; }

		public Boolean Stateless { get; protected set; }

		public Boolean AutoAck { get; protected set; }

		public virtual DateTime? TimeTag { get; protected set; }

		public string Message
		{
			get { return _message; }
			protected set { _message = value; }
		}

		public string AlarmUIMessage { get; protected set; }

		public DateTime AlarmMessageRecivedDateTime { get; protected set; }

		public Int32? AlarmSenderID { get; protected set; }

		public String AlarmSenderIP { get; protected set; }

		public string Source { get; protected set; }

		#endregion

		#region IComparable<IEvent> Members

		/// <summary>
		/// Negating the severity comparison puts larger severity values first. Ties fall through to
		/// the key, then Source, then Message. A null other always sorts after this entry, because
		/// the method returns -1.
		/// </summary>
		public int CompareTo(IAlarmEntry other)
		{
			if (other != null)
			{
				EventSeverity other_severity = other.Severity;

				// Negative number because we always want identical repeated events first
				int result = -Severity.CompareTo(other_severity);

				if (result == 0)
				{
					result = Key.CompareTo(other.Key);
					if (result == 0)
					{
						result = Source.CompareTo(other.Source);
						if (result == 0)
						{
							result = Message.CompareTo(other.Message);
						}
					}
				}
				else
				{
					return result;
				}

				return result;
			}
			else
			{
				return -1;
			}
		}

		#endregion

		/// <summary>
		/// The event publisher
		/// </summary>
		EventHandler<EventChangedArgs> stateChanged;

		/// <summary>
		/// Handlers run synchronously on the caller's thread, inside whatever method changed the
		/// state.
		/// </summary>
		protected void OnStateChanged(EventChangedArgs e)
		{
			// Check that we have a listener event
			if (this.stateChanged != null)
			{
				// Call the event
				this.stateChanged(this, e);
			}
		}

        #region IEquatable<IEvent> Members

        /// <summary>
        /// Two alarms with the same severity, key, source and message count as equal whatever their
        /// State is.
        /// </summary>
        public virtual bool Equals(IAlarmEntry other)
        {
            return CompareTo(other)==0;
        }

        #endregion

        protected BaseAlarm()
		{
		}

		private string _message;

	}


	/// <summary>
	/// HMI alarm class
	/// </summary>
	public class TaltezoHMIAlarm : BaseAlarm
	{
		public TaltezoHMIAlarm() { }

		/// <summary>
		/// This shortcut defaults active, acknowledgeRequired and stateless to true.
		/// </summary>
		public TaltezoHMIAlarm(Int32 id, EventSeverity severity, DateTime time, String source, String message)
            : this(id, severity, time, true, true, true, source, message)
		{ }

		public TaltezoHMIAlarm(int id, EventSeverity severity, DateTime time, bool active, bool acknowledgeRequired, bool stateless, string source, string message)
            : this(id, severity, time, active, acknowledgeRequired, stateless, source, message, false)
        {
        }

        /// <summary>
        /// State starts at zero, so passing active=false causes no transition and no event. AutoAck
        /// follows acknowledgeRequired only for Alarm and Warning; a Warning with
        /// acknowledgeRequired=true gets AutoAck=false, and every other severity gets true.
        /// </summary>
        public TaltezoHMIAlarm(int id, EventSeverity severity, DateTime time, bool active, bool acknowledgeRequired, bool stateless, string source, string message, bool sendToNavEngine)
        {
            this.Key = new TaltezoHMIAlarmKey(id, time);
            this.Severity = severity;
            this.SetState(active, time);
            this.Source = source;
            this.Message = message;
            this.TimeTag = time;

            if (severity == EventSeverity.Alarm || severity == EventSeverity.Warning)
            {
                this.AutoAck = !acknowledgeRequired;
            }
            else
            {
                this.AutoAck = true;
            }
            this.Stateless = stateless;
            this.LastChange = time;

			this.SendToNavEngine = sendToNavEngine;
        }

		public bool SendToNavEngine { get; set; }

        #region IAlarmEntry Members

        public override bool IsValid
        {
            // Requires a TaltezoHMIAlarmKey, so a parameterless instance stays invalid until
            // Update fills it.
            get { return this.Key != null && this.Key is TaltezoHMIAlarmKey; }
        }

		/// <summary>
		/// The empty instance has a null Key, so Update copies everything. ActivationCounter still
		/// becomes 0, SendToNavEngine stays false, and subscribers are not carried over.
		/// </summary>
		public override object Clone()
		{
		    TaltezoHMIAlarm alarm = new TaltezoHMIAlarm();
			alarm.Update(this);

			return alarm;
		}

        #endregion
    }

}

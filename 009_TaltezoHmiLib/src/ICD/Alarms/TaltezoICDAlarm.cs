using System;
using System.Globalization;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;
using Taltezo.Services.Network;

namespace Taltezo.HmiLib.ICD.Alarms
{
    /// <summary>
    /// Alarm entry built from vendor proprietary NMEA sentences (live EVT or EVTHIST history). It
    /// has no key until the first accepted Update, and while keyless it counts as new.
    /// </summary>
    public class TaltezoICDAlarm : BaseAlarm
    {
        /// <summary>
        /// A colon at index 25 or later is read as part of the message text rather than as the end
        /// of a source prefix.
        /// </summary>
        const int MAX_SOURCE_LEN = 25;
        const string VALID_SEVERITY_CODES = "EAWI";

        /// <summary>
        /// ICD AlarmEntry constructor
        /// </summary>
        public TaltezoICDAlarm()
        {
        }


        /// <summary>
        /// Clone this alarm
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Clone copies every field through the base Update, so the copy keeps the same key and
            // is not new.
            TaltezoICDAlarm a = new TaltezoICDAlarm();
            a.Update(this);
            return a;
        }

        /// <summary>
        /// Get Timetag from ICD sentence
        /// </summary>
        /// <param name="icd_timetag"></param>
        /// <param name="new_tt"></param>
        /// <returns></returns>
        bool GetTimeTag(string icd_timetag, out DateTime? new_tt)
        {
            new_tt = null;
            uint tt;

            if (!UInt32.TryParse(icd_timetag, NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.NumberFormat, out tt))
            {
                // Ignore
                return false;
            }

            // The time tag counts whole seconds from the GPS reference time. For example, 3600
            // gives one hour after GPSTime.UTCRefTime. A negative or non-numeric value fails the
            // unsigned parse and leaves the tag null.
            DateTime icd_time = GPSTime.UTCRefTime; // From GPS-Time (UTC)
            new_tt = icd_time.AddSeconds(tt);
            return true;
        }


        /// <summary>
        /// Get sender IP
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        bool GetSourceAddress(string addr)
        {
            if (!String.IsNullOrEmpty(addr))
            {
                // History sentences keep whatever address text they carry. Live sentences must
                // hold a valid IP or the sender stays unchanged.
                if (!FromHistory && !IPAddressUtil.IsValid(addr))
                    return false;

                AlarmSenderIP = addr;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Getsequence numer of sentence
        /// </summary>
        /// <param name="seq"></param>
        /// <returns></returns>
        bool GetSequence(string seq)
        {
            if (!String.IsNullOrEmpty(seq))
            {
                int s;

                if (Int32.TryParse(seq, NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.NumberFormat, out s))
                {
                    // Only the last digit is kept. For example, -37 becomes 7. Text that is not
                    // numeric becomes 0, but it still counts as a sequence.
                    s = Math.Abs(s) % 10; // Sequence number is a digit 0-9
                }
                else
                {
                    s = 0;
                }
                SequenceNo = s;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Get alarm ID from ICD sentence
        /// </summary>
        /// <param name="tt_str"></param>
        /// <param name="id_str"></param>
        /// <param name="inst_str"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        bool GetID(string tt_str, string id_str, string inst_str, out TaltezoICDAlarmKey id)
        {
            id = TaltezoICDAlarmKey.Parse(tt_str, id_str, inst_str);

            if (id == null)
                return false;

            // Once the alarm has a key, a sentence for a different alarm is rejected instead of
            // renaming this entry.
            if (!IsNew && !Key.Equals(id))
                return false;

            return true;
        }

        /// <summary>
        /// Get severity
        /// </summary>
        /// <param name="sev_str"></param>
        /// <returns></returns>
        bool GetSeverity(string sev_str)
        {
            EventSeverity new_severity = EventSeverity.Unknown;

            // An empty string fails the length test, so indexing it below is safe.
            // Only a single letter from EAWI gets through.
            if (sev_str.Length != 1 || !VALID_SEVERITY_CODES.Contains(sev_str))
            {
                return false;
            }

            switch (sev_str[0])
            {
                case 'E':
                    new_severity = EventSeverity.Emergency;
                    break;
                case 'A':
                    new_severity = EventSeverity.Alarm;
                    break;
                case 'W':
                    new_severity = EventSeverity.Warning;
                    break;
                case 'I':
                    new_severity = EventSeverity.Info;
                    break;
            }

            // Severity is fixed by the first sentence. Any later sentence with another severity is
            // rejected.
            if (IsNew)
            {
                Severity = new_severity;
            }

            if (Severity != new_severity)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Get state from ICD sentence
        /// 
        /// NB: this override extends base for Stateless alarms.
        /// </summary>
        /// <param name="state_str"></param>
        /// <param name="new_state"></param>
        /// <returns></returns>
        bool GetState(string state_str, out EventState new_state)
        {
            // The new state starts from the current flags, so flags other than Condition and
            // Acknowledged carry over unchanged.
            new_state = State;
            int state;

            // Must be digit/enum value
            if (!Int32.TryParse(state_str, NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.NumberFormat, out state))
            {
                return false;
            }

            switch (state)
            {
                case 0: // Alarm active, not acknowledged
                    Stateless = false;
                    new_state |= EventState.Active;
                    new_state &= ~EventState.Acknowledged;
                    break;
                case 1: // Alarm active, acknowledged
                    Stateless = false;
                    new_state |= EventState.Active;
                    new_state |= EventState.Acknowledged;
                    break;
                case 2: // Alarm passive, not acknowledged
                    Stateless = false;
                    new_state &= ~EventState.Active;
                    new_state &= ~EventState.Acknowledged;
                    break;
                case 3: // Alarm passive, acknowledged
                    Stateless = false;
                    new_state &= ~EventState.Active;
                    new_state |= EventState.Acknowledged;
                    break;
                // Codes 4 and 5 mark the alarm stateless. Active is always cleared for them,
                // and IsActive then depends on acknowledgement.
                case 4: // Stateless: Not applicable
                    Stateless = true;
                    new_state &= ~EventState.Acknowledged;
                    new_state &= ~EventState.Active;
                    break;
                case 5: // Stateless: Acknowledged - log only
                    Stateless = true;
                    new_state |= EventState.Acknowledged;
                    new_state &= ~EventState.Active;
                    break;
                default:
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Get autoacknowledge from ICD sentence
        /// </summary>
        /// <param name="auto_str"></param>
        /// <returns></returns>
        bool GetAutoAck(string auto_str)
        {
            int auto = 0;

            // Must be digit/enum value
            if (String.IsNullOrEmpty(auto_str) || !Int32.TryParse(auto_str, NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.NumberFormat, out auto))
            {
                return false;
            }

            if (IsNew)
            {
                // Any nonzero value means auto-acknowledge. Later sentences must agree with the
                // first one.
                AutoAck = (auto != 0);
            }
            else if (AutoAck != (auto != 0))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Get activationCounter from ICD sentence
        /// </summary>
        /// <param name="count_str"></param>
        /// <param name="new_count"></param>
        /// <returns></returns>
        bool GetActivationCounter(string count_str, out int new_count)
        {
            int count = 0;

            // Must be digit/enum value
            if (String.IsNullOrEmpty(count_str) || !Int32.TryParse(count_str, NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.NumberFormat, out count))
            {
                new_count = 0;
            }

            // This overwrites the zero set above, so an unparsable count gives 0 and the method
            // never reports failure.
            new_count = count;

            return true;
        }


        /// <summary>
        /// Get source and message from ICD sentence
        /// </summary>
        /// <param name="message_str"></param>
        /// <returns></returns>
        bool GetMessageAndSource(string message_str)
        {
            string source;
            string message;

            // Separate source and message
            if (message_str.Contains(":") && message_str.IndexOf(':') < MAX_SOURCE_LEN)
            {
                source = message_str.Substring(0, message_str.IndexOf(':'));
                message = message_str.Substring(message_str.IndexOf(':') + 1).Trim();
            }
            else
            {
                // Default is "NavEngine", according to ICD 7.
                source = "NavEngine";
                message = message_str.Trim();
            }

            // Do not check for conformance with the standard, but just display whatever is there.
            // We don't check for max field length...
            if (IsNew)
            {
                Source = source;
                Message = message;
            }
            else if (!Source.Equals(source) || !Message.Equals(message))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// NB: this override extends base for Stateless alarms.
        /// </summary>
        /// <returns></returns>
        public override bool Acknowledge(string acked_by, DateTime ack_time)
        {
            return Acknowledge(acked_by, ack_time, true);
        }

        /// <summary>
        /// Acknowledge, ignoring according to ICD.
        /// </summary>
        /// <param name="acked_by"></param>
        /// <param name="ack_time"></param>
        /// <param name="use_icd">Follow ICD?</param>
        public bool Acknowledge(string acked_by, DateTime ack_time, bool use_icd)
        {
            if (use_icd)
            {
                // With use_icd the state flags are left untouched, and only who and when are
                // recorded. Acknowledged status follows the state field of incoming sentences.
                AcknowledgedBy = acked_by;
                AcknowledgedTime = ack_time;
                LastChange = ack_time;
                return true;
            }

            return base.Acknowledge(acked_by, ack_time);
        }


        /// <summary>
        /// Update from ICD sentence.
        /// </summary>
        /// <param name="sentence"></param>
        public EventStateChange Update(NmeaSentence sentence)
        {
            EventStateChange changed = 0;

            try
            {
                // Check mandatory stuff first
                switch (ValidateSentence(sentence))
                {
                    case TaltezoICDAlarmValidate.Invalid:
                        return EventStateChange.Failed;
                    case TaltezoICDAlarmValidate.Empty:
                        return EventStateChange.NoChange;
                }

                // History sentences carry two extra fields. Every field index below is shifted by
                // 2 for them.
                FromHistory = sentence[2].Equals("EVTHIST", StringComparison.InvariantCultureIgnoreCase);

                // Alarm ID fields
                TaltezoICDAlarmKey new_key;

                // Fix the state first, and change to other field information later.
                EventState new_state;

                int new_count;

                // If all fields from index 5 on are empty, the sentence is accepted but changes
                // nothing.
                int i = 5; // Start of extended fields
                for (; i < sentence.FieldCount; ++i)
                {
                    if (sentence[i].Length > 0) { break; }
                }
                if (i == sentence.FieldCount)
                {
                    // Extended fields empty, ignore
                    return EventStateChange.NoChange;
                }

                // Optional sequence number, to handle out-of-order sentences.
                GetSequence(sentence[1]);

                // All right - collect the rest of the information
                int hist_offset = FromHistory ? 2 : 0;

                // The individual field parsers set properties as they succeed. If a later check
                // fails, fields written earlier in this call stay set, though no key is assigned
                // yet.
                GetSourceAddress(sentence[4 + hist_offset]);

                if (!GetID(sentence[3 + hist_offset],
                            sentence[5 + hist_offset],
                            sentence[6 + hist_offset],
                            out new_key))
                {
                    return EventStateChange.Failed;
                }


                if (!GetSeverity(sentence[7 + hist_offset]))
                {
                    return EventStateChange.Failed;
                }

                if (!GetState(sentence[8 + hist_offset], out new_state))
                {
                    return EventStateChange.Failed;
                }

                if (!GetActivationCounter(sentence[9 + hist_offset], out new_count))
                {
                    return EventStateChange.Failed;
                }

                if (!GetAutoAck(sentence[10 + hist_offset]))
                {
                    return EventStateChange.Failed;
                }

                if (!GetMessageAndSource(sentence[11 + hist_offset]))
                {
                    return EventStateChange.Failed;
                }

                // Operating modes...
                if (IsNew)
                {
                    changed |= EventStateChange.New;
                    // State must be assigned before IsAcknowledged is read on the next line,
                    // because that check reflects the new state.
                    State = new_state;
                    ActivationCounter = new_count;
                    TimeTag = new_key.TimeTag; // Make the ID time tag our time tag
                    if (IsAcknowledged) // Well, an autoacknowledged alarm MAY come as ack:ed...?
                    {
                        AcknowledgedBy = AutoAck ? "Automatic" : "Operator";
                        AcknowledgedTime = GPSTime.UtcNow;
                    }
                }
                else
                {
                    // Check activation counter.
                    if (ActivationCounter != new_count)
                    {
                        changed |= EventStateChange.Count;
                        // The stored counter is capped at 99, but the comparison above uses the
                        // raw value. A count above 99 therefore reports a change on every
                        // sentence.
                        ActivationCounter = Math.Min(new_count, 99);
                    }

                    // Allow transition to active even if already active.
                    // Detect changes over time with the timetag.
                    if ((new_state & EventState.Active) != (State & EventState.Active))
                    {
                        // New activation
                        changed |= EventStateChange.Activation;
                    }
                    else
                    {
                        changed &= ~EventStateChange.Activation;
                    }

                    if ((new_state & EventState.Acknowledged) != (State & EventState.Acknowledged))
                    {
                        // Changed acknowledge status (automatically or not)
                        changed |= EventStateChange.Acknowledge;
                        // Acknowledgement detail is filled in only if none was recorded yet. An
                        // earlier operator acknowledgement is kept.
                        if (AcknowledgedTime == null)
                        {
                            AcknowledgedBy = "Automatic";
                            AcknowledgedTime = GPSTime.UtcNow;
                        }
                    }
                    else
                    {
                        changed &= ~EventStateChange.Acknowledge;
                    }

                    State = new_state;

                    // A different key time tag means a new occurrence of the same alarm. It is
                    // flagged as Restored, although TimeTag itself is only set for a new alarm.
                    if (TimeTag.Value.Equals(new_key.TimeTag))
                    {
                        changed &= ~EventStateChange.Time;
                    }
                    else
                    {
                        changed |= EventStateChange.Time;
                    }
                }

                // This runs after State is updated, so IsActive and IsAcknowledged reflect the
                // incoming sentence.
                if (AutoAck && !IsActive && (changed & (EventStateChange.New | EventStateChange.Activation)) != 0 && !IsAcknowledged)
                {
                    AcknowledgedBy = "Automatic";
                    AcknowledgedTime = GPSTime.UtcNow;
                    State |= EventState.Acknowledged;
                    // IsNew still holds here because Key is assigned last. Moving the Key
                    // assignment up would change this branch and the ones before it.
                    if (!IsNew) // New activation handled above
                    {
                        changed |= EventStateChange.Acknowledge;
                    }
                }

                if (changed != 0)
                {
                    // Will update for history entries too, since the entrybuffer is assembled at startup,
                    // so the changes are flagged then. No updates later...
                    LastChange = GPSTime.UtcNow;
                }

                // Assigning the key last makes the alarm non-new only after every field has been
                // accepted.
                Key = new_key;
            }
            catch (FormatException)
            {
            }

            return changed;
        }

        /// <summary>
        /// Check if the alarm has been initialized
        /// </summary>
        public bool IsNew
        {
            get
            {
                return !IsValid;
            }
        }

        public override bool IsValid
        {
            get
            {
                return Key != null && Key is TaltezoICDAlarmKey;
            }
        }


        /// <summary>
        /// BaseAlarm extension: For stateless alarms which have been
        /// logged and acknowledged (according to ICD), consider them inactive, and display blue.
        /// </summary>
        public override bool IsActive
        {
            get
            {
                // A stateless alarm stays active until it is acknowledged. After that, only the
                // base rule decides.
                return base.IsActive || (Stateless && !IsAcknowledged);
            }
        }

        public int SequenceNo { get; private set; }
        public bool FromHistory { get; private set; }

        #region Static utility methods

        /// <summary>
        /// Check whole alarm sentence for validity
        /// </summary>
        /// <param name="sentence"></param>
        /// <returns></returns>
        public static TaltezoICDAlarmValidate ValidateSentence(NmeaSentence sentence)
        {
            if (sentence.IsValid && sentence.AddressType == NmeaSentence.AddressTypes.Proprietary && sentence.IsProprietaryFrom("SXN"))
            {
                // Taltezo vendor, event or history sentence
                if (sentence.SentenceFormatter.Equals("I") && sentence[2].Equals("EVT") && sentence.FieldCount == 12 ||
                    sentence.SentenceFormatter.Equals("R") && sentence[2].Equals("EVTHIST") && sentence.FieldCount == 14)
                {
                    TaltezoICDAlarmKey id = TaltezoICDAlarmKey.Parse(sentence);
                    if (id != null)
                    {
                        return TaltezoICDAlarmValidate.OK;
                    }
                    else
                    {
                        return TaltezoICDAlarmValidate.Empty;
                    }
                }
            }

            return TaltezoICDAlarmValidate.Invalid;
        }
        #endregion
    } // class TaltezoICDAlarm
} // namespace Taltezo.HmiLib.ICD.Alarms

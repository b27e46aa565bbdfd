namespace Taltezo.Services.Ais {
    /// <summary>
    /// Holds one vessel's position, motion and display settings, and caches the predicted path and
    /// rotation centre. Setting ReferencePoint, COG, SOG, HDG or ROT clears both caches through
    /// UpdateVars. Track, Dimensions and the colour flags leave the caches as they are.
    /// </summary>
    public class VesselInformation {
        private Taltezo.Services.GeoLib.Geog refpt;
        private Taltezo.Services.GeoLib.Geog[] path;
        private double cog;
        private double sog;
        private double hdg;
        private double rot;
        private AisAntennaReferencePosition rp;
        /// <summary>
        /// Cached rotation centre. Every position or motion change sets it to null, so
        /// RotationCenter reads null until a caller stores a new value after that change.
        /// </summary>
        private Taltezo.Services.GeoLib.Geog center;
        private Taltezo.Services.GeoLib.Geog[] track;
        public Taltezo.Services.GeoLib.Geog ReferencePoint {
            get {
                return refpt;
            }
            set {
                refpt = value;
                UpdateVars();
            }
        }
        public Taltezo.Services.GeoLib.Geog[] Track {
            get {
                return track;
            }
            set {
                track = value;
            }
        }
        /// <summary>
        /// Built lazily and cached until ReferencePoint, COG, SOG, HDG or ROT is set.
        /// </summary>
        public Taltezo.Services.GeoLib.Geog[] PredictedPath {
            get {
                // With no ReferencePoint nothing is built and null is returned. Because path stays
                // null, the next read tries again.
                if (path == null && ReferencePoint != null) {
                    VesselPathPrediction prediction = new VesselPathPrediction();
                    System.Collections.Generic.List<Taltezo.Services.GeoLib.Geog> points = new System.Collections.Generic.List<Taltezo.Services.GeoLib.Geog>();
                    points.Add(ReferencePoint);
                    // A vessel with SOG 0 gets a one-point path holding just the reference point.
                    // Otherwise a point is added at each multiple of PredictionInterval below
                    // MaxPredictionTime. For example, an interval of 30 and a maximum of 300 would
                    // add times 30 to 270, which is nine points, ten with the reference point.
                    if (SOG != 0d) {
                        for (double time = VesselPathPrediction.PredictionInterval; time < VesselPathPrediction.MaxPredictionTime; time += VesselPathPrediction.PredictionInterval) {
                            // PredictPath is given this object, so each point reflects the motion
                            // values current when the cache was rebuilt.
                            points.Add(prediction.PredictPath(this, time));
                        }
                    }
                    path = points.ToArray();
                    points.Clear();
                }
                return path;
            }
        }
        /// <summary>
        /// Clears the cached rotation centre and predicted path when the position or motion inputs
        /// change.
        /// </summary>
        private void UpdateVars() {
            // Both caches are cleared together because both are derived from the same position and
            // motion inputs.
            center = null;
            path = null;
        }
        public double COG {
            get {
                return cog;
            }
            set {
                cog = value;
                UpdateVars();
            }
        }
        public double SOG {
            get {
                return sog;
            }
            set {
                sog = value;
                UpdateVars();
            }
        }
        public double HDG {
            get {
                return hdg;
            }
            set {
                hdg = value;
                UpdateVars();
            }
        }
        public double ROT {
            get {
                return rot;
            }
            set {
                rot = value;
                UpdateVars();
            }
        }
        public Taltezo.Services.GeoLib.Geog RotationCenter {
            get {
                return center;
            }
            set {
                center = value;
            }
        }
        public AisAntennaReferencePosition Dimensions {
            get {
                return rp;
            }
            set {
                rp = value;
            }
        }
        public bool DangerousGoods {
            get;
            set;
        }
        public System.Drawing.Color VesselColor {
            get;
            set;
        }
        public bool UseVesselColors {
            get;
            set;
        }
        public bool UseDgColors {
            get;
            set;
        }
        public System.Collections.Generic.List<Taltezo.Services.GeoLib.Geog> PredictAtPts {
            get;
            set;
        }
        public VesselInformation() {
        }
    }
}
namespace Taltezo.Services.MRU {
    /// <summary>
    /// Drives a native roll/pitch automount routine. Initialize stores the starting angles. Start
    /// launches a receive thread and then the native run. GetProgress and GetResult poll the native
    /// state until it reports RP_FINISH.
    /// </summary>
    public class MruAutomount {
        private bool _initialized;
        private double _roll;
        private double _pitch;
        private double _rollMA;
        private double _pitchMA;
        private double _yawMA;
        /// <summary>
        /// Requested run length, used by GetProgress as the denominator of its percentage.
        /// </summary>
        private uint _durationSec;
        private MruAutomount.MruAutomountThread _thread;
        [System.Runtime.InteropServices.DllImport("swlibDLL.dll", EntryPoint = "MruAutoMount_StartRP")]
        private static extern bool MruAutoMount_StartRP(double dRoll, double dPitch, double dRollMA, double dPitchMA, double dYawMA, double dInterval);
        [System.Runtime.InteropServices.DllImport("swlibDLL.dll", EntryPoint = "MruAutomount_Update")]
        private static extern void MruAutomount_Update(double[] pAdMru);
        [System.Runtime.InteropServices.DllImport("swlibDLL.dll", EntryPoint = "MruAutomount_GetProgressRP")]
        private static extern bool MruAutomount_GetProgressRP(out int piState, out double pdRollMA, out double pdPitchMA, out double pdRollStd, out double pdPitchStd, out int piRunTime);
        [System.Runtime.InteropServices.DllImport("swlibDLL.dll", EntryPoint = "MruAutomount_StopRP")]
        private static extern void MruAutomount_StopRP();
        /// <summary>
        /// Must be called before Start. Until it has run, Start returns false without touching the
        /// thread or the native library.
        /// </summary>
        public void Initialize(double roll, double pitch, double rollMA, double pitchMA, double yawMA) {
            _roll = roll;
            _pitch = pitch;
            _rollMA = rollMA;
            _pitchMA = pitchMA;
            _yawMA = yawMA;
            _initialized = true;
        }
        public bool Start(System.Net.IPAddress mruIpAddress, ushort mruCmdPort, uint durationSec, double intervalSec) {
            if (!_initialized) {
                return false;
            }
            _durationSec = durationSec;
            // Only one receive thread is kept. An earlier one is told to stop and given up to two
            // seconds to end before it is replaced.
            if (_thread != null) {
                _thread.Stop();
            }
            _thread = new MruAutomount.MruAutomountThread(mruIpAddress, mruCmdPort, intervalSec);
            // The native run is started only when the thread is alive at this point. Otherwise
            // false is returned and MruAutoMount_StartRP is never called.
            if (!_thread.Start()) {
                return false;
            }
            return MruAutoMount_StartRP(_roll, _pitch, _rollMA, _pitchMA, _yawMA, intervalSec);
        }
        public int GetProgress() {
            int state;
            double rollMA, pitchMA, rollStd, pitchStd;
            int runTime;
            // A failed native query is reported as 0 percent, the same as the initial state.
            if (!MruAutomount_GetProgressRP(out state, out rollMA, out pitchMA, out rollStd, out pitchStd, out runTime)) {
                return 0;
            }
            if (state == (int)State.RP_INIT) {
                return 0;
            }
            if (state == (int)State.RP_FINISH) {
                return 100;
            }
            // While running, progress is run time scaled against the requested duration. For
            // example, runTime 30 with _durationSec 120 gives (int)(100*30/120) = 25. The double
            // multiply keeps the fraction until the final truncation.
            return (int)(100d * runTime / _durationSec);
        }
        public bool Cancel() {
            return false;
        }
        /// <summary>
        /// Returns true only when the native query succeeds and the state is RP_FINISH. On false,
        /// callers should not rely on the out values.
        /// </summary>
        public bool GetResult(out double rollMA, out double pitchMA, out double rollStd, out double pitchStd) {
            int state, runTime;
            if (!MruAutomount_GetProgressRP(out state, out rollMA, out pitchMA, out rollStd, out pitchStd, out runTime)) {
                return false;
            }
            return state == (int)State.RP_FINISH;
        }
        public void test() {
            _thread = new MruAutomount.MruAutomountThread(new System.Net.IPAddress(0L), 123, 12d);
            _thread.Start();
            System.Threading.Thread.Sleep(100000);
        }
        public MruAutomount() {
        }
        /// <summary>
        /// Owns a background thread that keeps a receiver reading until Stop sets _exit.
        /// </summary>
        public class MruAutomountThread {
            /// <summary>
            /// Starts as false; Stop sets it, and ThreadMain checks it between receive calls to end
            /// the loop.
            /// </summary>
            private bool _exit;
            private System.Threading.Thread _thread;
            private System.Net.IPAddress _mruIpAddress;
            private ushort _mruCmdPort;
            private double _intervalSec;
            public MruAutomountThread(System.Net.IPAddress mruIpAddress, ushort mruCmdPort, double intervalSec) {
                _mruIpAddress = mruIpAddress;
                _mruCmdPort = mruCmdPort;
                _intervalSec = intervalSec;
            }
            public bool Start() {
                // Reset here so that a stopped instance does not exit at once when it is started
                // again.
                _exit = false;
                _thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadMain));
                _thread.Start();
                // Reports whether the thread is running at this moment. A thread that has already
                // returned from ThreadMain reports false.
                return _thread.IsAlive;
            }
            public void Stop() {
                _exit = true;
                if (_thread != null) {
                    // Join waits at most 2000 ms. If the loop has not noticed _exit by then, Stop
                    // returns while the thread is still running.
                    _thread.Join(2000);
                }
            }
            private void ThreadMain(object obj) {
                new MruMessage();
                byte[] buffer = new byte[1024];
                MruUdpDataReceiver receiver = new MruUdpDataReceiver();
                if (!receiver.Open(1234)) {
                    return;
                }
                // The 1000u timeout bounds each Receive call, so _exit is checked again whenever a
                // receive returns or times out. Close runs only after the loop ends.
                while (!_exit) {
                    receiver.Receive(buffer, 1000u);
                }
                receiver.Close();
            }
        }
        /// <summary>
        /// Integer codes compared with the state reported by the native progress call.
        /// </summary>
        private enum State : int {
            RP_INIT = 0,
            RP_RUN = 1,
            RP_FINISH = 2,
        }
    }
}
namespace Taltezo.Services.Ais.Filtering.Filters {
    /// <summary>
    /// Filters AIS traffic per vessel by heading. Messages of types 1-3, 18 and 19 decide whether
    /// the vessel's MMSI is in ok_vessels. Any message, of any type, passes only while its MMSI is
    /// there.
    /// </summary>
    public class HDGFilter : GroupedFilter {
        /// <summary>
        /// Maps MMSI to a marker. Presence means the vessel's latest heading report was in range,
        /// and only presence is checked.
        /// </summary>
        private System.Collections.Hashtable ok_vessels;
        /// <summary>
        /// Bounds of the accepted heading range in degrees. -1 is the default, also used when a
        /// setting is missing.
        /// </summary>
        private double minhdg = -1d;
        private double maxhdg = -1d;
        public HDGFilter() {
            ok_vessels = new System.Collections.Hashtable();
        }
        public override bool TransmitSentences(Taltezo.Services.Nmea.NmeaSentence[] sentences, AisMessage msg, System.Net.IPAddress source) {
            // With no decoded message there is no MMSI to look up, so the sentences are dropped.
            if (msg == null) {
                return false;
            }
            if (msg is VdlMsg1 || msg is VdlMsg2 || msg is VdlMsg3) {
                if (HdgOK(((VdlMsg1)msg).HDG)) {
                    ok_vessels[msg.MMSI] = "ok";
                } else {
                    ok_vessels.Remove(msg.MMSI);
                }
            } else if (msg is VdlMsg18) {
                if (HdgOK(((VdlMsg18)msg).HDG)) {
                    ok_vessels[msg.MMSI] = "ok";
                } else {
                    ok_vessels.Remove(msg.MMSI);
                }
            } else if (msg is VdlMsg19) {
                if (HdgOK(((VdlMsg19)msg).HDG)) {
                    ok_vessels[msg.MMSI] = "ok";
                } else {
                    ok_vessels.Remove(msg.MMSI);
                }
            }
            // Messages without a heading, such as static data, pass or fail by the last heading
            // report seen for the same MMSI. A vessel never seen in a heading report fails.
            if (ok_vessels[msg.MMSI] != null) {
                return true;
            }
            return false;
        }
        private bool HdgOK(double hdg) {
            // Values above 360 are rejected outright; in AIS a heading of 511 means not available.
            if (hdg > 360d) {
                return false;
            }
            // A lower bound above the upper bound means the range wraps through north. With minhdg
            // 350 and maxhdg 10, headings 355 and 5 pass and 180 fails. Negative bounds are
            // treated as 0. Both comparisons are strict, so a heading equal to a bound fails.
            if (minhdg > maxhdg) {
                if (hdg > System.Math.Max(0d, minhdg) || hdg < System.Math.Max(0d, maxhdg)) {
                    return true;
                }
            } else if (hdg > System.Math.Max(0d, minhdg) && hdg < System.Math.Max(0d, maxhdg)) {
                return true;
            }
            return false;
        }
        public override Taltezo.UI.Controls.AisFilters.FilterControl EditorControl {
            get {
                return new Taltezo.UI.Controls.AisFilters.HDGControl();
            }
        }
        public override bool Configurable {
            get {
                return true;
            }
        }
        public override System.Collections.IDictionary Configuration {
            get {
                // Bounds are written with one decimal through ENFormat. SetConfiguration reads
                // them back under the same keys.
                return new System.Collections.Hashtable(){{ "minhdg", Taltezo.Services.i18n.ENFormat.DoubleToString(minhdg, "0.0") }, { "maxhdg", Taltezo.Services.i18n.ENFormat.DoubleToString(maxhdg, "0.0") }};
            }
        }
        public override void SetConfiguration(System.Collections.IDictionary settings) {
            // Missing keys fall back to -1. The vessel table is kept, so earlier decisions stand
            // until each vessel sends its next heading report.
            maxhdg = GetDoubleSetting(settings, "maxhdg", -1d);
            minhdg = GetDoubleSetting(settings, "minhdg", -1d);
        }
    }
}
namespace Taltezo.Services.Ais {
    /// <summary>
    /// Builds AIS messages from VDM/VDO sentences and reassembles multi-sentence messages per
    /// source. Partly built messages wait in srcStore, keyed by srcId, until their last fragment
    /// arrives.
    /// </summary>
    public class AisMessageStore {
        /// <summary>
        /// Maps srcId to the partly built message from that source. At most one message is pending
        /// per source, and the map is accessed under its SyncRoot lock.
        /// </summary>
        private System.Collections.Hashtable srcStore;
        public AisMessageStore() {
            srcStore = new System.Collections.Hashtable();
        }
        public AisMessage AddToStore(Taltezo.Services.Nmea.NmeaSentence s, long srcId) {
            if (s == null) {
                return null;
            }
            // Only VDM and VDO sentences are decoded; any other sentence gives null.
            if (!s.SentenceFormatter.Equals("VDM") && !s.SentenceFormatter.Equals("VDO")) {
                return null;
            }
            // Field 1 is the fragment count and field 2 the fragment number, so at least three
            // fields are needed.
            if (s.Length < 3) {
                return null;
            }
            AisMessage message = null;
            if (s[2] == null) {
                return null;
            }
            // Fragment 1 starts a new message, and the message type read from the payload picks
            // the class. An id outside 1-27 leaves message null, and any exception while parsing
            // gives null.
            if (s[2].Equals("1")) {
                try {
                    switch (VdlMessage.VDLMsgId(s)) {
                    case 1:
                        message = new VdlMsg1(s);
                        break;
                    case 2:
                        message = new VdlMsg2(s);
                        break;
                    case 3:
                        message = new VdlMsg3(s);
                        break;
                    case 4:
                        message = new VdlMsg4(s);
                        break;
                    case 5:
                        message = new VdlMsg5(s);
                        break;
                    case 6:
                        message = new VdlMsg6(s);
                        break;
                    case 7:
                        message = new VdlMsg7(s);
                        break;
                    case 8:
                        message = new VdlMsg8(s);
                        break;
                    case 9:
                        message = new VdlMsg9(s);
                        break;
                    case 10:
                        message = new VdlMsg10(s);
                        break;
                    case 11:
                        message = new VdlMsg11(s);
                        break;
                    case 12:
                        message = new VdlMsg12(s);
                        break;
                    case 13:
                        message = new VdlMsg13(s);
                        break;
                    case 14:
                        message = new VdlMsg14(s);
                        break;
                    case 15:
                        message = new VdlMsg15(s);
                        break;
                    case 16:
                        message = new VdlMsg16(s);
                        break;
                    case 17:
                        message = new VdlMsg17(s);
                        break;
                    case 18:
                        message = new VdlMsg18(s);
                        break;
                    case 19:
                        message = new VdlMsg19(s);
                        break;
                    case 20:
                        message = new VdlMsg20(s);
                        break;
                    case 21:
                        message = new VdlMsg21(s);
                        break;
                    case 22:
                        message = new VdlMsg22(s);
                        break;
                    case 23:
                        message = new VdlMsg23(s);
                        break;
                    case 24:
                        message = new VdlMsg24(s);
                        break;
                    case 25:
                        message = new VdlMsg25(s);
                        break;
                    case 26:
                        message = new VdlMsg26(s);
                        break;
                    case 27:
                        message = new VdlMsg27(s);
                        break;
                    }
                } catch (System.Exception) {
                    return null;
                }
                // A fragment count of 1 means the message is already complete, so it is returned
                // without touching srcStore.
                if (s[1].Equals("1")) {
                    // When AIS time is in use but not yet valid, only type 4 (the base station
                    // report, which carries UTC) gets through; everything else gives null.
                    if (Taltezo.Services.Ais.Targets.AISObject.UseAisTime && !(message is VdlMsg4) && !AisTime.Instance.IsValid) {
                        return null;
                    }
                    return message;
                }
                // First fragment of a multi-sentence message. It replaces any message still
                // pending for the same source, and null is returned until the rest arrives.
                if (message != null) {
                    lock (srcStore.SyncRoot) {
                        if (srcStore.ContainsKey(srcId)) {
                            srcStore.Remove(srcId);
                        }
                        srcStore.Add(srcId, message);
                    }
                    message = null;
                }
            } else {
                // A later fragment is only used when a first fragment from the same source is
                // pending; otherwise it is ignored.
                lock (srcStore.SyncRoot) {
                    if (srcStore.Contains(srcId)) {
                        AisMessage stored = (AisMessage)srcStore[srcId];
                        int partNumber = 0;
                        try {
                            partNumber = int.Parse(s[2]);
                        } catch (System.FormatException) {
                            return null;
                        }
                        // Fragments must arrive in order: with stored.MsgNo 1, only fragment 2 is
                        // accepted. A gap, a repeat or a failed Append discards the pending
                        // message.
                        if (partNumber == stored.MsgNo + 1) {
                            if (!stored.Append(s)) {
                                srcStore.Remove(srcId);
                                return null;
                            }
                        } else {
                            srcStore.Remove(srcId);
                            return null;
                        }
                        // A fragment number equal to the fragment count marks the last fragment.
                        // The entry is then removed whether or not the message turned out
                        // complete.
                        if (s[2].Equals(s[1])) {
                            srcStore.Remove(srcId);
                        }
                        if (stored.Complete) {
                            message = stored;
                        }
                    }
                }
            }
            // Applies the same time gate to assembled messages. When message is still null, null
            // is returned either way.
            if (Taltezo.Services.Ais.Targets.AISObject.UseAisTime && !(message is VdlMsg4) && !AisTime.Instance.IsValid) {
                return null;
            }
            return message;
        }
    }
}
namespace Taltezo.Services.Ais.Filtering.Filters {
    /// <summary>
    /// Drops a group of sentences when each of them was already seen within the last _maxage_queue
    /// seconds. Seen sentences are kept, in arrival order, as SentenceTimestamp entries in a queue.
    /// </summary>
    public class DuplicateVDLMessageFilter : GroupedFilter {
        private System.Collections.Queue _sentence_queue;
        /// <summary>
        /// Age limit in seconds, copied into each entry when it is queued. A change affects only
        /// entries added afterwards.
        /// </summary>
        private int _maxage_queue;
        public DuplicateVDLMessageFilter() {
            _maxage_queue = 10;
            // 100 is only the initial capacity; the queue grows as needed.
            _sentence_queue = new System.Collections.Queue(100);
        }
        public override bool TransmitSentences(Taltezo.Services.Nmea.NmeaSentence[] sentences, AisMessage msg, System.Net.IPAddress source) {
            if (sentences == null) {
                return false;
            }
            // Locking the instance makes purge, compare and enqueue one step for concurrent
            // callers.
            lock (this) {
                // With nothing to compare against, the group is recorded and passed.
                if (_sentence_queue.Count == 0) {
                    foreach (Taltezo.Services.Nmea.NmeaSentence sentence in sentences) {
                        _sentence_queue.Enqueue(new DuplicateVDLMessageFilter.SentenceTimestamp(sentence, _maxage_queue));
                    }
                    return true;
                }
                // Entries are queued in time order, so purging from the head removes the oldest
                // first. It stops at the first entry that has not expired.
                while (_sentence_queue.Count > 0 && ((DuplicateVDLMessageFilter.SentenceTimestamp)_sentence_queue.Peek()).Expired) {
                    _sentence_queue.Dequeue();
                }
                if (_sentence_queue.Count == 0) {
                    foreach (Taltezo.Services.Nmea.NmeaSentence sentence in sentences) {
                        _sentence_queue.Enqueue(new DuplicateVDLMessageFilter.SentenceTimestamp(sentence, _maxage_queue));
                    }
                    return true;
                }
                int matches = 0;
                foreach (Taltezo.Services.Nmea.NmeaSentence sentence in sentences) {
                    // matches counts matching sentences. A sentence that matches several queued
                    // entries adds only one.
                    foreach (object entry in _sentence_queue) {
                        DuplicateVDLMessageFilter.SentenceTimestamp queued = entry as DuplicateVDLMessageFilter.SentenceTimestamp;
                        if (queued != null && queued.Sentence != null && sentence != null) {
                            // VDM and VDO are compared by their payload field 5 under the same
                            // formatter. A repeat with another channel or sequence id therefore
                            // still counts as a match.
                            if (queued.Sentence.SentenceFormatter == "VDO" || queued.Sentence.SentenceFormatter == "VDM") {
                                if (queued.Sentence.SentenceFormatter == sentence.SentenceFormatter && queued.Sentence[5] == sentence[5]) {
                                    matches++;
                                    break;
                                }
                            }
                            // ABM compares field 7 and BBM compares field 6, their encapsulated
                            // payloads. Any other sentence must match a queued one as full text.
                            if (queued.Sentence.SentenceFormatter == "ABM" && queued.Sentence.SentenceFormatter == sentence.SentenceFormatter && queued.Sentence[7] == sentence[7]) {
                                matches++;
                                break;
                            } else if (queued.Sentence.SentenceFormatter == "BBM" && queued.Sentence.SentenceFormatter == sentence.SentenceFormatter && queued.Sentence[6] == sentence[6]) {
                                matches++;
                                break;
                            } else if (queued.Sentence.ToString() == sentence.ToString()) {
                                matches++;
                                break;
                            }
                        }
                    }
                }
                // A group is dropped only when every sentence in it matched. Null sentences never
                // match, and a group with one new sentence passes whole. An empty array that gets
                // this far has 0 matches for 0 sentences, so it is dropped.
                if (matches == sentences.Length) {
                    return false;
                }
                // The passed group is recorded so that later copies within the age limit are
                // caught; null entries are skipped.
                foreach (Taltezo.Services.Nmea.NmeaSentence sentence in sentences) {
                    if (sentence != null) {
                        _sentence_queue.Enqueue(new DuplicateVDLMessageFilter.SentenceTimestamp(sentence, _maxage_queue));
                    }
                }
                return true;
            }
        }
        public override void SetConfiguration(System.Collections.IDictionary settings) {
            string timeout = settings["MessageTimeout"] as string;
            if (timeout != null) {
                // int.Parse throws on a non-numeric value. A missing key keeps the current age.
                _maxage_queue = int.Parse(timeout);
            }
        }
        public override Taltezo.UI.Controls.AisFilters.FilterControl EditorControl {
            get {
                return new Taltezo.UI.Controls.AisFilters.DuplicateVDLMessageControl();
            }
        }
        private class SentenceTimestamp {
            private readonly Taltezo.Services.Nmea.NmeaSentence _sentence;
            private readonly System.DateTime _timestamp;
            private readonly int _maxage;
            public SentenceTimestamp(Taltezo.Services.Nmea.NmeaSentence data, int age) {
                _sentence = data;
                _timestamp = System.DateTime.Now;
                _maxage = age;
            }
            public Taltezo.Services.Nmea.NmeaSentence Sentence {
                get {
                    return _sentence;
                }
            }
            public System.DateTime Timestamp {
                get {
                    return _timestamp;
                }
            }
            public bool Expired {
                get {
                    // An entry expires once its stored time plus _maxage seconds is no longer
                    // later than now. With age 10, an entry queued at t is expired from t+10 s on.
                    // DateTime.Now is local time, so a clock change shifts expiry.
                    if (_timestamp.AddSeconds(_maxage).CompareTo(System.DateTime.Now) > 0) {
                        return false;
                    }
                    return true;
                }
            }
        }
    }
}
namespace Taltezo.Services.Ais {
    /// <summary>
    /// Reads and writes ACE sentences. SetData parses fields into properties, and ToNMEAString
    /// writes them back and returns the sentence text.
    /// </summary>
    public class ACE : AISMessageBase {
        /// <summary>
        /// Ship dimensions held as a 10-digit string: A in characters 0-2, B in 3-5, C in 6-7 and D
        /// in 8-9. The default reads as zero for all four.
        /// </summary>
        private string dimension = "0000000000";
        public ACE(Taltezo.Services.Nmea.NmeaSentence sentence, int senderId) : base(sentence, senderId) {
        }
        public ACE(string sentence, int senderId) : base(sentence, senderId) {
        }
        /// <summary>
        /// Starts an empty sentence with its formatter set to ACE, for filling through the
        /// properties and ToNMEAString.
        /// </summary>
        public ACE(string talker) : base(talker) {
            NmeaData.SentenceFormatter = "ACE";
        }
        public uint MMSI {
            get;
            set;
        }
        public string Name {
            get;
            set;
        }
        public int DimA {
            get {
                return int.Parse(dimension.Substring(0, 3));
            }
            set {
                // Each setter pads its value to the field's width: DimA = 7 writes "007" ahead of
                // the rest. A value wider than its field makes the string longer and shifts the
                // fields after it.
                string text = value.ToString("000");
                dimension = text + dimension.Substring(3);
            }
        }
        public int DimB {
            get {
                return int.Parse(dimension.Substring(3, 3));
            }
            set {
                string text = value.ToString("000");
                dimension = dimension.Substring(0, 3) + text + dimension.Substring(6);
            }
        }
        public int DimC {
            get {
                // Getters parse fixed positions. A dimension string shorter than 10 characters, or
                // one holding non-digits, makes them throw.
                return int.Parse(dimension.Substring(6, 2));
            }
            set {
                string text = value.ToString("00");
                dimension = dimension.Substring(0, 6) + text + dimension.Substring(8);
            }
        }
        public int DimD {
            get {
                return int.Parse(dimension.Substring(8, 2));
            }
            set {
                string text = value.ToString("00");
                dimension = dimension.Substring(0, 8) + text;
            }
        }
        public int OffPosThreshold {
            get;
            set;
        }
        public string StatusBits {
            get;
            set;
        }
        public override bool IsValid {
            get {
                return true;
            }
        }
        public override int NumberOfFieldsInMessage {
            get {
                return 10;
            }
        }
        protected override void SetData() {
            System.Text.StringBuilder errors = new System.Text.StringBuilder();
            // Exactly ten fields are required; otherwise an exception is thrown before any
            // property is set.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage) {
                throw new System.Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
            }
            // Conversion problems are collected in errors so that all invalid fields are reported
            // together in one exception at the end. Fields 4-6 and 9 are not read.
            MMSI = AISMessageBase.ConvertToType<uint>(NmeaData[1], "MMSI", errors);
            StatusBits = NmeaData[2];
            OffPosThreshold = AISMessageBase.ConvertToType<int>(NmeaData[3], "OffPosThreshold", errors);
            Name = NmeaData[7];
            // The dimension string is stored as received, without checks; the Dim getters are
            // where a malformed value shows up.
            dimension = NmeaData[8];
            if (errors.ToString() != "") {
                throw new System.Exception("There were invalid values in the input. Details: " + errors);
            }
        }
        public string ToNMEAString() {
            // Fields 4-6 are written empty and field 9 is always "C". A null or empty StatusBits
            // is written as an empty field.
            NmeaData[1] = MMSI.ToString();
            NmeaData[2] = string.IsNullOrEmpty(StatusBits) ? "" : StatusBits;
            NmeaData[3] = OffPosThreshold.ToString();
            NmeaData[4] = "";
            NmeaData[5] = "";
            NmeaData[6] = "";
            NmeaData[7] = Name;
            NmeaData[8] = dimension;
            NmeaData[9] = "C";
            return NmeaData.Sentence;
        }
    }
}

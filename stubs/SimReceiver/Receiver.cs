// Stand-in for the GNSS/heading receiver that TalteDor configures and monitors (a device, so not
// rebuilt: a plain simulated one). Its position, heading, attitude and satellites move with time;
// its settings live in one table that both the text protocol ($J commands, "$>" replies, NMEA
// sentences) and the CAN protocol (CanSide.cs) read and write, so a setting written one way reads
// back either way.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimReceiver
{
    public class Receiver
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly object sync = new object();
        private readonly DateTime start = DateTime.UtcNow;
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly Dictionary<string, int> rates = new Dictionary<string, int>();

        public const int SerialNumber = 12345678;
        public const string Engine = "VS33";
        public const string FirmwareVersion = "6.3Ac16";
        public const string ControllerName = "VS331";
        public static readonly string[] Messages = { "GPGGA", "GPRMC", "GPHDT", "GPROT", "PSAT,HPR", "GPGSV", "GPGSA", "GPGST", "D1" };

        /// <summary>When true the receiver stays silent on every link (a receiver that does not answer).</summary>
        public volatile bool Silent;

        public Receiver()
        {
            Reset();
        }

        public void Reset()
        {
            lock (sync)
            {
                settings.Clear();
                foreach (var kv in new[] {
                    "HBIAS=0.000", "PBIAS=0.000", "GYROAID=YES", "TILTAID=YES", "MSEP=0.500", "CSEP=0.500",
                    "HTAU=2.0", "HRTAU=2.0", "COGTAU=0.0", "SPDTAU=0.0", "NEGTILT=NO", "FLIPBRD=NO", "LEVEL=NO",
                    "HIGHMP=NO", "DIFF=SBAS", "AGE=2700", "MASK=5", "NP=7", "SMOOTH=900", "BAUD=19200",
                    "SBASPRN=AUTO", "RAIM=5,10.000,1.000", "MASTER=0" })
                {
                    string[] p = kv.Split('=');
                    settings[p[0]] = p[1];
                }
                rates.Clear();
                foreach (string m in Messages) rates[m] = 1;
            }
        }

        public string Get(string key)
        {
            lock (sync) return settings.ContainsKey(key) ? settings[key] : "";
        }

        public void Set(string key, string value)
        {
            lock (sync) settings[key] = value;
        }

        public int Rate(string message)
        {
            lock (sync) return rates.ContainsKey(message) ? rates[message] : 0;
        }

        #region motion
        public double Seconds { get { return (DateTime.UtcNow - start).TotalSeconds; } }
        public DateTime Now { get { return DateTime.UtcNow; } }
        public double Heading { get { return (30.0 + 3.0 * Seconds) % 360.0; } }
        public double RateOfTurn { get { return 180.0; } }                  // degrees per minute
        public double Pitch { get { return 2.0 * Math.Sin(Seconds / 5.0); } }
        public double Roll { get { return 3.0 * Math.Cos(Seconds / 7.0); } }
        public double SpeedMps { get { return 5.0; } }
        public double Course { get { return Heading; } }
        public double Latitude { get { return 51.0 + SpeedMps * Seconds * Math.Cos(0.5) / 111111.0; } }
        public double Longitude { get { return -114.0 + SpeedMps * Seconds * Math.Sin(0.5) / 70000.0; } }
        public double Height { get { return 1050.0 + Math.Sin(Seconds / 30.0); } }
        public double Hdop { get { return 0.9; } }
        public double Vdop { get { return 1.4; } }
        public double Pdop { get { return 1.7; } }

        public class Satellite { public int Prn; public double Elevation, Azimuth, Snr; }

        /// <summary>Ten GPS satellites whose azimuths turn and elevations rise and fall with time.</summary>
        public List<Satellite> Satellites
        {
            get
            {
                var list = new List<Satellite>();
                double t = Seconds;
                for (int i = 0; i < 10; i++)
                {
                    list.Add(new Satellite
                    {
                        Prn = 2 + i * 3,
                        Azimuth = (i * 36.0 + t * 0.5) % 360.0,
                        Elevation = 10.0 + 35.0 * (1.0 + Math.Sin(i + t / 60.0)),
                        Snr = 38.0 + (i % 4) * 3.0,
                    });
                }
                return list;
            }
        }

        public int SatellitesUsed { get { return 8 + (int)(Seconds / 10.0) % 3; } }
        #endregion

        #region text protocol
        /// <summary>Answers one text command line with the reply lines the receiver sends back.</summary>
        public List<string> HandleCommand(string line)
        {
            var replies = new List<string>();
            string cmd = line.Trim().ToUpperInvariant();
            int star = cmd.IndexOf('*');
            if (star > 0) cmd = cmd.Substring(0, star);
            if (cmd.Length == 0) return replies;
            string[] f = cmd.Split(',');

            switch (f[0])
            {
                case "$JI":
                    replies.Add("$>JI," + SerialNumber + ",1,7,15012024,01/01/2020,01/01/2020," + FirmwareVersion + ",58");
                    break;
                case "$JT":
                    replies.Add("$>JT," + Engine);
                    break;
                case "$JAPP":
                    replies.Add("$>JAPP,ATTITUD2,MFA,1,2");
                    break;
                case "$JSYSVER":
                    replies.Add("$>JSYSVER,3");
                    break;
                case "$JK":
                    replies.Add("$>JK,0");  // no subscription
                    break;
                case "$JVERSION":
                    replies.Add("$>JVERSION," + ControllerName + ",1.2.3.4");
                    break;
                case "$JATT":
                    if (f.Length >= 2 && (f[1] == "SEARCH" || f[1] == "TILTCAL"))
                        replies.Add("$>JATT," + f[1] + ",OK");
                    else
                        replies.Add(QueryOrSet("JATT," + (f.Length > 1 ? f[1] : ""), f.Length > 1 ? f[1] : "", f, 2));
                    break;
                case "$JDIFF":
                    if (f.Length >= 2 && (f[1] == "INCLUDE" || f[1] == "EXCLUDE"))
                        replies.Add("$>");
                    else
                        replies.Add(QueryOrSet("JDIFF", "DIFF", f, 1));
                    break;
                case "$JAGE": replies.Add(QueryOrSet("JAGE", "AGE", f, 1)); break;
                case "$JMASK": replies.Add(QueryOrSet("JMASK", "MASK", f, 1)); break;
                case "$JNP": replies.Add(QueryOrSet("JNP", "NP", f, 1)); break;
                case "$JSMOOTH": replies.Add(QueryOrSet("JSMOOTH", "SMOOTH", f, 1)); break;
                case "$JSBASPRN":
                case "$JWAASPRN": replies.Add(QueryOrSet("JSBASPRN", "SBASPRN", f, 1)); break;
                case "$JRAIM": replies.Add(QueryOrSet("JRAIM", "RAIM", f, 1)); break;
                case "$JWCONFIG": replies.Add(QueryOrSet("JWCONFIG,12", "MASTER", f, 2)); break;
                // The new baud rate is only stored and read back. The link speed does not change,
                // and the reply always names PORTA whatever port was meant.
                case "$JBAUD":
                    if (f.Length >= 2) Set("BAUD", f[1]);
                    replies.Add("$>JBAUD," + Get("BAUD") + ",PORTA");
                    break;
                // Only whether the rate is above zero has any effect. Sentences() emits each
                // enabled message once per call, so "$JASC,GPGGA,5" and "$JASC,GPGGA,0.2" both
                // give one GGA per call. Math.Ceiling turns 0.2 into 1. A port argument is
                // ignored, because rates are kept per message and not per port, whereas a real
                // receiver outputs at the requested rate on the named port.
                case "$JASC":
                    if (f.Length >= 3)
                    {
                        string msg = f[1] == "PSAT" && f.Length >= 4 ? "PSAT," + f[2] : f[1];
                        string rate = f[1] == "PSAT" && f.Length >= 4 ? f[3] : f[2];
                        double r;
                        if (double.TryParse(rate, NumberStyles.Float, Inv, out r))
                            lock (sync) rates[msg] = (int)Math.Ceiling(r);
                    }
                    replies.Add("$>");
                    break;
                case "$JSHOW":
                    // one line a message, as $JASC set it: "$>JSHOW,ASC,message,rate,port" (the text link is port A)
                    lock (sync) foreach (var r in rates) replies.Add("$>JSHOW,ASC," + r.Key + "," + r.Value + ",PORTA");
                    break;
                case "$JOFF":
                    lock (sync) foreach (string m in rates.Keys.ToList()) rates[m] = 0;
                    replies.Add("$>");
                    break;
                // Nothing is persisted. Settings live only in memory and go back to the defaults
                // in Reset() on $JRESET or when a new Receiver is created, although a real
                // receiver writes them to non-volatile memory.
                case "$JSAVE":
                    replies.Add("$>Save Complete");
                    break;
                case "$JRESET":
                    Reset();
                    replies.Add("$>JRESET,OK");
                    break;
                default:
                    replies.Add("$>");
                    break;
            }
            return replies;
        }

        /// <summary>"$JX" reads a setting; "$JX,value" writes it. Either way the reply carries the value.</summary>
        private string QueryOrSet(string name, string key, string[] f, int valueIndex)
        {
            if (f.Length > valueIndex && f[valueIndex].Length > 0)
                Set(key, string.Join(",", f.Skip(valueIndex)));
            return "$>" + name + "," + Get(key);
        }

        private static string Checksum(string body)
        {
            byte c = 0;
            foreach (char ch in body) c ^= (byte)ch;
            return "$" + body + "*" + c.ToString("X2");
        }

        private static string LatLon(double v, bool lat)
        {
            double a = Math.Abs(v);
            int deg = (int)a;
            double min = (a - deg) * 60.0;
            string hemi = lat ? (v >= 0 ? "N" : "S") : (v >= 0 ? "E" : "W");
            return deg.ToString(lat ? "00" : "000") + min.ToString("00.0000000", Inv) + "," + hemi;
        }

        /// <summary>The NMEA sentences the receiver sends each second, as far as their rates are on.</summary>
        public List<string> Sentences()
        {
            var lines = new List<string>();
            DateTime now = Now;
            string time = now.ToString("HHmmss.ff", Inv);
            if (Rate("GPGGA") > 0)
                lines.Add(Checksum("GPGGA," + time + "," + LatLon(Latitude, true) + "," + LatLon(Longitude, false) + ",2," +
                    SatellitesUsed.ToString("00") + "," + Hdop.ToString("0.0", Inv) + "," + Height.ToString("0.000", Inv) + ",M,-17.0,M,4.0,0133"));
            if (Rate("GPRMC") > 0)
                lines.Add(Checksum("GPRMC," + time + ",A," + LatLon(Latitude, true) + "," + LatLon(Longitude, false) + "," +
                    (SpeedMps * 1.943844).ToString("0.00", Inv) + "," + Course.ToString("0.0", Inv) + "," + now.ToString("ddMMyy", Inv) + ",0.0,E,D"));
            if (Rate("GPHDT") > 0)
                lines.Add(Checksum("GPHDT," + Heading.ToString("0.0", Inv) + ",T"));
            if (Rate("GPROT") > 0)
                lines.Add(Checksum("GPROT," + RateOfTurn.ToString("0.0", Inv) + ",A"));
            if (Rate("PSAT,HPR") > 0)
                lines.Add(Checksum("PSAT,HPR," + time + "," + Heading.ToString("0.0", Inv) + "," + Pitch.ToString("0.0", Inv) + "," + Roll.ToString("0.0", Inv) + ",N"));
            if (Rate("GPGSA") > 0)
            {
                var used = Satellites.Take(SatellitesUsed).Select(s => s.Prn.ToString("00")).ToList();
                while (used.Count < 12) used.Add("");
                lines.Add(Checksum("GPGSA,A,3," + string.Join(",", used) + "," + Pdop.ToString("0.0", Inv) + "," + Hdop.ToString("0.0", Inv) + "," + Vdop.ToString("0.0", Inv)));
            }
            if (Rate("D1") > 0)
            {
                // correction-service status: SBAS PRNs and bit error rates, beacon frequency, bit rate,
                // signal strength, SNR, message throughput, word error rate, station and health,
                // L-band frequency, bit rate and bit error rate
                int ber = 10 + (int)(Seconds % 20);
                lines.Add(Checksum("RD1," + time + ",135,138," + ber + "," + (ber + 5) + ",313.0,100,42,18,95,2,447,0,1557.8450,1200," + (ber / 2)));
            }
            if (Rate("GPGST") > 0)
                lines.Add(Checksum("GPGST," + time + ",0.5,0.4,0.3,45.0,0.30,0.25,0.60"));
            if (Rate("GPGSV") > 0)
            {
                var sats = Satellites;
                int total = (sats.Count + 3) / 4;
                for (int m = 0; m < total; m++)
                {
                    var sb = new StringBuilder("GPGSV," + total + "," + (m + 1) + "," + sats.Count.ToString("00"));
                    foreach (var s in sats.Skip(m * 4).Take(4))
                        sb.Append("," + s.Prn.ToString("00") + "," + ((int)s.Elevation).ToString("00") + "," + ((int)s.Azimuth).ToString("000") + "," + ((int)s.Snr).ToString("00"));
                    lines.Add(Checksum(sb.ToString()));
                }
            }
            return lines;
        }
        #endregion
    }
}

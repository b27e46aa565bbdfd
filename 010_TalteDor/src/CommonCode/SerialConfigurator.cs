using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace CommonCode
{
    /// <summary>
    /// Turns the settings in GPSDatabase into receiver commands and back: it switches on the
    /// messages the screens need, writes the settings the user changed (Data against what the receiver holds),
    /// restores the ones found on connect, saves them in the receiver and queries them again. Over CAN the
    /// query is handed to the CAN port, which reads the settings itself.
    /// </summary>
    public class SerialConfigurator : ISerialConfigurator
    {
        private readonly bool bIsCAN;
        private readonly GPSDatabase db = GPSDatabase.Instance;
        private const int CommandDelay = 100;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public event NewSerialDataToWriteEventArgs NewSerialDataToWrite;
        public event CANportQueryConfigEventArgs CANportQueryRequest;

        /// <summary>The NMEA messages the screens read, as named in $JASC.</summary>
        public static readonly string[] RequiredMessages = { "GPGGA", "GPRMC", "GPHDT", "GPROT", "PSAT,HPR", "GPGSV", "GPGSA", "GPGST", "D1" };

        /// <summary>The commands that read each setting back; every one is answered with "$>" lines ($JSHOW: the message rates).</summary>
        public static readonly string[] SettingQueries = { "$JI", "$JT", "$JAPP", "$JSYSVER", "$JK", "$JDIFF", "$JAGE", "$JMASK", "$JNP",
            "$JSMOOTH", "$JSBASPRN", "$JBAUD", "$JSHOW", "$JRAIM", "$JWCONFIG,12", "$JATT,HBIAS", "$JATT,PBIAS", "$JATT,GYROAID", "$JATT,TILTAID",
            "$JATT,MSEP", "$JATT,CSEP", "$JATT,HTAU", "$JATT,HRTAU", "$JATT,COGTAU", "$JATT,SPDTAU", "$JATT,NEGTILT", "$JATT,FLIPBRD",
            "$JATT,LEVEL", "$JATT,HIGHMP" };

        public SerialConfigurator(bool isCAN)
        {
            bIsCAN = isCAN;
        }

        private void Write(string str)
        {
            if (NewSerialDataToWrite != null)
                NewSerialDataToWrite(this, str);
            if (!bIsCAN)
                Thread.Sleep(CommandDelay);
        }

        /// <summary>Answers the stream's request for the settings once it found the receiver.</summary>
        public void configurator_QuerySettings(object sender, ref bool Stop)
        {
            if (!Stop)
                QueryS320Settings(false, false);
        }

        public void SetupRequiredMessages(bool bStopQueryFlag)
        {
            if (bIsCAN) return;      // over CAN the receiver broadcasts its data itself
            foreach (string m in RequiredMessages)
            {
                // at the rate the receiver holds where that is 1 Hz or faster (the user's), else at 1 Hz
                string held = RateNumber((string)typeof(PortConfig).GetProperty("s" + messageNames.First(n => n[1] == m)[0] + "Rate").GetValue(db.OriginalConfigPortA, null));
                Write("$JASC," + m + "," + (double.Parse(held, Inv) >= 1 ? held : "1") + "," + db.DataRxConfig.Thisport);
            }
        }

        public void TurnOffRequiredMessages()
        {
            if (bIsCAN) return;
            foreach (string m in RequiredMessages)
            {
                Write("$JASC," + m + ",0," + db.DataRxConfig.Thisport);
                SetRate(db.OriginalConfigPortA, m, 0);      // the receiver now holds it off (port A: the port the program talks on)
            }
        }

        /// <summary>The required messages go back on after, so the rates read back are the receiver's own, not the program's.</summary>
        public void ReQueryReceiverSettings()
        {
            QueryS320Settings(false, false);
            SetupRequiredMessages(true);
        }

        public void SwapRxApplications()
        {
            Write("$JAPP,O");
        }

        public void SaveReceiverSettings()
        {
            db.SaveStatusString = "Saving settings in the receiver...";
            Write("$JSAVE");
            db.SaveStatusString = "Settings saved.";
        }

        public void WriteOutReceiverConfig()
        {
            WriteCommands(ConfigCommands(db, true));
        }

        public void WriteOutChangedS320Settings()
        {
            WriteOutReceiverConfig();
        }

        /// <summary>Writes the settings found on connect back over the ones the receiver holds since.</summary>
        public void RestoreReceiverConfig()
        {
            db.DataRxConfig = db.FoundRxConfig.Copy();
            db.DataVectorConfig = db.FoundVectorConfig.Copy();
            db.DataConfigPortA = db.FoundConfigPortA.Copy();
            db.DataConfigPortB = db.FoundConfigPortB.Copy();
            db.DataConfigPortC = db.FoundConfigPortC.Copy();
            WriteCommands(ConfigCommands(db, true));
        }

        public void QueryS320Settings(bool WriteOutAllCommands, bool ResetVariables)
        {
            if (bIsCAN)
            {
                if (CANportQueryRequest != null)
                    CANportQueryRequest(this);
                Hold();
                return;
            }
            if (WriteOutAllCommands)
                WriteCommands(ConfigCommands(db, false));
            foreach (string q in SettingQueries)
                Write(q);
            Hold();     // each query is followed by the command delay, in which its answer comes
        }

        /// <summary>Keeps the settings as the receiver now holds them (as last written or read back) as the Original the screens show.</summary>
        private void Hold()
        {
            db.OriginalRxConfig = db.DataRxConfig.Copy(); db.OriginalVectorConfig = db.DataVectorConfig.Copy();
            db.OriginalConfigPortA = db.DataConfigPortA.Copy(); db.OriginalConfigPortB = db.DataConfigPortB.Copy(); db.OriginalConfigPortC = db.DataConfigPortC.Copy();
        }

        public void WriteOutLoggingMessages(bool bDelay)
        {
            db.LoggingData = true;
            foreach (string cmd in PortCommands(db.DataConfigPortA, null, "PORTA").Where(c => c.StartsWith("$JASC")))
            {
                Write(cmd);
                if (bDelay) Thread.Sleep(CommandDelay);
            }
        }

        public void TurnOffLoggingMessages()
        {
            db.LoggingData = false;
            foreach (string cmd in PortCommands(db.DataConfigPortA, null, "PORTA").Where(c => c.StartsWith("$JASC")))
                Write(Regex.Replace(cmd, ",[^,]+,PORTA$", ",0,PORTA"));
        }

        private void WriteCommands(List<string> commands)
        {
            for (int i = 0; i < commands.Count; i++)
            {
                db.SaveStatusString = "Writing setting " + (i + 1) + " of " + commands.Count + ": " + commands[i];
                Write(commands[i]);
            }
            Hold();
            db.SaveStatusString = commands.Count == 0 ? "No settings changed." : "Settings written.";
        }

        #region command building
        /// <summary>The settings a set of commands is compared against.</summary>
        private class GPSDatabaseSettings
        {
            public RxConfig Rx; public VectorConfig Vector; public PortConfig A, B, C;
            public GPSDatabaseSettings(GPSDatabase db)
            {
                Rx = db.DataRxConfig; Vector = db.DataVectorConfig; A = db.DataConfigPortA; B = db.DataConfigPortB; C = db.DataConfigPortC;
            }
        }

        /// <summary>
        /// The commands that set the receiver to the Data settings: with onlyChanged, just the ones
        /// that differ from the Original settings (what the receiver holds); otherwise all of them (a .par file).
        /// </summary>
        public static List<string> ConfigCommands(GPSDatabase db, bool onlyChanged)
        {
            if (!onlyChanged)
                return ConfigCommands(db, null);
            var original = new GPSDatabaseSettings(db)
            {
                Rx = db.OriginalRxConfig, Vector = db.OriginalVectorConfig, A = db.OriginalConfigPortA, B = db.OriginalConfigPortB, C = db.OriginalConfigPortC
            };
            return ConfigCommands(db, original);
        }

        private static List<string> ConfigCommands(GPSDatabase db, GPSDatabaseSettings against)
        {
            var list = new List<string>();
            Func<string, string, bool> changed = (now, before) =>
                !string.IsNullOrEmpty(now) && (against == null || !string.Equals(now, before, StringComparison.OrdinalIgnoreCase));

            RxConfig rx = db.DataRxConfig, rx0 = against == null ? null : against.Rx;
            Action<string, Func<RxConfig, string>> rxCmd = (cmd, get) => { if (changed(get(rx), rx0 == null ? null : get(rx0))) list.Add(cmd + "," + get(rx).ToUpper()); };
            rxCmd("$JDIFF", c => c.DiffSource);
            rxCmd("$JAGE", c => c.MaxDiffAge);
            rxCmd("$JLIMIT", c => c.Limit);
            rxCmd("$JMASK", c => c.MaskAngle);
            rxCmd("$JNP", c => c.Decimals);
            rxCmd("$JSMOOTH", c => c.SmoothingTime);
            rxCmd("$JAIR", c => c.AirMode);
            rxCmd("$JALT", c => c.BindAltitudeAiding);
            if (changed(rx.SBASSelectedPRN, rx0 == null ? null : rx0.SBASSelectedPRN))
            {
                string prns = rx.SBASSelectedPRN.ToUpper() == "AUTO" ? "AUTO" : string.Join(",", Regex.Matches(rx.SBASSelectedPRN, @"\d+").Cast<Match>().Select(m => m.Value));
                list.Add("$JWAASPRN," + prns);
            }
            if (changed(rx.ApproximateLatitude + rx.ApproximateLongitude, rx0 == null ? null : rx0.ApproximateLatitude + rx0.ApproximateLongitude)
                && rx.ApproximateLatitude.Length > 0 && rx.ApproximateLongitude.Length > 0)
                list.Add("$JPOS," + rx.ApproximateLatitude + "," + rx.ApproximateLongitude);

            VectorConfig v = db.DataVectorConfig, v0 = against == null ? null : against.Vector;
            Action<string, Func<VectorConfig, string>> att = (name, get) => { if (changed(get(v), v0 == null ? null : get(v0))) list.Add("$JATT," + name + "," + get(v).ToUpper()); };
            att("HBIAS", c => c.HBias);
            att("PBIAS", c => c.PBias);
            att("GYROAID", c => c.GyroAid);
            att("TILTAID", c => c.TiltAid);
            att("MSEP", c => c.MSEP);
            att("HTAU", c => c.HTAU);
            att("HRTAU", c => c.HRTAU);
            att("PTAU", c => c.PTAU);
            att("COGTAU", c => c.COGTAU);
            att("SPDTAU", c => c.SPDTAU);
            att("NEGTILT", c => c.NegativeTilt);
            att("FLIPBRD", c => c.FlipBoard);
            att("LEVEL", c => c.Level);
            att("EXACT", c => c.Exact);
            att("NMEAHE", c => c.NMEAHE == "HE" ? "1" : c.NMEAHE == "GP" ? "0" : c.NMEAHE);
            att("HIGHMP", c => c.HIGHMP);
            att("ROLL", c => c.BindRollConfig == "Roll" ? "YES" : c.BindRollConfig == "Pitch" ? "NO" : c.BindRollConfig);
            string raim = v.RAIMHPR + "," + v.RAIMProbHPR + "," + v.RAIMProbFalse;
            if (v.RAIMHPR.Length > 0 && changed(raim, v0 == null ? null : v0.RAIMHPR + "," + v0.RAIMProbHPR + "," + v0.RAIMProbFalse))
                list.Add("$JRAIM," + raim);

            list.AddRange(PortCommands(db.DataConfigPortA, against == null ? null : against.A, "PORTA"));
            list.AddRange(PortCommands(db.DataConfigPortB, against == null ? null : against.B, "PORTB"));
            list.AddRange(PortCommands(db.DataConfigPortC, against == null ? null : against.C, "PORTC"));
            return list;
        }

        private static readonly string[][] messageNames =
        {
            new[] { "GGA", "GPGGA" }, new[] { "GLL", "GPGLL" }, new[] { "GNS", "GPGNS" }, new[] { "GRS", "GPGRS" }, new[] { "GSA", "GPGSA" },
            new[] { "GST", "GPGST" }, new[] { "GSV", "GPGSV" }, new[] { "RD1", "D1" }, new[] { "RMC", "GPRMC" }, new[] { "RRE", "GPRRE" },
            new[] { "VTG", "GPVTG" }, new[] { "ZDA", "GPZDA" }, new[] { "HPR", "PSAT,HPR" }, new[] { "ROT", "GPROT" }, new[] { "HDT", "GPHDT" },
            new[] { "HEV", "GPHEV" }, new[] { "HDG", "GPHDG" }, new[] { "GNGNS", "GNGNS" }, new[] { "GNGSA", "GNGSA" }, new[] { "GLGSV", "GLGSV" },
            new[] { "PASHR", "PASHR" }, new[] { "PTSS1", "PTSS1" }, new[] { "ALM", "GPALM" }, new[] { "DTM", "GPDTM" }, new[] { "HDM", "GPHDM" },
        };

        private static List<string> PortCommands(PortConfig p, PortConfig before, string port)
        {
            var list = new List<string>();
            if (p.iBaudRate > 0 && (before == null || before.iBaudRate != p.iBaudRate))
                list.Add("$JBAUD," + p.iBaudRate + "," + port);
            foreach (string[] m in messageNames)
            {
                var prop = typeof(PortConfig).GetProperty("s" + m[0] + "Rate");
                string now = (string)prop.GetValue(p, null);
                if (before != null && now == (string)prop.GetValue(before, null)) continue;
                if (before == null && RateNumber(now) == "0") continue;
                list.Add("$JASC," + m[1] + "," + RateNumber(now) + "," + port);
            }
            return list;
        }

        /// <summary>"Off", "1 Hz", "5 sec" and the like as the number (Hz) $JASC takes.</summary>
        private static string RateNumber(string rate)
        {
            if (rate == null || rate.ToUpper().StartsWith("OFF")) return "0";
            Match m = Regex.Match(rate, @"\d+(\.\d+)?");
            if (!m.Success) return "0";
            return rate.Contains("sec") ? (1.0 / double.Parse(m.Value, Inv)).ToString(Inv) : m.Value;
        }

        /// <summary>Sets a message's rate (Hz; the message as $JASC names it) in a port's settings, as the messages screen lists it.</summary>
        public static void SetRate(PortConfig p, string message, double hz)
        {
            string[] m = messageNames.FirstOrDefault(n => n[1] == message);
            string text = hz <= 0 ? "Off" : hz < 1 ? (1 / hz).ToString("0", Inv) + " sec" : hz.ToString(Inv) + " Hz";
            if (m != null)
                typeof(PortConfig).GetProperty("s" + m[0] + "Rate").SetValue(p, text, null);
        }
        #endregion
    }
}

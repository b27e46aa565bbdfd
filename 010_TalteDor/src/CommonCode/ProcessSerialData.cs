/*
 * Turns raw bytes from a receiver connection into complete text lines and writes the values they
 * carry into the shared GPSDatabase. processor_NewSerialDataReceived buffers partial input, takes
 * out finished lines, echoes each to the terminal, parses it and then raises NewASCIIData for it.
 * ParseLine sends "$>" replies to ParseReply and the recognised NMEA and proprietary sentences to
 * their handlers. GSV messages are gathered across a cycle in lists kept between calls, so a
 * cycle's lines must arrive in order. A parse failure affects only its own line, and values from
 * earlier lines stay.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CommonCode
{
    /// <summary>
    /// Reads the receiver's text output on a serial, TCP/IP or demo-file connection: NMEA
    /// sentences (position, course, heading, rate of turn, attitude, DOPs, error statistics,
    /// satellites in view) and the "$>" replies to commands, and puts their values in GPSDatabase.
    /// Every line also goes to the terminal.
    /// </summary>
    public class ProcessSerialData : IProcessor
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly GPSDatabase db = GPSDatabase.Instance;
        /// <summary>
        /// Holds the unfinished tail of the input between calls; it is also the lock for the
        /// receive and clear methods.
        /// </summary>
        private readonly StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// Each entry is {PRN, elevation, azimuth, SNR}. The entries persist across calls until the
        /// last message of a GSV cycle copies them out; GPS and GLONASS keep separate lists.
        /// </summary>
        private readonly List<int[]> gsvGps = new List<int[]>(), gsvGlo = new List<int[]>();

        public event NMEADataEventArgs NewASCIIData;
        public event BinaryDataEventArgs NewBinaryData;
        public event CorrectionDataEventArgs NewCorrectionsData;
        public event NewSerialDataToWriteEventArgs NewSerialDataToWrite;

        public void ClearSerialBuffer()
        {
            // Takes the same lock as processor_NewSerialDataReceived, so clearing cannot land
            // halfway through splitting.
            lock (buffer) buffer.Length = 0;
        }

        public void ClearSerialBuffer(object sender, EventArgs e)
        {
            ClearSerialBuffer();
        }

        /// <summary>Takes bytes from the stream and handles each complete line.</summary>
        public void processor_NewSerialDataReceived(object sender, byte[] data, int size)
        {
            var lines = new List<string>();
            lock (buffer)
            {
                // Everything up to the last '\n' is taken out and the rest stays for the next
                // call. A buffer ending "...\r\n$GPR" keeps "$GPR". Trim removes the '\r' of CRLF
                // endings, and blank lines are dropped. Input with no newline yet returns without
                // handling anything.
                buffer.Append(Encoding.ASCII.GetString(data, 0, size));
                string all = buffer.ToString();
                int end = all.LastIndexOf('\n');
                if (end < 0) return;
                buffer.Remove(0, end + 1);
                foreach (string l in all.Substring(0, end).Split('\n'))
                    if (l.Trim().Length > 0) lines.Add(l.Trim());
            }
            // Lines are collected under the lock but parsed after it is released, so the stream
            // can keep appending while parsing runs.
            foreach (string line in lines)
            {
                db.AddToTerminalData(line + "\r\n");
                try
                {
                    ParseLine(line);
                }
                catch (Exception)
                {
                    // a damaged line is shown in the terminal but leaves the database as it was
                }
                // Raised for every line, whether or not it parsed.
                if (NewASCIIData != null) NewASCIIData(this, line);
            }
        }

        /// <summary>
        /// An empty or unreadable field becomes 0.0, so missing values show as zero instead of
        /// failing the whole sentence.
        /// </summary>
        private static double Num(string s)
        {
            double v;
            return double.TryParse(s, NumberStyles.Float, Inv, out v) ? v : 0.0;
        }

        /// <summary>
        /// Reads NMEA ddmm.mmmm or dddmm.mmmm: the two digits before the point are minutes.
        /// "4807.038" gives 48 + 7.038/60 = 48.1173; "01131.000" with W gives -(11 + 31/60) =
        /// -11.5167. A value shorter than four characters, including an empty one, gives 0.
        /// </summary>
        private static double Degrees(string value, string hemisphere)
        {
            if (value.Length < 4) return 0.0;
            int dot = value.IndexOf('.');
            int degLen = (dot < 0 ? value.Length : dot) - 2;
            double d = Num(value.Substring(0, degLen)) + Num(value.Substring(degLen)) / 60.0;
            return hemisphere == "S" || hemisphere == "W" ? -d : d;
        }

        public void ParseLine(string line)
        {
            // The checksum after '*' is cut off so the last field holds only its value; a '*' in
            // the first position is left in place.
            int star = line.IndexOf('*');
            if (star > 0) line = line.Substring(0, star);
            string[] f = line.Split(',');
            if (line.StartsWith("$>"))
            {
                ParseReply(f);
                return;
            }
            if (f[0] == "$RD1" && f.Length > 16)
                ParseRD1(f);
            if (f[0] == "$PSAT" && f.Length > 5 && f[1] == "HPR")
            {
                db.DataVectorConfig.fHeading = (float)Num(f[3]);
                db.DataVectorConfig.dPitch = Num(f[4]);
                db.DataVectorConfig.dRoll = Num(f[5]);
            }
            // "$RD1" and "$PSAT" are too short to pass this test, so they stop here after their
            // handling above. The talker is used only to choose GLONASS for GSV, so GP, GN and
            // other talkers reach the same cases.
            if (f[0].Length < 6 || f[0][0] != '$') return;
            string talker = f[0].Substring(1, 2);
            string type = f[0].Substring(3);

            switch (type)
            {
                // A GGA with too few fields throws when it reaches a missing index; the exception
                // is caught by the caller and the fields assigned before that point keep their new
                // values.
                case "GGA":
                    db.sTimeString = f[1];
                    db.Latitude = Degrees(f[2], f[3]);
                    db.Longitude = Degrees(f[4], f[5]);
                    SetFixQuality((int)Num(f[6]));
                    db.DataRxConfig.UsedL1Sats = ((int)Num(f[7])).ToString();
                    db.HDOP = (float)Num(f[8]);
                    // Field 9 is the altitude; the geoid separation in field 11 is not added.
                    db.Height = (float)Num(f[9]);
                    db.AgeOfDiff = (int)Num(f[13]);
                    db.ReferenceStationID = (int)Num(f[14]);
                    break;
                case "RMC":
                    db.sTimeString = f[1];
                    // Converts knots to m/s, so 10 knots becomes 5.144 m/s. The date field is
                    // ddmmyy and the year is taken as 2000 plus yy; non-digit text throws and ends
                    // the sentence.
                    db.fSpeed = (float)(Num(f[7]) / 1.943844);
                    db.fCOG = (float)Num(f[8]);
                    if (f[9].Length == 6)
                    {
                        db.iUTCDay = int.Parse(f[9].Substring(0, 2));
                        db.iUTCMonth = int.Parse(f[9].Substring(2, 2));
                        db.iUTCYear = 2000 + int.Parse(f[9].Substring(4, 2));
                    }
                    break;
                case "VTG":
                    db.fCOG = (float)Num(f[1]);
                    // Field 7 is km/h, so 36 becomes 10 m/s; course comes from field 1, the true
                    // course.
                    db.fSpeed = (float)(Num(f[7]) / 3.6);
                    break;
                case "HDT":
                    db.DataVectorConfig.fHeading = (float)Num(f[1]);
                    // An empty heading field stores 0 and clears both flags.
                    db.DataVectorConfig.ValidHeading = f[1].Length > 0;
                    db.DataVectorConfig.HeadingFromGPS = f[1].Length > 0;
                    break;
                case "ROT":
                    db.DataVectorConfig.fROT = (float)Num(f[1]);
                    break;
                case "GSA":
                    db.PDOP = (float)Num(f[15]);
                    // Overwrites the HDOP set by GGA, so whichever of the two sentences came last
                    // is shown.
                    db.HDOP = (float)Num(f[16]);
                    db.VDOP = (float)Num(f[17]);
                    break;
                case "GST":
                    // GST supplies the RMS, the error ellipse and the per-axis sigmas; sPrecision
                    // reads sigmaLatitude and sigmaLongitude.
                    db.StdDevResiduals = (float)Num(f[2]);
                    db.fErrorEllipseSigmaA = (float)Num(f[3]);
                    db.fErrorEllipseSigmaB = (float)Num(f[4]);
                    db.fErrorEllipseAzimuth = (float)Num(f[5]);
                    db.sigmaLatitude = (float)Num(f[6]);
                    db.sigmaLongitude = (float)Num(f[7]);
                    db.sigmaAltitude = (float)Num(f[8]);
                    break;
                case "GSV":
                    // Only the GL talker fills the GLONASS list; GP, GN and every other talker
                    // share the GPS list.
                    ParseGSV(talker == "GL" ? gsvGlo : gsvGps, talker == "GL", f);
                    break;
            }
        }

        private void SetFixQuality(int quality)
        {
            // GGA qualities 1, 2, 4 and 5 map to AUT, DIF, FIX and FLT; 0, 3 and any other value
            // give "NO" and status 0.
            switch (quality)
            {
                case 1: db.iARMStatus = 21; db.DataRxConfig.DiffMode = "AUT"; break;
                case 2: db.iARMStatus = 23; db.DataRxConfig.DiffMode = "DIF"; break;
                case 4: db.iARMStatus = 31; db.DataRxConfig.DiffMode = "FIX"; break;
                case 5: db.iARMStatus = 31; db.DataRxConfig.DiffMode = "FLT"; break;
                default: db.iARMStatus = 0; db.DataRxConfig.DiffMode = "NO"; break;
            }
        }

        /// <summary>Collects one GSV cycle (PRN, elevation, azimuth, SNR per satellite) and stores it on the last message.</summary>
        private void ParseGSV(List<int[]> sats, bool glonass, string[] f)
        {
            // Message 1 starts a new cycle. Each message carries up to four blocks of four fields
            // from index 4, and an incomplete trailing block is skipped. In a three-message cycle
            // of 10 satellites, messages 1 and 2 add four each and message 3 adds two and then
            // stores them.
            int total = (int)Num(f[1]), number = (int)Num(f[2]);
            if (number == 1) sats.Clear();
            for (int i = 4; i + 3 < f.Length; i += 4)
                sats.Add(new[] { (int)Num(f[i]), (int)Num(f[i + 1]), (int)Num(f[i + 2]), (int)Num(f[i + 3]) });
            if (number != total) return;

            int[] prn = glonass ? db.GLOPRN : db.PRN;
            int[] el = glonass ? db.GLOElevations : db.Elevations;
            int[] az = glonass ? db.GLOAzimuths : db.Azimuths;
            float[] snr = glonass ? db.fGLOL1SNRs : db.fGPSL1SNRs;
            int above = 0;
            // Runs over the array length, so satellites beyond it are dropped and unused slots are
            // set to 0. Ten satellites in 16 slots leave slots 10–15 zeroed.
            for (int i = 0; i < prn.Length; i++)
            {
                bool have = i < sats.Count;
                prn[i] = have ? sats[i][0] : 0;
                el[i] = have ? sats[i][1] : 0;
                az[i] = have ? sats[i][2] : 0;
                snr[i] = have ? sats[i][3] : 0;
                if (have && sats[i][1] > 0) above++;
            }
            // Only GPS cycles update the tracked and above-mask counts; a GLONASS cycle changes
            // only its own arrays.
            if (!glonass)
            {
                db.iSatsTracked = Math.Min(sats.Count, prn.Length);
                db.iStasAboveMask = above;
            }
        }

        /// <summary>
        /// Reads the receiver's correction-service status: SBAS PRNs and bit error rates, beacon
        /// frequency, bit rate, signal strength, SNR, throughput, word error rate, station and
        /// health, and the L-band frequency, bit rate and bit error rate.
        /// </summary>
        private void ParseRD1(string[] f)
        {
            // Fields 2–5 hold the two SBAS PRNs and their bit error rates, 6–13 the beacon values
            // and 14–16 the L-band values.
            db.iSBAS_PRN1 = (int)Num(f[2]);
            db.iSBAS_PRN2 = (int)Num(f[3]);
            db.iSBAS_PRN1_BER = (int)Num(f[4]);
            db.iSBAS_PRN2_BER = (int)Num(f[5]);
            db.lSBASBER1.Add(db.iSBAS_PRN1_BER);
            db.lSBASBER2.Add(db.iSBAS_PRN2_BER);
            // Keeps the newest 100 entries by dropping the oldest from both lists together.
            if (db.lSBASBER1.Count > 100) { db.lSBASBER1.RemoveAt(0); db.lSBASBER2.RemoveAt(0); }
            db.BeaconFrequency = f[6];
            db.BeaconBaudrate = f[7];
            db.BeaconSS = (int)Num(f[8]);
            db.BeaconSNR = (int)Num(f[9]);
            db.BeaconMTP = (int)Num(f[10]);
            db.BeaconWER = (int)Num(f[11]);
            db.BeaconID = f[12];
            db.BeaconHealth = f[13];
            db.Omnistar_FreqUsed = Num(f[14]);
            db.Omnistar_baud = (int)Num(f[15]);
            db.Omnistar_BER = (int)Num(f[16]);
        }

        /// <summary>Reads the "$>" reply to a setting query or change.</summary>
        private void ParseReply(string[] f)
        {
            // Strips "$>" to leave the command name, so "$>JT,..." becomes "JT"; firstValue is ""
            // when the reply has no comma.
            string cmd = f[0].Substring(2);
            string firstValue = f.Length > 1 ? f[1] : "";
            switch (cmd)
            {
                case "JI":
                    // Replies with fewer fields than a case needs return without changing
                    // anything.
                    if (f.Length < 9) return;
                    db.SerialNumber = (int)Num(f[1]);
                    db.FleetNumber = f[2];
                    db.HardwareVersion = f[3];
                    db.ProductionDateCode = f[4];
                    db.InUseAppFWVersion = f[7];
                    db.DSPVersion = f[8];
                    db.bValidJI = true;
                    break;
                case "JT": db.ReceiverEngine = firstValue; db.bValidJT = true; break;
                case "JSYSVER": db.Sysver = firstValue; break;
                // The version text is joined back with commas because it may itself contain
                // commas.
                case "JVERSION": db.ControlVersion = string.Join(",", f, 1, f.Length - 1); db.bValidJVersion = true; break;
                case "JAPP":
                    if (f.Length < 4) return;
                    db.InUseApplicationName = f[1];
                    db.OtherApplicationName = f[2];
                    db.iInUseApplicationNumber = (int)Num(f[3]);
                    db.bValidJAPP = true;
                    break;
                case "JK":
                    int k;
                    // The value is hexadecimal: "1F" is 31, which SubscriptionString shows as SBAS
                    // BEACON LBAND RTK GLONASS. bValidJK is set even when the value does not
                    // parse.
                    if (int.TryParse(firstValue, NumberStyles.HexNumber, Inv, out k)) db.RxSubscriptionValue = k;
                    db.bValidJK = true;
                    break;
                case "JDIFF": db.DataRxConfig.DiffSource = firstValue; break;
                case "JAGE": db.DataRxConfig.MaxDiffAge = firstValue; break;
                case "JMASK": db.DataRxConfig.MaskAngle = firstValue; break;
                case "JNP": db.DataRxConfig.Decimals = firstValue; db.bValidJNP = true; break;
                case "JSMOOTH": db.DataRxConfig.SmoothingTime = firstValue; break;
                case "JSBASPRN":
                    // All values are kept as one comma-separated text; auto mode is recorded when
                    // the first value is AUTO.
                    db.DataRxConfig.SBASPRNS = string.Join(",", f, 1, f.Length - 1);
                    db.bSBAS_AutoMode = firstValue == "AUTO";
                    break;
                case "JBAUD":
                    // "$>JBAUD,baud,port": the port the program talks on, as Receiver Info and $JASC name it
                    db.DataConfigPortA.iBaudRate = (int)Num(firstValue);
                    if (f.Length > 2) db.DataRxConfig.Thisport = f[2];
                    break;
                case "JSHOW":
                    // "$>JSHOW,ASC,message,rate,port": a message's output rate on a port, as $JASC sets it
                    string port = f[f.Length - 1];
                    PortConfig p = port == "PORTA" ? db.DataConfigPortA : port == "PORTB" ? db.DataConfigPortB : port == "PORTC" ? db.DataConfigPortC : null;
                    if (firstValue == "ASC" && f.Length >= 5 && p != null)
                        SerialConfigurator.SetRate(p, string.Join(",", f, 2, f.Length - 4), Num(f[f.Length - 2]));
                    break;
                case "JRAIM":
                    if (f.Length < 4) return;
                    db.DataVectorConfig.RAIMHPR = f[1];
                    db.DataVectorConfig.RAIMProbHPR = f[2];
                    db.DataVectorConfig.RAIMProbFalse = f[3];
                    db.bValidRAIM = true;
                    break;
                case "JWCONFIG":
                    // True only when the second value is exactly "0"; a missing value gives false.
                    db.DataVectorConfig.MasterSNR = f.Length > 2 && f[2] == "0";
                    break;
                case "JATT":
                    if (f.Length < 3) return;
                    // f[1] names the attitude setting and f[2] holds its value; names not listed
                    // in ParseAttitudeSetting are ignored.
                    ParseAttitudeSetting(f[1], f[2]);
                    break;
            }
        }

        /// <summary>
        /// Stores each value as unparsed text. The bValid* flags record which of these settings the
        /// receiver has answered.
        /// </summary>
        private void ParseAttitudeSetting(string name, string value)
        {
            VectorConfig v = db.DataVectorConfig;
            switch (name)
            {
                case "HBIAS": v.HBias = value; break;
                case "PBIAS": v.PBias = value; break;
                case "GYROAID": v.GyroAid = value; break;
                case "TILTAID": v.TiltAid = value; db.bValidTiltaid = true; break;
                case "MSEP": v.MSEP = value; db.bValidMSEP = true; break;
                case "CSEP": v.CSEP = value; db.bValidCSEP = true; break;
                case "HTAU": v.HTAU = value; break;
                case "HRTAU": v.HRTAU = value; break;
                case "COGTAU": v.COGTAU = value; break;
                case "SPDTAU": v.SPDTAU = value; break;
                case "NEGTILT": v.NegativeTilt = value; db.bValidNegativeTilt = true; break;
                case "FLIPBRD": v.FlipBoard = value; db.bValidFlipBoard = true; break;
                case "LEVEL": v.Level = value; db.bValidLevel = true; break;
                case "HIGHMP": v.HIGHMP = value; db.bValidHighMP = true; break;
            }
        }
    }
}

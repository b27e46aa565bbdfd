// The simulated receiver's CAN side (part of the receiver stand-in, see Receiver.cs): it claims its
// address as a device of the 0x91 family, answers the proprietary single- and multi-frame queries
// and writes on PGN 0xEF00 / 0x1EF00, takes text commands sent as multi-frame 0xA008, and broadcasts
// the NMEA 2000 messages for position, COG/SOG, heading, rate of turn, attitude, DOPs, satellites in
// view, error statistics and system time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimReceiver
{
    public struct Frame
    {
        public uint Id;
        public byte Type;      // 2 = extended 29-bit identifier
        public byte[] Data;
        public Frame(uint id, byte[] data) { Id = id; Type = 2; Data = data; }
    }

    public class CanSide
    {
        /// <summary>
        /// The address is fixed. This stub claims 0x80 and never gives it up or moves to another
        /// one. An NMEA 2000 / J1939 node that loses an address-claim contention must yield that
        /// address.
        /// </summary>
        public const byte Address = 0x80;
        private readonly Receiver rx;
        private readonly Action<List<Frame>> send;     // frames of one message are sent together
        private byte tool = 0xFF;
        private List<byte> inbound;
        private int inboundLength, inboundId, inboundTool;
        private byte fastSeq;
        private readonly Dictionary<int, byte[]> stored = new Dictionary<int, byte[]>();

        private class Field { public string Key; public char Kind; public double Scale; }
        private static readonly Dictionary<int, Field> fields = new Dictionary<int, Field>();

        static CanSide()
        {
            Add(0x0C, "BAUD", 'i', 1); Add(0x0D, "MASK", 'b', 1); Add(0x0E, "TILTAID", 'y', 1);
            Add(0x10, "HBIAS", 'i', 1000); Add(0x11, "PBIAS", 's', 1000); Add(0x12, "GYROAID", 'y', 1);
            Add(0x16, "HIGHMP", 'y', 1); Add(0x18, "AGE", 's', 1); Add(0x1D, "MASTER", 'b', 1);
            Add(0x22, "MSEP", 'i', 1000); Add(0x23, "CSEP", 'i', 1000); Add(0x26, "NP", 'b', 1);
            Add(0x27, "SMOOTH", 's', 1); Add(0x28, "HTAU", 's', 10); Add(0x29, "HRTAU", 's', 10);
            Add(0x2A, "COGTAU", 's', 10); Add(0x2B, "SPDTAU", 's', 10); Add(0x2C, "NEGTILT", 'y', 1);
            Add(0x2D, "FLIPBRD", 'y', 1); Add(0x2E, "LEVEL", 'y', 1);
        }

        private static void Add(int id, string key, char kind, double scale)
        {
            fields[id] = new Field { Key = key, Kind = kind, Scale = scale };
        }

        public CanSide(Receiver receiver, Action<List<Frame>> sender)
        {
            rx = receiver;
            send = sender;
        }

        private static readonly string[] diffSources = { "PORTA", "PORTB", "BEACON", "SBAS", "RTK", "LBAND", "X", "NONE" };

        /// <summary>Handles one frame from the bus.</summary>
        public void Receive(Frame f)
        {
            if (rx.Silent || f.Type != 2) return;
            uint pf = (f.Id >> 16) & 0xFF;
            uint ps = (f.Id >> 8) & 0xFF;
            bool dataPage = ((f.Id >> 24) & 1) == 1;
            byte from = (byte)(f.Id & 0xFF);

            // Only byte 1 of the requested PGN is compared, so any ISO request with 0xEE in that
            // byte is answered with the address claim. A J1939 node answers the PGN that was
            // actually requested.
            if (pf == 0xEA && f.Data[1] == 0xEE)
            {
                // ISO request for address claim: claim ours, function code 0x91 in byte 5
                var name = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x91, 0x00, 0x80 };
                Send(new Frame(0x18EEFF00u | Address, name));
                return;
            }
            if (pf != 0xEF || ps != Address) return;
            tool = from;

            if (!dataPage)
            {
                int id = f.Data[0] | (f.Data[1] << 8);
                bool write = (id & 0x2000) != 0;
                id &= ~0x2000;
                if (write) Write(id, f.Data, 2);
                Reply(id);
                return;
            }

            // multi-frame message from the tool
            if (f.Data[0] == 0)
            {
                inboundLength = f.Data[1];
                inboundId = f.Data[2] | (f.Data[3] << 8);
                inboundTool = from;
                inbound = new List<byte>();
                for (int i = 4; i < 8; i++) inbound.Add(f.Data[i]);
            }
            else if (inbound != null)
            {
                for (int i = 1; i < 8; i++) inbound.Add(f.Data[i]);
            }
            else
                return;

            bool isText = (inboundId & ~0x2000) == 0x8008;
            bool isQuery = !isText && (inboundId & 0x2000) == 0;
            int need = isQuery ? 0 : inboundLength;
            if (inbound.Count < need) return;

            byte[] payload = inbound.GetRange(0, Math.Min(inbound.Count, inboundLength)).ToArray();
            inbound = null;
            if (isText)
            {
                string text = Encoding.ASCII.GetString(payload).TrimEnd('\0');
                foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    rx.HandleCommand(line);
                Send(new Frame(0x18EF0000u | ((uint)tool << 8) | Address, new byte[] { 0x08, 0xA0, 0, 0, 0, 0, 0, 0 }));
            }
            else if (isQuery)
                ReplyMulti(inboundId);
            else
            {
                stored[inboundId & ~0x2000] = payload;
                ReplyMulti(inboundId & ~0x2000);
            }
        }

        private void Write(int id, byte[] d, int at)
        {
            Field fl;
            if (fields.TryGetValue(id, out fl))
            {
                double v;
                switch (fl.Kind)
                {
                    case 'i': v = BitConverter.ToInt32(d, at) / fl.Scale; break;
                    case 's': v = BitConverter.ToInt16(d, at) / fl.Scale; break;
                    case 'y': rx.Set(fl.Key, d[at] == 1 ? "YES" : "NO"); return;
                    default: v = d[at]; break;
                }
                rx.Set(fl.Key, fl.Scale == 1000 ? v.ToString("0.000", Receiver.Inv) : fl.Scale == 10 ? v.ToString("0.0", Receiver.Inv) : v.ToString(Receiver.Inv));
                return;
            }
            if (id == 0x08) { rx.Set("DIFF", d[at] < diffSources.Length ? diffSources[d[at]] : "NONE"); return; }
            var copy = new byte[6];
            Array.Copy(d, at, copy, 0, 6);
            stored[id] = copy;
        }

        private byte[] Value(int id)
        {
            Field fl;
            var v = new List<byte>();
            if (fields.TryGetValue(id, out fl))
            {
                string s = rx.Get(fl.Key);
                double num;
                double.TryParse(s.Split(',')[0], NumberStyles.Float, Receiver.Inv, out num);
                switch (fl.Kind)
                {
                    case 'i': v.AddRange(BitConverter.GetBytes((int)Math.Round(num * fl.Scale))); break;
                    case 's': v.AddRange(BitConverter.GetBytes((short)Math.Round(num * fl.Scale))); break;
                    case 'y': v.Add((byte)(s == "YES" ? 1 : 0)); break;
                    default: v.Add((byte)num); break;
                }
                return v.ToArray();
            }
            switch (id)
            {
                case 0x01: return BitConverter.GetBytes(135);
                case 0x02: return BitConverter.GetBytes((short)1201);
                case 0x03: return new byte[] { 1 };
                case 0x04: return new byte[] { 1 };
                case 0x05: return new byte[] { 1, 2, 3, 4, 1, 0 };
                case 0x07: return new byte[] { Address };
                case 0x08: return new byte[] { (byte)Math.Max(0, Array.IndexOf(diffSources, rx.Get("DIFF"))), 10 };
                case 0x09: return BitConverter.GetBytes((ushort)0x0081);
                case 0x0A: return BitConverter.GetBytes(0);
                case 0x0B: return rx.Get("SBASPRN") == "AUTO" ? new byte[] { 135, 138, 0, 1 } : new byte[] { 135, 138, 0, 0 };
                case 0x14: return BitConverter.GetBytes(Receiver.SerialNumber);
                case 0x15:
                    {
                        string[] r = rx.Get("RAIM").Split(',');
                        var b = new List<byte>();
                        for (int i = 0; i < 3; i++)
                            b.AddRange(BitConverter.GetBytes((short)(double.Parse(r[i], Receiver.Inv) * (i == 0 ? 1 : 1000))));
                        return b.ToArray();
                    }
                case 0x17: return new byte[] { 6, 9, 1 };
                case 0x19: return new byte[] { 0xF4, 1, 0, 0, 2 };
                case 0x1A: return new byte[] { 110, 120, 0x7F, 0x19 };
                case 0x1B: return BitConverter.GetBytes((short)0x1B);
                case 0x20: return new byte[] { 3 };
                case 0x21: return Encoding.ASCII.GetBytes(Receiver.Engine);
                case 0x31: return BitConverter.GetBytes(120);
                case 0x32: return new byte[] { 1 };
                case 0x33: return new byte[] { 30, 0, 0 };
                case 0x34: return new byte[] { 0, 0x20, 0, 0xE0, 0xFF };
            }
            byte[] st;
            return stored.TryGetValue(id, out st) ? st : new byte[0];
        }

        private void Reply(int id)
        {
            var d = new byte[8];
            d[0] = (byte)id; d[1] = (byte)(id >> 8);
            byte[] v = Value(id);
            Array.Copy(v, 0, d, 2, Math.Min(6, v.Length));
            Send(new Frame(0x18EF0000u | ((uint)tool << 8) | Address, d));
        }

        private byte[] MultiValue(int id)
        {
            switch (id)
            {
                case 0x8001: return Encoding.ASCII.GetBytes("2.000\0");
                case 0x8004: return Encoding.ASCII.GetBytes(Receiver.ControllerName);
                case 0x8005: return new byte[] { 0, 0, 0, 0 };
                case 0x800B: return Encoding.ASCII.GetBytes("VS331 COMPASS\0");
                case 0x800A:
                    {
                        var b = new List<byte> { 1, 7 };
                        b.AddRange(BitConverter.GetBytes((uint)15012024));
                        b.Add(58);
                        b.AddRange(Encoding.ASCII.GetBytes(Receiver.FirmwareVersion + "\0"));
                        return b.ToArray();
                    }
            }
            byte[] st;
            return stored.TryGetValue(id, out st) ? st : new byte[] { 0, 0, 0, 0 };
        }

        private void ReplyMulti(int id)
        {
            byte[] p = MultiValue(id);
            uint can = 0x19EF0000u | ((uint)tool << 8) | Address;
            var frames = new List<Frame>();
            var d = new byte[8];
            d[0] = 0; d[1] = (byte)(p.Length + 2); d[2] = (byte)id; d[3] = (byte)(id >> 8);
            int pos = 0;
            for (int i = 4; i < 8 && pos < p.Length; i++) d[i] = p[pos++];
            frames.Add(new Frame(can, d));
            for (byte n = 1; pos < p.Length; n++)
            {
                d = new byte[8];
                d[0] = n;
                for (int i = 1; i < 8 && pos < p.Length; i++) d[i] = p[pos++];
                frames.Add(new Frame(can, d));
            }
            send(frames);
        }

        private void Send(Frame f)
        {
            send(new List<Frame> { f });
        }

        #region NMEA 2000 broadcasts
        private static uint Pgn(int pgn, int priority) { return ((uint)priority << 26) | ((uint)pgn << 8) | Address; }
        private static ushort Rad(double degrees) { return (ushort)Math.Round(((degrees % 360 + 360) % 360) * Math.PI / 180.0 * 10000.0); }

        private void FastPacket(int pgn, byte[] p)
        {
            uint id = Pgn(pgn, 3);
            byte seq = (byte)((fastSeq++ & 7) << 5);
            var frames = new List<Frame>();
            var d = new byte[8];
            for (int i = 0; i < 8; i++) d[i] = 0xFF;
            d[0] = seq; d[1] = (byte)p.Length;
            int pos = 0;
            for (int i = 2; i < 8 && pos < p.Length; i++) d[i] = p[pos++];
            frames.Add(new Frame(id, d));
            for (byte n = 1; pos < p.Length; n++)
            {
                d = new byte[8];
                for (int i = 0; i < 8; i++) d[i] = 0xFF;
                d[0] = (byte)(seq | n);
                for (int i = 1; i < 8 && pos < p.Length; i++) d[i] = p[pos++];
                frames.Add(new Frame(id, d));
            }
            send(frames);
        }

        private static byte[] Bytes(params object[] parts)
        {
            var b = new List<byte>();
            foreach (object o in parts)
            {
                if (o is byte) b.Add((byte)o);
                else if (o is short) b.AddRange(BitConverter.GetBytes((short)o));
                else if (o is ushort) b.AddRange(BitConverter.GetBytes((ushort)o));
                else if (o is int) b.AddRange(BitConverter.GetBytes((int)o));
                else if (o is uint) b.AddRange(BitConverter.GetBytes((uint)o));
                else if (o is long) b.AddRange(BitConverter.GetBytes((long)o));
            }
            return b.ToArray();
        }

        /// <summary>Sends one second's worth of NMEA 2000 broadcasts.</summary>
        public void Broadcast()
        {
            if (rx.Silent || tool == 0xFF) return;
            DateTime now = rx.Now;
            ushort date = (ushort)(now.Date - new DateTime(1970, 1, 1)).TotalDays;
            uint time = (uint)(now.TimeOfDay.TotalMilliseconds * 10);

            Send(new Frame(Pgn(126992, 3), Bytes((byte)0, (byte)0xF0, date, time)));
            Send(new Frame(Pgn(129026, 2), Bytes((byte)0, (byte)0xFC, Rad(rx.Course), (ushort)(rx.SpeedMps * 100), (ushort)0xFFFF)));
            Send(new Frame(Pgn(127250, 2), Bytes((byte)0, Rad(rx.Heading), (short)0x7FFF, (short)0x7FFF, (byte)0xFD)));
            Send(new Frame(Pgn(127251, 2), Bytes((byte)0, (int)(rx.RateOfTurn / 60.0 * Math.PI / 180.0 * 32000000.0), (byte)0xFF, (byte)0xFF, (byte)0xFF)));
            Send(new Frame(Pgn(127257, 3), Bytes((byte)0, (short)Rad(rx.Heading), (short)(rx.Pitch * Math.PI / 180 * 10000), (short)(rx.Roll * Math.PI / 180 * 10000), (byte)0xFF)));
            Send(new Frame(Pgn(129539, 6), Bytes((byte)0, (byte)0xD3, (short)(rx.Hdop * 100), (short)(rx.Vdop * 100), (short)0x7FFF)));

            // The geoidal separation (-17 m), the reference station (133) and the correction age
            // are fixed here. The age is 400 in 0.01 s units, so 4.00 s. A real fix takes these
            // values from its correction link.
            var pos = Bytes((byte)0, date, time, (long)(rx.Latitude * 1e16), (long)(rx.Longitude * 1e16), (long)(rx.Height * 1e6),
                (byte)0x21, (byte)0xFC, (byte)rx.SatellitesUsed, (short)(rx.Hdop * 100), (short)(rx.Pdop * 100),
                (int)(-17.0 * 100), (byte)1, (ushort)(0x0085 << 4 | 0x0 /* station 133 */), (short)400);
            // reference station id sits in bits 4..15 of bytes 43-44
            FastPacket(129029, pos);

            var sats = rx.Satellites;
            var sv = new List<byte> { 0, 0xFD, (byte)sats.Count };
            foreach (var s in sats)
                sv.AddRange(Bytes((byte)s.Prn, (short)(s.Elevation * Math.PI / 180 * 10000), Rad(s.Azimuth), (ushort)(s.Snr * 100), (int)0, (byte)0xF2));
            FastPacket(129540, sv.ToArray());

            // These pseudorange error statistics are constants and do not follow the simulated
            // motion or satellites; a real receiver reports its current estimates.
            FastPacket(129542, Bytes((byte)0, (ushort)50, (ushort)40, (ushort)30, Rad(45), (ushort)30, (ushort)25, (ushort)60));
        }
        #endregion
    }
}

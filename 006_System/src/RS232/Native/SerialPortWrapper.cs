/*
 * The port is held as a kernel32 handle, and every read and write goes through Io as a single
 * ReadFile or WriteFile. Open builds the device name, opens it exclusively, applies a DCB built
 * from Cnfg plus the read timeouts, and only then starts the receive thread. The caller and that
 * thread share the Cancel flag: Close sets it, waits for the thread, then closes the handle. A
 * failed read ends the thread and goes to WithEvents.Error, while a failed write throws to the
 * caller of Send.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace RS232.Native
{
    /// <summary>
    /// Line speeds; each value is the bit rate itself, as the comm driver takes it.
    /// </summary>
    public enum LineSpeed : uint
    {
        Baud_110 = 110, Baud_300 = 300, Baud_600 = 600, Baud_1200 = 1200, Baud_2400 = 2400,
        Baud_4800 = 4800, Baud_9600 = 9600, Baud_14400 = 14400, Baud_19200 = 19200,
        Baud_38400 = 38400, Baud_56000 = 56000, Baud_57600 = 57600, Baud_115200 = 115200,
        Baud_128000 = 128000, Baud_256000 = 256000
    }

    /// <summary>
    /// Callbacks a SerialPort reports through besides its DataReceived event.
    /// </summary>
    public class WithEvents
    {
        /// <summary>Called with the reason when the receive thread stops on a failed read.</summary>
        public StrnFunc Error;
    }

    /// <summary>
    /// Line settings that Open applies to the port.
    /// </summary>
    public class SerialConfig
    {
        /// <summary>
        /// The defaults are 9600 bit/s, eight data bits, no parity, one stop bit, no flow control
        /// and both control lines disabled. Open reads these values through MakeDcb, so changing
        /// them on an open port has no effect until the next Open.
        /// </summary>
        public string PortName { get; set; } = "COM1";
        public LineSpeed BaudRate { get; set; } = LineSpeed.Baud_9600;
        public ByteSize DataBits { get; set; } = ByteSize.Eight;
        public Parity Parity { get; set; } = Parity.None;
        public StopBits StopBits { get; set; } = StopBits.One;
        public Handshake FlowCtrl { get; set; } = Handshake.None;
        public PinState DtrControl { get; set; } = PinState.Disable;
        public PinState RtsControl { get; set; } = PinState.Disable;
    }

    /// <summary>
    /// A serial port over the Win32 comm calls of kernel32: Open applies Cnfg and starts a thread
    /// that raises DataReceived with each chunk read; Send writes. With Overlapped the handle is
    /// opened for overlapped I/O and every read and write waits on its own event.
    /// </summary>
    public class SerialPort
    {
        /// <summary>
        /// This is the longest wait of an idle read. It also sets how quickly the receive loop
        /// notices Cancel, and ten times it (500 ms) is how long Close waits for the thread.
        /// </summary>
        private const int ReadWaitMs = 50;
        private readonly WithEvents _ev;
        private IntPtr _handle = Win32.INVALID_HANDLE_VALUE;
        private Thread _rx;
        /// <summary>
        /// Volatile because the receive thread reads it on every loop while Close sets it from
        /// another thread.
        /// </summary>
        private volatile bool _cancel;

        public SerialPort(WithEvents ev)
        {
            _ev = ev;
            Cnfg = new SerialConfig();
        }

        public SerialConfig Cnfg { get; private set; }
        /// <summary>
        /// Read when the handle is created and again on every Io call, so it must keep its
        /// Open-time value for as long as the port is open.
        /// </summary>
        public bool Overlapped { get; set; }
        /// <summary>Set to stop the receive thread; Open clears it.</summary>
        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public bool IsOpen { get { return _handle != Win32.INVALID_HANDLE_VALUE; } }
        public event Action<byte[]> DataReceived;

        /// <summary>
        /// Opens COM<paramref name="portNumber"/>, or Cnfg.PortName when it is 0, applies the line
        /// settings and starts receiving. False when the port is open already or cannot be set up.
        /// </summary>
        public bool Open(int portNumber)
        {
            if (IsOpen)
                return false;
            // Any number above 0 wins over Cnfg.PortName, so 12 gives COM12. A value of 0 or below
            // uses the configured name.
            string name = portNumber > 0 ? "COM" + portNumber : Cnfg.PortName;
            // The \\.\ device prefix is needed to open COM10 and above, so COM12 becomes
            // \\.\COM12. Names that do not start with COM (compared case-insensitively) are passed
            // as given.
            if (name.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                name = @"\\.\" + name;
            // Share mode 0 opens the port exclusively, and OPEN_EXISTING fails rather than
            // creating anything when no such device exists.
            IntPtr h = Win32.CreateFile(name, Win32.GENERIC_READ | Win32.GENERIC_WRITE, 0, IntPtr.Zero,
                Win32.OPEN_EXISTING, Overlapped ? Win32.FILE_FLAG_OVERLAPPED : 0, IntPtr.Zero);
            if (h == Win32.INVALID_HANDLE_VALUE)
                return false;
            var dcb = MakeDcb();
            var timeouts = new Win32.COMMTIMEOUTS
            {   // a read returns as soon as bytes are there, or empty after ReadWaitMs
                ReadIntervalTimeout = uint.MaxValue,
                ReadTotalTimeoutMultiplier = uint.MaxValue,
                ReadTotalTimeoutConstant = ReadWaitMs
            };
            // On a setup failure the new handle is closed before returning. _handle was never
            // assigned, so IsOpen stays false, and SetCommTimeouts is skipped when SetCommState
            // fails.
            if (!Win32.SetCommState(h, ref dcb) || !Win32.SetCommTimeouts(h, ref timeouts))
            {
                Win32.CloseHandle(h);
                return false;
            }
            _handle = h;
            // Cleared before the thread starts, so a Cancel left set by an earlier Close cannot
            // end the new thread at once.
            Cancel = false;
            _rx = new Thread(Receive) { IsBackground = true, Name = "RS232 receive " + Cnfg.PortName };
            _rx.Start();
            return true;
        }

        public void Close()
        {
            if (!IsOpen)
                return;
            // Cancel is set before the handle closes, so a read that fails because of the close is
            // not reported through Error. An idle read returns within about ReadWaitMs, well
            // inside the 500 ms join.
            Cancel = true;
            Join(10 * ReadWaitMs);
            Win32.CloseHandle(_handle);
            _handle = Win32.INVALID_HANDLE_VALUE;
        }

        /// <summary>Waits for the receive thread to end; true when it has.</summary>
        public bool Join(int millisecondsTimeout)
        {
            return _rx == null || _rx.Join(millisecondsTimeout);
        }

        /// <summary>Writes all of <paramref name="data"/>; throws IOException when the port fails.</summary>
        public void Send(byte[] data)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The port is not open.");
            // Io returns the byte count WriteFile reports. A short count, such as 7 of 10 bytes,
            // is raised as IOException, as is a failed call inside Io.
            if (Io(true, data, data.Length) != data.Length)
                throw new IOException("Write incomplete on " + Cnfg.PortName);
        }

        private Win32.DCB MakeDcb()
        {
            var dcb = new Win32.DCB();
            dcb.DCBlength = Marshal.SizeOf(typeof(Win32.DCB));
            dcb.BaudRate = (uint)Cnfg.BaudRate;
            // The enum values are written unchanged, so their numbers must be the codes the driver
            // expects for data bits, parity and stop bits.
            dcb.ByteSize = (byte)Cnfg.DataBits;
            dcb.Parity = (byte)Cnfg.Parity;
            dcb.StopBits = (byte)Cnfg.StopBits;
            // XON and XOFF are the ASCII DC1 and DC3 characters used by software flow control.
            // XonLim and XoffLim are byte counts in the driver's input buffer.
            dcb.XonChar = 0x11;
            dcb.XoffChar = 0x13;
            dcb.XonLim = 2048;
            dcb.XoffLim = 512;
            uint dtr = (uint)Cnfg.DtrControl, rts = (uint)Cnfg.RtsControl;
            uint flags = Win32.fBinary;
            if (Cnfg.Parity != Parity.None)
                flags |= Win32.fParity;
            switch (Cnfg.FlowCtrl)
            {
                // Hardware flow control works in both directions: the output flag makes sending
                // wait on the peer's line, and the handshake pin mode lets the driver signal its
                // own input state.
                case Handshake.CtsRts: flags |= Win32.fOutxCtsFlow; rts = (uint)PinState.Handshake; break;
                case Handshake.DsrDtr: flags |= Win32.fOutxDsrFlow; dtr = (uint)PinState.Handshake; break;
                case Handshake.XonXoff: flags |= Win32.fOutX | Win32.fInX; break;
            }
            // The pin modes go into two-bit fields at bits 4 and 12. With only fBinary set and
            // both pins at 1, Flags is 0x1 | 0x10 | 0x1000 = 0x1011.
            dcb.Flags = flags | (dtr << 4) | (rts << 12);
            return dcb;
        }

        private void Receive()
        {
            byte[] buffer = new byte[4096];
            while (!Cancel)
            {
                int n;
                try
                {
                    n = Io(false, buffer, buffer.Length);
                }
                catch (IOException ex)
                {
                    // Errors caused by Close are not reported, since Cancel is already set. After
                    // any read error the thread ends, but the handle stays open and IsOpen stays
                    // true until Close.
                    if (!Cancel && _ev != null && _ev.Error != null)
                        _ev.Error(ex.Message);
                    return;
                }
                var handler = DataReceived;
                // A timed-out read returns 0 and the loop simply goes round again. The handler is
                // copied to a local first, so an unsubscribe between the test and the call cannot
                // leave it null. It runs on the receive thread with a fresh copy, because the
                // buffer is reused by the next read.
                if (n > 0 && !Cancel && handler != null)
                {
                    byte[] data = new byte[n];
                    Array.Copy(buffer, data, n);
                    handler(data);
                }
            }
        }

        /// <summary>One ReadFile or WriteFile; with Overlapped it waits for the result on an event.</summary>
        private int Io(bool write, byte[] buffer, int count)
        {
            // The buffer is pinned so the driver works on a fixed address. In overlapped mode it
            // stays pinned until GetOverlappedResult has waited for completion.
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            IntPtr ov = IntPtr.Zero;
            IntPtr ev = IntPtr.Zero;
            try
            {
                if (Overlapped)
                {
                    ev = Win32.CreateEvent(IntPtr.Zero, true, false, null);
                    // The OVERLAPPED block lives in unmanaged memory so its address stays fixed
                    // while the operation is pending. It holds the new manual-reset event, which
                    // starts unsignalled.
                    ov = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeOverlapped)));
                    Marshal.StructureToPtr(new NativeOverlapped { EventHandle = ev }, ov, false);
                }
                uint done;
                bool ok = write
                    ? Win32.WriteFile(_handle, pin.AddrOfPinnedObject(), (uint)count, out done, ov)
                    : Win32.ReadFile(_handle, pin.AddrOfPinnedObject(), (uint)count, out done, ov);
                // ERROR_IO_PENDING means the operation was queued, and only then, in overlapped
                // mode, does the call block on the result. SetLastError = true on the imports is
                // what makes GetLastWin32Error meaningful here.
                if (!ok && ov != IntPtr.Zero && Marshal.GetLastWin32Error() == Win32.ERROR_IO_PENDING)
                    ok = Win32.GetOverlappedResult(_handle, ov, out done, true);
                if (!ok)
                    throw new IOException((write ? "Write" : "Read") + " failed on " + Cnfg.PortName +
                        " (error " + Marshal.GetLastWin32Error() + ")");
                return (int)done;
            }
            finally
            {
                // This block also runs on the throw path, so each call frees its OVERLAPPED
                // memory, closes its event and unpins the buffer.
                if (ov != IntPtr.Zero)
                    Marshal.FreeHGlobal(ov);
                if (ev != IntPtr.Zero)
                    Win32.CloseHandle(ev);
                pin.Free();
            }
        }

        /// <summary>The kernel32 comm calls this port uses (on Linux: stubs/kernel32).</summary>
        private static class Win32
        {
            public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
            public const uint GENERIC_READ = 0x80000000, GENERIC_WRITE = 0x40000000;
            public const uint OPEN_EXISTING = 3, FILE_FLAG_OVERLAPPED = 0x40000000;
            public const int ERROR_IO_PENDING = 997;
            /// <summary>
            /// These are bit positions inside DCB.Flags, the word where Win32 packs the DCB bit
            /// fields. MakeDcb shifts the DTR and RTS modes into the same word.
            /// </summary>
            public const uint fBinary = 0x1, fParity = 0x2, fOutxCtsFlow = 0x4, fOutxDsrFlow = 0x8,
                fOutX = 0x100, fInX = 0x200;

            /// <summary>
            /// The sequential layout follows the Win32 DCB field order, with all the bit fields
            /// folded into Flags.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct DCB
            {
                public int DCBlength;
                public uint BaudRate;
                public uint Flags;
                public ushort wReserved, XonLim, XoffLim;
                public byte ByteSize, Parity, StopBits;
                public byte XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
                public ushort wReserved1;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct COMMTIMEOUTS
            {
                public uint ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant,
                    WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant;
            }

            [DllImport("kernel32.dll", EntryPoint = "CreateFileA", CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern IntPtr CreateFile(string name, uint access, uint share, IntPtr security,
                uint disposition, uint flags, IntPtr template);
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool CloseHandle(IntPtr handle);
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool SetCommState(IntPtr handle, ref DCB dcb);
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool SetCommTimeouts(IntPtr handle, ref COMMTIMEOUTS timeouts);
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool ReadFile(IntPtr handle, IntPtr buffer, uint count, out uint read, IntPtr overlapped);
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool WriteFile(IntPtr handle, IntPtr buffer, uint count, out uint written, IntPtr overlapped);
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool GetOverlappedResult(IntPtr handle, IntPtr overlapped, out uint done, bool wait);
            [DllImport("kernel32.dll", EntryPoint = "CreateEventA", CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern IntPtr CreateEvent(IntPtr security, bool manualReset, bool initialState, string name);
        }
    }
}

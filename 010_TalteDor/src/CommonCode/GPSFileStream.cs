using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace CommonCode
{
    /// <summary>
    /// Plays a recorded receiver session back as if it came from a receiver: option 0 is the demo
    /// file built into the program, option 1 a file the user chose. Lines are handed on one second
    /// at a time (a second starts at each GGA sentence that is not a "$>" answer; in a file without
    /// any, each pass through the file is a second) and the file starts over at its end. Nothing
    /// answers commands, so Connected is never raised; the demo mode is entered by its caller.
    /// </summary>
    public class GPSFileStream : ISerialStream
    {
        public const string BuiltInDemoResource = "CommonCode.DemoData.txt";
        private int option;
        private string fileName = "";
        private volatile bool open;
        private DateTime lastData = DateTime.Now;

        public event StringChangedEventArgs PropertyChanged;
        public event NewSerialDataEventArgs NewSerialDataReceived;
        public event EventHandler SearchCancelled;
        public event EventHandler SearchStarted;
        public event EventHandler Connected;
        public event QuerySettingsEventArgs QuerySettings;

        public bool IgnoreTimeout { get; set; }
        public bool IsOpen { get { return open; } }
        public TimeSpan TimeSinceDataReceived { get { return DateTime.Now - lastData; } }

        public void SetConnection(int Option, string Filename)
        {
            option = Option;
            fileName = Filename ?? "";
        }

        private List<string> ReadLines()
        {
            TextReader reader;
            if (option == 1 && fileName.Length > 0)
                reader = new StreamReader(fileName);
            else
                reader = new StreamReader(typeof(GPSFileStream).Assembly.GetManifestResourceStream(BuiltInDemoResource));
            var lines = new List<string>();
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    if (line.Trim().Length > 0) lines.Add(line.Trim());
            }
            return lines;
        }

        public void Open()
        {
            List<string> lines;
            try
            {
                lines = ReadLines();
            }
            catch (Exception ex)
            {
                if (PropertyChanged != null) PropertyChanged(this, "Status1", ex.Message);
                if (SearchCancelled != null) SearchCancelled(this, EventArgs.Empty);
                return;
            }
            open = true;
            if (SearchStarted != null) SearchStarted(this, EventArgs.Empty);
            if (PropertyChanged != null) PropertyChanged(this, "Status1", "Playing " + (option == 1 ? fileName : "the built-in demo data"));
            // The lines before the first GGA sentence (the receiver's "$>" answers, $>JSHOW's included: its
            // settings), or in a file without any the leading "$>" answers, are read before Open returns,
            // so the caller keeps them as the settings found; playing goes on from the line after them.
            int first = lines.FindIndex(StartsSecond);
            if (first < 0) first = Math.Max(0, lines.FindIndex(l => !l.StartsWith("$>")));
            if (first > 0) Deliver(string.Join("\r\n", lines.GetRange(0, first)) + "\r\n");
            new Thread(() => Play(lines, first)) { IsBackground = true }.Start();
        }

        private void Play(List<string> lines, int from)
        {
            var second = new StringBuilder();
            while (open && lines.Count > 0)
            {
                foreach (string line in lines.GetRange(from, lines.Count - from))
                {
                    if (!open) return;
                    if (StartsSecond(line) && second.Length > 0)
                    {
                        Deliver(second.ToString());
                        second.Length = 0;
                        Thread.Sleep(1000);
                    }
                    second.Append(line + "\r\n");
                }
                from = 0;
                if (!lines.Exists(StartsSecond))
                {
                    Deliver(second.ToString());
                    second.Length = 0;
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>A GGA sentence, not the receiver's answer about one (such as $>JSHOW,ASC,GPGGA,5,PORTA).</summary>
        private static bool StartsSecond(string line)
        {
            return line.Contains("GGA,") && !line.StartsWith("$>");
        }

        private void Deliver(string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            lastData = DateTime.Now;
            if (NewSerialDataReceived != null) NewSerialDataReceived(this, b, b.Length);
        }

        /// <summary>A recording cannot take commands; they are shown in the terminal only.</summary>
        public void WriteLine(string str)
        {
            GPSDatabase.Instance.AddToTerminalData(str + "\r\n");
        }

        public void WriteBytes(byte[] inbytes, int size)
        {
        }

        public void Close()
        {
            open = false;
        }

        public void ResetConnectionTimer()
        {
            lastData = DateTime.Now;
        }
    }
}

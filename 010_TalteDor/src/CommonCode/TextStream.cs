using System;
using System.Text;
using System.Threading;

namespace CommonCode
{
    /// <summary>
    /// A receiver link that carries the text protocol (serial port or TCP/IP socket). Open()
    /// searches on a thread of its own: it opens the link, asks "$JI" until the receiver answers
    /// "$>JI", lets the configurator query the settings, and reports Connected; without an
    /// answer within the search time it cancels the search and closes the link.
    /// </summary>
    public abstract class TextStream : ISerialStream
    {
        protected const int SearchSeconds = 10;
        private volatile bool open;
        private volatile bool answered;
        private DateTime lastData = DateTime.Now;
        private readonly StringBuilder recent = new StringBuilder();
        private Thread reader;

        public event StringChangedEventArgs PropertyChanged;
        public event NewSerialDataEventArgs NewSerialDataReceived;
        public event EventHandler SearchCancelled;
        public event EventHandler SearchStarted;
        public event EventHandler Connected;
        public event QuerySettingsEventArgs QuerySettings;

        public bool IgnoreTimeout { get; set; }
        public bool IsOpen { get { return open; } }
        public TimeSpan TimeSinceDataReceived { get { return DateTime.Now - lastData; } }

        /// <summary>Opens the link at the given attempt (a baud rate for a serial port); false if it cannot.</summary>
        protected abstract bool OpenLink(int attempt);
        protected abstract int Attempts { get; }
        protected abstract void CloseLink();
        protected abstract int ReadLink(byte[] buffer);
        protected abstract void WriteLink(byte[] data, int size);
        /// <summary>Said in the status line while searching at this attempt.</summary>
        protected abstract string Describe(int attempt);
        /// <summary>Sent once the receiver answered, before the settings are read.</summary>
        protected virtual void OnFound(int attempt) { }

        protected void OnPropertyChanged(string name, string value)
        {
            if (PropertyChanged != null) PropertyChanged(this, name, value);
        }

        public void Open()
        {
            open = true;
            if (SearchStarted != null) SearchStarted(this, EventArgs.Empty);
            new Thread(Search) { IsBackground = true }.Start();
        }

        private void Search()
        {
            for (int attempt = 0; attempt < Attempts && open; attempt++)
            {
                OnPropertyChanged("Status1", "Searching " + Describe(attempt) + "...");
                if (!OpenLink(attempt))
                    continue;
                answered = false;
                reader = new Thread(ReadLoop) { IsBackground = true };
                reader.Start();
                for (int i = 0; i < SearchSeconds * 2 && open && !answered; i++)
                {
                    if (i % 4 == 0) WriteLine("$JI");
                    Thread.Sleep(500);
                }
                if (answered)
                {
                    OnFound(attempt);
                    OnPropertyChanged("Status1", "Receiver found on " + Describe(attempt));
                    OnPropertyChanged("Status2", "Querying Receiver Settings...");
                    bool stop = false;
                    if (QuerySettings != null) QuerySettings(this, ref stop);
                    if (Connected != null) Connected(this, EventArgs.Empty);
                    return;
                }
                CloseLink();
            }
            OnPropertyChanged("Status1", "No receiver found.");
            open = false;
            CloseLink();
            if (SearchCancelled != null) SearchCancelled(this, EventArgs.Empty);
        }

        private void ReadLoop()
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (open)
                {
                    int n = ReadLink(buffer);
                    if (n <= 0) break;
                    lastData = DateTime.Now;
                    if (!answered)
                    {
                        recent.Append(Encoding.ASCII.GetString(buffer, 0, n));
                        if (recent.ToString().Contains("$>JI,")) answered = true;
                        if (recent.Length > 4096) recent.Remove(0, recent.Length - 100);
                    }
                    if (NewSerialDataReceived != null) NewSerialDataReceived(this, buffer, n);
                }
            }
            catch (Exception)
            {
            }
        }

        public void WriteLine(string str)
        {
            byte[] b = Encoding.ASCII.GetBytes(str + "\r\n");
            WriteBytes(b, b.Length);
        }

        public void WriteBytes(byte[] inbytes, int size)
        {
            if (!open) return;
            try
            {
                WriteLink(inbytes, size);
            }
            catch (Exception)
            {
            }
        }

        public void Close()
        {
            open = false;
            CloseLink();
        }

        public void ResetConnectionTimer()
        {
            lastData = DateTime.Now;
        }
    }
}

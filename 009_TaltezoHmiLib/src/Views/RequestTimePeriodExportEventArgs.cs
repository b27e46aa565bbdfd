/*
 * Event data pairing a string array of files with a start and end time, all fixed at construction
 * and read-only.
 */
using System;

namespace Taltezo.HmiLib.Views
{
    public class RequestTimePeriodExportEventArgs : EventArgs
    {
        private string[] _files;
        private DateTime _startTime;
        private DateTime _endTime;

        /// <summary>
        /// fromTime becomes StartTime and toTime becomes EndTime; their order is not checked.
        /// </summary>
        public RequestTimePeriodExportEventArgs(string[] files, DateTime fromTime, DateTime toTime)
        {
            _files = files;
            _startTime = fromTime;
            _endTime = toTime;
        }

        public string[] Files
        {
            get { return _files; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
        }
    }
}

/*
 * Event data wrapping a string array of files given to the constructor.
 */
using System;

namespace Taltezo.HmiLib.Views
{
    public class RequestSelectedFilesTimeLineEventArgs : EventArgs
    {
        private string[] _files;

        public RequestSelectedFilesTimeLineEventArgs(string[] files)
        {
            _files = files;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public string[] Files
        {
            get { return _files; }
        }
    }
}

/*
 * Event data holding a file filter and an initial directory, fixed at construction and read-only
 * afterwards.
 */
using System;

namespace Taltezo.HmiLib.Views
{
    public class GetFilteredFilesEventArgs : EventArgs
    {
        private string _filter;
        private string _initialDirectory;

        /// <summary>
        /// Both arguments are stored as given, with no validation.
        /// </summary>
        public GetFilteredFilesEventArgs(string filter, string initialDirectory)
        {
            _filter = filter;
            _initialDirectory = initialDirectory;
        }

        public string Filter
        {
            get { return _filter; }
        }

        public string InitialDirectory
        {
            get { return _initialDirectory; }
        }
    }
}

/*
 * Passes the path of a file to import monitoring points from; the path is stored without any
 * check.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class ImportMonitoringPointsEventArgs : EventArgs
    {
        public ImportMonitoringPointsEventArgs(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }
}

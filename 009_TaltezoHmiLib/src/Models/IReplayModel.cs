namespace Taltezo.HmiLib.Models
{
    using System;
    using System.IO;

    /// <summary>
    /// State and requests for replaying and exporting logged files from a replay service.
    /// </summary>
    public interface IReplayModel
    {
        /// <summary>
        /// Access to start time of replay
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// Access to end time of replay
        /// </summary>
        DateTime EndTime { get; set; }

        /// <summary>
        /// Access to array of files to be replayed
        /// </summary>
        FileInfo[] FileInfo { get; set; }

        /// <summary>
        /// Access to IP address for replay service
        /// </summary>
        string IpAddress { get; set; }

        /// <summary>
        /// Export directory if specified
        /// </summary>
        string ExportDirectory { get; set; }

        /// <summary>
        /// Request timeline for files
        /// </summary>
        /// <param name="fileInfo"></param>
        void RequestTimeline(string[] fileInfo);

        /// <summary>
        /// Request a new file list to be served
        /// </summary>
        /// <param name="directory">server directory to see files within</param>
        /// <param name="filter">filter for file-extension</param>
        void GetFilteredFiles(string directory, string filter);

        /// <summary>
        /// Initialize data from user-configuration, persisted at last exit
        /// </summary>
        void InitData();

        /// <summary>
        /// Request export file
        /// </summary>
        /// <param name="fileInfo">the files to be exported</param>
        /// <param name="from">timestamp for exported start</param>
        /// <param name="to">timestamp for exported end</param>
        void RequestTimePeriodExport(string[] fileInfo, DateTime from, DateTime to);
    }
}

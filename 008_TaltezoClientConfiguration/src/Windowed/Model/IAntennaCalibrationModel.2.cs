using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;
using System;
using System.Net;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Holds calibration samples for one antenna and the statistics derived from them.
    /// </summary>
    public interface IAntennaCalibrationModel
    {
        int AntennaId { get; set; }

        double MeasuredHeightDiff { get; set; }

        double MeasuredHeadingOffset { get; set; }

        double MeasuredBaselineLength { get; set; }

        double BaselineLengthAccuracy { get; set; }

        double HeightDiffAccuracy { get; set; }

        double ReferenceHeading { get; set; }

        int CalibrationPeriod { get; set; }

        uint MessageInterval { get; set; }

        /// <summary>
        /// Read-only because the name follows the default log file name convention; only LogDir can
        /// be changed.
        /// </summary>
        string LogFilename { get; }

        string LogDir { get; set; }

        void ClearSampleTable();

        /// <summary>
        /// Each sample carries both headings plus the baseline length and height difference, so
        /// every BaselineMeasurement can be computed from the table.
        /// </summary>
        void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff);

        void FillSampleTable(BaselineResponse[] samples);

        BaselineResponse[] GetSamples();

        /// <summary>
        /// Average and standard deviation are taken over the samples currently in the table for the
        /// chosen quantity.
        /// </summary>
        double GetAverage(BaselineMeasurement bm);

        double GetStandardDeviation(BaselineMeasurement bm);

        double LastSample(BaselineMeasurement bm);

        event EventHandler<SampleReceivedEventArgs> SampleReceivedEvent;

        /// <summary>
        /// Saves log to the default log directory, using the default log file name convention
        /// </summary>
        /// <returns></returns>
        bool SaveToFile();

        /// <summary>
        /// Saves log to a remote FTP server, using the default log file name convention
        /// </summary>
        /// <returns></returns>
        bool SaveToFtpServer(IPAddress ftpIpAddress, string ftpUser, string ftpPassword);

        /// <summary>
        /// Loads log from the default log directory using the default log file name convention
        /// </summary>
        /// <returns></returns>
        bool LoadFromFile();
    }
}

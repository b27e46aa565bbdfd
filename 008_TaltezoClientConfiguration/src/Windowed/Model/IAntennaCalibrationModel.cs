using System;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;
using Taltezo.Services.Diagnostics;


namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Selects the measure used by GetAverage, GetStandardDeviation and LastSample. Members follow
    /// the order of the measurement parameters of AddSample: GNSS heading, gyro heading, baseline
    /// length, height difference. No explicit numbers are given, so inserting or reordering members
    /// changes the underlying values of the ones after the change.
    /// </summary>
    public enum BaselineMeasurement { GNSSHeading, GyroHeading, BaselineLength, HeightDifference };
    
    /// <summary>
    /// Model for antenna baseline calibration. It collects samples and reports statistics per
    /// BaselineMeasurement. Sample time in AddSample is an int of milliseconds, so it reaches at
    /// most 2,147,483,647 ms, about 24.8 days. MessageInterval is a uint, but only 0 to 255 is
    /// valid. The type does not enforce that range, so values must be checked before they are set.
    /// Samples go in either one at a time through AddSample or all at once through FillSampleTable.
    /// Both ways use the same BaselineResponse form that GetSamples returns. The save and load
    /// methods report their outcome through a bool result.
    /// </summary>
    public interface IAntennaCalibrationModel
    {

        /// <summary>
        /// Gets or sets the antenna id for the current antenna element.
        /// </summary>
        /// <value>The antenna id.</value>
        int AntennaId { get; set; }

        /// <summary>
        /// Gets or sets the measured height difference.
        /// </summary>
        /// <value>The measured height diff.</value>
        double MeasuredHeightDiff { get; set; }

        /// <summary>
        /// Gets or sets the measured heading offset.
        /// </summary>
        /// <value>The measured heading offset.</value>
        double MeasuredHeadingOffset { get; set; }

        /// <summary>
        /// Gets or sets the measured baseline length.
        /// </summary>
        /// <value>The measured baseline length.</value>
        double MeasuredBaselineLength { get; set; }

        /// <summary>
        /// Gets or sets the baseline length accuracy.
        /// </summary>
        /// <value>The baseline length accuracy.</value>
        double BaselineLengthAccuracy { get; set; }
        
        /// <summary>
        /// Gets or sets the height difference accuracy.
        /// </summary>
        /// <value>The height diff accuracy.</value>
        double HeightDiffAccuracy { get; set; }

        /// <summary>
        /// Gets or sets the reference heading.
        /// </summary>
        /// <value>The reference heading.</value>
        double ReferenceHeading { get; set; }

        /// <summary>
        /// Gets or sets the calibration period.
        /// </summary>
        /// <value>The calibration period.</value>
        int CalibrationPeriod { get; set; }

        /// <summary>
        /// Gets or sets the calibration message interval.
        /// <remarks>Valid range [0-255]</remarks>
        /// </summary>
        /// <value>The message interval.</value>
        uint MessageInterval { get; set; }

        /// <summary>
        /// Gets the name of the log file.
        /// </summary>
        string LogFilename { get; }

        /// <summary>
        /// Gets or sets the log directory.
        /// </summary>
        /// <value>The log directory.</value>
        string LogDir { get; set; }

             
        /// <summary>
        /// Clears the sample table.
        /// </summary>
        void ClearSampleTable();

        /// <summary>
        /// Adds a sample with the specified measurements.
        /// </summary>
        /// <param name="time">The time in milliseconds.</param>
        /// <param name="gnssHeading">The gnss heading.</param>
        /// <param name="gyroHeading">The gyro heading.</param>
        /// <param name="baseLength">The baseline length.</param>
        /// <param name="baseHeightDiff">The baseline height difference.</param>
        void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff);


        /// <summary>
        /// Fills the table with the specified samples.
        /// </summary>
        /// <param name="samples">The samples.</param>
        void FillSampleTable(BaselineResponse[] samples);

        /// <summary>
        /// Gets the samples.
        /// </summary>
        BaselineResponse[] GetSamples();

        /// <summary>
        /// Gets the average of the specified baseline measure.
        /// </summary>
        /// <param name="bm">The baseline measure to use.</param>
        double GetAverage(BaselineMeasurement bm);

        /// <summary>
        /// Gets the standard deviation of the specified baseline measure.
        /// </summary>
        /// <param name="bm">The baseline measure to use.</param>
        double GetStandardDeviation(BaselineMeasurement bm);

        /// <summary>
        /// Lasts the sample of the specified baseline measure.
        /// </summary>
        /// <param name="bm">The baseline measure to use.</param>
        double LastSample(BaselineMeasurement bm);

        /// <summary>
        /// Occurs when a sample has been received.
        /// </summary>
        event EventHandler<SampleReceivedEventArgs> SampleReceivedEvent;               


        /// <summary>
        /// Saves to file.
        /// </summary>
        bool SaveToFile();

        /// <summary>
        /// Saves to ftpServer
        /// </summary>
        /// <param name="ftpIpAddress">The FTP IP address.</param>
        /// <param name="ftpUser">The FTP user.</param>
        /// <param name="ftpPassword">The FTP password.</param>
        bool SaveToFtpServer(IPAddress ftpIpAddress, string ftpUser, string ftpPassword);

        /// <summary>
        /// Loads from file.
        /// </summary>
        bool LoadFromFile();
    }

   
}

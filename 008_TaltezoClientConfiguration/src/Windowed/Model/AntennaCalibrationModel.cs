/*
 * Collects baseline samples for one antenna and keeps running statistics on them. Each sample
 * holds a timestamp, a GNSS heading, a gyro heading, a baseline length and a height difference.
 * AddSample normalizes each heading against the first valid heading seen, creates the statistic
 * objects the first time they are needed, appends the record and raises SampleReceivedEvent.
 * FillSampleTable and LoadFromFile replace the table and rebuild only statistics that AddSample
 * has already created. SaveToFile writes the table to a local file, and SaveToFtpServer uploads
 * that same file, so it needs SaveToFile to have run first.
 */
using System;
using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;
using Taltezo.Services.Conversion;
using Taltezo.Services.Statistics;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using Taltezo.Services.FtpUtilities;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public class AntennaCalibrationModel : IAntennaCalibrationModel
    {
        /// <summary>
        /// The file name comes from the antenna id, so antenna 3 gives "Calibration_3.cal".
        /// </summary>
        private const string LOG_FILENAME_FORMAT = "Calibration_{0}.cal";

        // Antenna Status
        private int _antennaId;
        private double _measuredHeightDiff;
        private double _baselineLengthAccuracy = 1.0;
        private double _hgtDiffAccuracy = 1.0;
        private double _measuredHeadingOffset;
        private double _measuredBaselineLength;
        // Sector Calibration
        private int _calibrationPeriod = 7200;
        private uint _messageInterval = 10;

        // The current folder: "." rather than "", whose empty folder name CreateLogDir cannot create.
        private string _logDir = ".";

        private double _referenceHeading;
        /// <summary>
        /// Samples are kept in arrival or load order, and LastSample and SaveToFile both rely on
        /// that order.
        /// </summary>
        private List<BaselineResponse> _samples = new List<BaselineResponse>();
        /// <summary>
        /// Entries are created only in AddSample, so after a load alone this can still be empty and
        /// every GetAverage call returns NaN.
        /// </summary>
        private Dictionary<BaselineMeasurement, IRunningAverage<double>> _stat = new Dictionary<BaselineMeasurement, IRunningAverage<double>>();

        /// <summary>
        /// NaN until the first non-NaN heading arrives, after which the reference is kept;
        /// clearing, filling or loading the table does not reset it.
        /// </summary>
        private double _gnssHeadingNormalizeReference = double.NaN;
        private double _gyroHeadingNormalizeReference = double.NaN;

        public int AntennaId
        {
            get { return _antennaId; }
            set { _antennaId = value; }
        }
        public double MeasuredHeightDiff
        {
            get { return _measuredHeightDiff; }
            set { _measuredHeightDiff = value; }
        }

        /// <summary>
        /// Returns NaN for a measurement that has no statistic yet. Heading averages pass through
        /// Units.NormalizeHeading, while length and height difference are returned as averaged.
        /// </summary>
        public double GetAverage(BaselineMeasurement bm)
        {
            if (!_stat.ContainsKey(bm))
                return double.NaN;

            if (bm == BaselineMeasurement.GNSSHeading || bm == BaselineMeasurement.GyroHeading)
                return Units.NormalizeHeading(_stat[bm].Average);
            else
                return _stat[bm].Average;
        }

        /// <summary>
        /// Unlike GetAverage, this applies no heading normalization, even for the heading
        /// measurements.
        /// </summary>
        public double GetStandardDeviation(BaselineMeasurement bm)
        {
            if (!_stat.ContainsKey(bm))
                return double.NaN;
            
            return _stat[bm].StandardDeviation;
        }

        public double LastSample(BaselineMeasurement bm)
        {
            // With an empty table this reads a newly constructed BaselineResponse, so the caller
            // gets its default field values, not NaN.
            BaselineResponse lastSample = (_samples.Count > 0) ? _samples.Last() : new BaselineResponse();

            switch (bm)
            {
                case BaselineMeasurement.GNSSHeading:
                    return lastSample.gnssHeading;
                case BaselineMeasurement.GyroHeading:
                    return lastSample.gyroHeading;
                case BaselineMeasurement.BaselineLength:
                    return lastSample.baseLength;
                case BaselineMeasurement.HeightDifference:
                    return lastSample.baseHeightDiff;
                default:
                    // Any other measurement kind has no stored field and yields NaN.
                    return double.NaN;
            }
        }

        public double MeasuredHeadingOffset
        {
            get { return _measuredHeadingOffset; }
            set { _measuredHeadingOffset = value; }
        }
        public double MeasuredBaselineLength
        {
            get { return _measuredBaselineLength; }
            set { _measuredBaselineLength = value; }
        }
        public double BaselineLengthAccuracy
        {
            get { return _baselineLengthAccuracy; }
            set { _baselineLengthAccuracy = value; }
        }
        public double HeightDiffAccuracy
        {
            get { return _hgtDiffAccuracy; }
            set { _hgtDiffAccuracy = value; }
        }

        public double ReferenceHeading
        {
            get { return _referenceHeading; }
            set { _referenceHeading = value; }
        }

        public int CalibrationPeriod
        {
            get { return _calibrationPeriod; }
            set { _calibrationPeriod = value; }
        }

        public uint MessageInterval
        {
            get { return _messageInterval; }
            set { _messageInterval = value; }
        }

        public string LogFilename
        {
            get { return String.Format(LOG_FILENAME_FORMAT, _antennaId); }
        }

        public string LogDir
        {
            get { return _logDir; }
            set { _logDir = value; }
        }

        /// <summary>
        /// Only the sample list is cleared; statistics and heading references keep their values, so
        /// GetAverage still reports earlier data.
        /// </summary>
        public void ClearSampleTable()
        {
            _samples.Clear();
        }

        public void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
        {
            BaselineResponse br = new BaselineResponse();
            br.timestamp = time;

            // hold the first reference
            if (double.IsNaN(_gnssHeadingNormalizeReference) && !double.IsNaN(gnssHeading))
                _gnssHeadingNormalizeReference = gnssHeading;
            // Each heading is expressed relative to the first reference. While every heading so
            // far has been NaN, the reference passed here is still NaN.
            br.gnssHeading = Units.NormalizeHeadingToRef(gnssHeading, _gnssHeadingNormalizeReference);

            // Heading statistics use RunningHeadingAverage in radians, the unit of the samples; length and height
            // difference use a plain RunningAverage.
            if (!_stat.ContainsKey(BaselineMeasurement.GNSSHeading))
                _stat.Add(BaselineMeasurement.GNSSHeading, new RunningHeadingAverage(Services.i18n.AngleUnit.Radians));
            // The statistic receives the normalized heading, so averages and deviations are
            // relative to the same reference as the stored sample.
            _stat[BaselineMeasurement.GNSSHeading].AddSample(br.gnssHeading);

            // hold the first reference
            if (double.IsNaN(_gyroHeadingNormalizeReference) && !double.IsNaN(gyroHeading))
                _gyroHeadingNormalizeReference = gyroHeading;
            br.gyroHeading = Units.NormalizeHeadingToRef(gyroHeading, _gyroHeadingNormalizeReference);

            if (!_stat.ContainsKey(BaselineMeasurement.GyroHeading))
                _stat.Add(BaselineMeasurement.GyroHeading, new RunningHeadingAverage(Services.i18n.AngleUnit.Radians));
            _stat[BaselineMeasurement.GyroHeading].AddSample(br.gyroHeading);

            
            br.baseLength = baseLength;
            if (!_stat.ContainsKey(BaselineMeasurement.BaselineLength))
                _stat.Add(BaselineMeasurement.BaselineLength, new RunningAverage());
            _stat[BaselineMeasurement.BaselineLength].AddSample(br.baseLength);


            br.baseHeightDiff = baseHeightDiff;
            if (!_stat.ContainsKey(BaselineMeasurement.HeightDifference))
                _stat.Add(BaselineMeasurement.HeightDifference, new RunningAverage());
            _stat[BaselineMeasurement.HeightDifference].AddSample(br.baseHeightDiff);

            _samples.Add(br);

            // Copying the delegate first means a handler removed between the check and the call
            // cannot turn the field null under the invocation.
            var handler = SampleReceivedEvent;
            if (handler != null)
                handler(this, new SampleReceivedEventArgs(br));
        }

        public void FillSampleTable(BaselineResponse[] samples)
        {
            // Existing statistics are reset rather than removed, so the set of tracked
            // measurements stays as AddSample left it.
            _samples.Clear();
            foreach (var ra in _stat.Values)
                ra.Reset();

            foreach (BaselineResponse br in samples)
            {
                // Records are stored as given, so headings are not normalized against the stored
                // references here.
                _samples.Add(br);

                // Samples only feed statistics that already exist, so a measurement never seen
                // through AddSample gets no average.
                if (_stat.ContainsKey(BaselineMeasurement.GNSSHeading))
                    _stat[BaselineMeasurement.GNSSHeading].AddSample(br.gnssHeading);
                if (_stat.ContainsKey(BaselineMeasurement.GyroHeading))
                    _stat[BaselineMeasurement.GyroHeading].AddSample(br.gyroHeading);
                if (_stat.ContainsKey(BaselineMeasurement.BaselineLength))
                    _stat[BaselineMeasurement.BaselineLength].AddSample(br.baseLength);
                if (_stat.ContainsKey(BaselineMeasurement.HeightDifference))
                    _stat[BaselineMeasurement.HeightDifference].AddSample(br.baseHeightDiff);
            }
        }

        public BaselineResponse[] GetSamples()
        {
            return _samples.ToArray();
        }

        public event EventHandler<SampleReceivedEventArgs> SampleReceivedEvent;

        public bool SaveToFile()
        {
            if (String.IsNullOrEmpty(LogFilename))
                return false;

            // With the default folder "." this gives ".\Calibration_<id>.cal" on Windows paths.
            string logFile = Path.Combine(_logDir, LogFilename);

            // The folder must exist before StreamWriter can create the file; a failure here
            // returns false before anything is written.
            if (!CreateLogDir(logFile))
                return false;

            int index = 0;
            try
            {
                // Passing false overwrites any existing file instead of appending.
                TextWriter tw = new StreamWriter(logFile, false);

                foreach (var res in _samples)
                {
                    // Each line starts with a 1-based index right-aligned in five characters, so
                    // the third sample begins with four spaces and "3".
                    tw.WriteLine("{0,5}{1}", ++index, res.ToString());
                }

                tw.Close();
            }
            catch (Exception)
            {
                // Any I/O error reports false, and lines written before the error may remain in
                // the file.
                return false;
            }
            return true;
        }

        public bool SaveToFtpServer(IPAddress ftpIpAddress, String ftpUser, String ftpPassword)
        {
            if (String.IsNullOrEmpty(LogFilename))
                return false;

            string logFile = Path.Combine(_logDir, LogFilename);

            // The upload sends the local file last written by SaveToFile, not the in-memory table,
            // so a missing file means nothing to upload.
            if (!File.Exists(logFile))
                return false;

            using (FileStream stream = new FileStream(logFile, FileMode.Open))
            {
                // The remote path is the user's calibration folder plus the same file name as the
                // local file.
                string file = FtpConnectionProperties.GetCalibrationDirByUser(ftpUser) + "/" + LogFilename;
                using (var worker = new FtpUploadWorker(ftpIpAddress.ToString(), file, stream, ftpUser, ftpPassword, "Save calibration file", true, false))
                {
                    worker.Silent = false;
                    // The upload blocks until it finishes, and only a Success result counts as
                    // saved.
                    worker.RunWorkerSynchronous();
                    if (worker.FtpResult != FtpBackgroundWorkerResult.Success)
                        return false;
                }
            }
            return true;
        }

        public bool LoadFromFile()
        {
            TextReader tr;
            try
            {
                string logFile = Path.Combine(_logDir, LogFilename);
                // If the file cannot be opened, the method returns false before the table or
                // statistics are touched.
                tr = new StreamReader(logFile);
            }
            catch(Exception)
            {
                return false;
            }
            _samples.Clear();
            foreach (var ra in _stat.Values)
                ra.Reset();
            // Each remaining line becomes one sample through BaselineResponse.Parse and is fed to
            // the existing statistics, as in FillSampleTable.
            while(tr.Peek() >= 0)
            {
                string s = tr.ReadLine();
                BaselineResponse br = BaselineResponse.Parse(s);
                _samples.Add(br);

                if (_stat.ContainsKey(BaselineMeasurement.GNSSHeading))
                    _stat[BaselineMeasurement.GNSSHeading].AddSample(br.gnssHeading);
                if (_stat.ContainsKey(BaselineMeasurement.GyroHeading))
                    _stat[BaselineMeasurement.GyroHeading].AddSample(br.gyroHeading);
                if (_stat.ContainsKey(BaselineMeasurement.BaselineLength))
                    _stat[BaselineMeasurement.BaselineLength].AddSample(br.baseLength);
                if (_stat.ContainsKey(BaselineMeasurement.HeightDifference))
                    _stat[BaselineMeasurement.HeightDifference].AddSample(br.baseHeightDiff);
            }
            tr.Close();
            return true;
        }

        private bool CreateLogDir(string logFileName)
        {
            // The directory is taken from the full file path, so it matches wherever SaveToFile
            // writes.
            string dirPath = Path.GetDirectoryName(logFileName);

            try
            {
                Directory.CreateDirectory(dirPath);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

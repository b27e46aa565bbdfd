/*
 * Collects baseline samples during antenna calibration and keeps running statistics for each
 * measured quantity. AddSample records a live sample, normalises both headings around the first
 * non-NaN value seen, feeds the per-measurement running averages and raises SampleReceivedEvent.
 * GetAverage, GetStandardDeviation and LastSample read the results. Samples can be written to a
 * numbered text file under LogDir, uploaded from there over FTP, and read back with LoadFromFile,
 * which rebuilds the statistics. The statistics objects are created only by AddSample, so
 * FillSampleTable and LoadFromFile update only measurements that AddSample has already registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Taltezo.HmiLib.ICD.Commands.TaltezoICD;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.Services.Statistics;
using Taltezo.Services.Conversion;
using Taltezo.Services.FtpUtilities;
using System.Net;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
	public class AntennaCalibrationModel: IAntennaCalibrationModel
	{
		#region constants
		/// <summary>
		/// Baselines shorter than this get the lower accuracy values in the MeasuredBaselineLength
		/// setter.
		/// </summary>
		private const double BASELINE_LIMIT = 6;					// 6m
		private const double BASELINE_ACC_LO = 0.03;			// 3cm
		private const double BASELINE_ACC_HI = 0.3;				// 30cm
		private const double HGTDIFF_ACC_LO = 0.1;				// 10cm
		private const double HGTDIFF_ACC_HI = 0.3;				// 30cm
		private const string LOG_FILENAME_FORMAT = "Calibration_{0}.cal";
		#endregion

		#region fields
		private double _baselineLengthAccuracy = BASELINE_ACC_LO;
		private double              _hgtDiffAccuracy = HGTDIFF_ACC_HI;
		private int                 _calibrationPeriod = 7200;
        private uint				_messageInterval = 10;
        private string				_logDir = "";
        private int					_antennaId;
        private double              _measuredHeightDiff;
        private double              _measuredHeadingOffset;
        private double              _measuredBaselineLength;
        /// <summary>
        /// NaN until the first non-NaN heading arrives. Nothing in this class resets it afterwards,
        /// not even ClearSampleTable, so it stays fixed for the model's lifetime.
        /// </summary>
        private double				_gnssHeadingNormalizeReference = double.NaN;
        private double				_gyroHeadingNormalizeReference = double.NaN;
        private double              _referenceHeading;
        private List<BaselineResponse> _samples = new List<BaselineResponse>();
        /// <summary>
        /// Keyed by measurement: headings use RunningHeadingAverage in degrees, while length and
        /// height difference use RunningAverage.
        /// </summary>
        private Dictionary<BaselineMeasurement, IRunningAverage<double>> _stat = new Dictionary<BaselineMeasurement, IRunningAverage<double>>();
		#endregion

		public int AntennaId { get { return _antennaId; } set { _antennaId = value; } }

		public double MeasuredHeightDiff { get { return _measuredHeightDiff; } set { _measuredHeightDiff = value; } }
		/// <summary>
		/// Returns NaN for a measurement that has no statistics yet, which is the case until
		/// AddSample has run at least once.
		/// </summary>
		public double GetAverage(BaselineMeasurement bm)
		{
			if (_stat.ContainsKey(bm))
			{
				// convert heading values between -180 and 180
				if (bm == BaselineMeasurement.GNSSHeading || bm == BaselineMeasurement.GyroHeading)
					return Units.NormalizeHeading(_stat[bm].Average);
				else
					return _stat[bm].Average;
			}
			return double.NaN;
		}

		public double GetStandardDeviation(BaselineMeasurement bm)
		{
			if (_stat.ContainsKey(bm))
				return _stat[bm].StandardDeviation;
			else
				return double.NaN;
		}
				
		/// <summary>
		/// With an empty table, a new BaselineResponse is read instead, so the result is that
		/// object's default field value.
		/// </summary>
		public double LastSample(BaselineMeasurement bm)
		{
			BaselineResponse br = (_samples.Count > 0) ? _samples.Last<BaselineResponse>() : new BaselineResponse();
			switch (bm)
			{
				case BaselineMeasurement.GNSSHeading:			return br.gnssHeading;
				case BaselineMeasurement.GyroHeading:			return br.gyroHeading;
				case BaselineMeasurement.BaselineLength:	return br.baseLength;
				case BaselineMeasurement.HeightDifference:return br.baseHeightDiff;
				default: return double.NaN;
			}
		}
		
		public double MeasuredHeadingOffset { get { return _measuredHeadingOffset; } set { _measuredHeadingOffset = value; } }
		/// <summary>
		/// Setting the length also overwrites both accuracy properties, so set the accuracies
		/// explicitly after the length if they must differ. For example, 4 m gives 0.03 and 0.1,
		/// while 6 m or more gives 0.3 for both.
		/// </summary>
		public double MeasuredBaselineLength { get { return _measuredBaselineLength; }
            set {
                _measuredBaselineLength = value;
                // set accuracy depending on baseline length
                _baselineLengthAccuracy = value < BASELINE_LIMIT ? BASELINE_ACC_LO : BASELINE_ACC_HI;
                _hgtDiffAccuracy = value < BASELINE_LIMIT ? HGTDIFF_ACC_LO : BASELINE_ACC_HI;
            }
        }

        public double BaselineLengthAccuracy { get { return _baselineLengthAccuracy; } set { _baselineLengthAccuracy = value; } }
        public double HeightDiffAccuracy { get { return _hgtDiffAccuracy; } set { _hgtDiffAccuracy = value; } }
		public double ReferenceHeading { get { return _referenceHeading; } set { _referenceHeading = value; } }
		public int CalibrationPeriod {get { return _calibrationPeriod;}	set{ _calibrationPeriod = value;} }
		public uint MessageInterval {get { return _messageInterval; } set { _messageInterval = value; }}
		
		/// <summary>
		/// Derived from AntennaId each time it is read; for example, antenna 2 gives
		/// Calibration_2.cal.
		/// </summary>
		public string LogFilename {
			get{ return string.Format(LOG_FILENAME_FORMAT, _antennaId);}}
		public string LogDir {get { return _logDir; } set { _logDir = value; }}
		

		/// <summary>
		/// Only the sample list is emptied; the running statistics and heading references keep
		/// their state.
		/// </summary>
		public void ClearSampleTable() { _samples.Clear(); }

		/// <summary>
		/// Each of the four statistics objects is created lazily the first time a sample for it
		/// arrives.
		/// </summary>
		public void AddSample(int time, double gnssHeading, double gyroHeading, double baseLength, double baseHeightDiff)
		{
			BaselineResponse sample = new BaselineResponse();
			sample.timestamp = time;

            // the first "actual" value is used as our "reference" - used to "normalize around this value"
            if (double.IsNaN(_gnssHeadingNormalizeReference) && !double.IsNaN(gnssHeading))
                _gnssHeadingNormalizeReference = gnssHeading;
            // The stored sample holds the normalised heading, not the raw input, so later file
            // saves and reloads see normalised values.
            sample.gnssHeading = Units.NormalizeHeadingToRef(gnssHeading, _gnssHeadingNormalizeReference);
			if (!_stat.ContainsKey(BaselineMeasurement.GNSSHeading))
				_stat.Add(BaselineMeasurement.GNSSHeading, new RunningHeadingAverage(Services.i18n.AngleUnit.deg));
			_stat[BaselineMeasurement.GNSSHeading].AddSample(sample.gnssHeading);

            // the first "actual" value is used as our "reference" - used to "normalize around this value"
            if (double.IsNaN(_gyroHeadingNormalizeReference) && !double.IsNaN(gyroHeading))
                _gyroHeadingNormalizeReference = gyroHeading;
            sample.gyroHeading = Units.NormalizeHeadingToRef(gyroHeading, _gyroHeadingNormalizeReference);
            if (!_stat.ContainsKey(BaselineMeasurement.GyroHeading))
				_stat.Add(BaselineMeasurement.GyroHeading, new RunningHeadingAverage(Services.i18n.AngleUnit.deg));
			_stat[BaselineMeasurement.GyroHeading].AddSample(sample.gyroHeading);

			sample.baseLength = baseLength;
			if (!_stat.ContainsKey(BaselineMeasurement.BaselineLength))
				_stat.Add(BaselineMeasurement.BaselineLength, new RunningAverage());
			_stat[BaselineMeasurement.BaselineLength].AddSample(sample.baseLength);

			sample.baseHeightDiff = baseHeightDiff;
			if (!_stat.ContainsKey(BaselineMeasurement.HeightDifference))
				_stat.Add(BaselineMeasurement.HeightDifference, new RunningAverage());
			_stat[BaselineMeasurement.HeightDifference].AddSample(sample.baseHeightDiff);

			// The sample is appended before the event is raised, so handlers already see it
			// through GetSamples and LastSample.
			_samples.Add(sample);
			if(SampleReceivedEvent != null)
				SampleReceivedEvent(this, new SampleReceivedEventArgs(sample));
		}

		/// <summary>
		/// Replaces the table and recomputes the statistics from the given samples. The values are
		/// used as given, without heading normalisation, and the heading references are not
		/// changed.
		/// </summary>
		public void FillSampleTable(BaselineResponse[] samples)
		{
			_samples.Clear();
			foreach (IRunningAverage<double> avg in _stat.Values) { avg.Reset(); }
			foreach (BaselineResponse sample in samples)
			{
				_samples.Add(sample);
				if (_stat.ContainsKey(BaselineMeasurement.GNSSHeading)) _stat[BaselineMeasurement.GNSSHeading].AddSample(sample.gnssHeading);
				if (_stat.ContainsKey(BaselineMeasurement.GyroHeading)) _stat[BaselineMeasurement.GyroHeading].AddSample(sample.gyroHeading);
				if (_stat.ContainsKey(BaselineMeasurement.BaselineLength)) _stat[BaselineMeasurement.BaselineLength].AddSample(sample.baseLength);
				if (_stat.ContainsKey(BaselineMeasurement.HeightDifference)) _stat[BaselineMeasurement.HeightDifference].AddSample(sample.baseHeightDiff);
			}
		}

		/// <summary>
		/// Returns a copy, so callers cannot change the internal list through it.
		/// </summary>
		public BaselineResponse[] GetSamples()
		{
			return _samples.ToArray();
		}

		public event EventHandler<SampleReceivedEventArgs> SampleReceivedEvent;
		
		/// <summary>
		/// Overwrites any existing file. Each line is a right-aligned five-character line number
		/// starting at 1, followed by the sample's ToString, so the first line begins with "    1".
		/// Any exception while writing gives false.
		/// </summary>
		public bool SaveToFile()
		{
			if(string.IsNullOrEmpty(LogFilename)) return false;
			string fileName = Path.Combine(_logDir, LogFilename);
			if (!CreateLogDir(fileName)) return false;
			int lineNo = 0;
			try
			{
			  TextWriter tw = new StreamWriter(fileName, false);

				foreach (BaselineResponse br in _samples)
				{
					tw.WriteLine("{0,5}{1}", ++lineNo, br.ToString());
				}
				tw.Close();
            }
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Uploads the file written by SaveToFile, so SaveToFile has to run first. The target is
		/// the user's calibration directory plus "/" plus LogFilename. The upload runs
		/// synchronously, and any result other than Ok gives false.
		/// </summary>
		public bool SaveToFtpServer(IPAddress ftpIpAddress, string ftpUser, string ftpPassword)
		{
			if (string.IsNullOrEmpty(LogFilename))
			{
				// how did we end up here...
				System.Diagnostics.Debug.WriteLine("SaveToFtpServer: LogFilename is empty");
				return false;
			}

			string fileName = Path.Combine(_logDir, LogFilename);
			if (!File.Exists(fileName))
			{
				// is not actually a problem... but since we're here...
				System.Diagnostics.Debug.WriteLine("SaveToFtpServer: " + fileName + " does not exist");
				return false;
			}
			
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
      {
				string targetPath = FtpConnectionProperties.GetCalibrationDirByUser(ftpUser) + "/" + LogFilename;
				using (FtpUploadWorker UploadWorker = new FtpUploadWorker(ftpIpAddress.ToString(), targetPath, fileStream, ftpUser, ftpPassword, "Save calibration file", true, false))
				{
					UploadWorker.Silent = false;
					UploadWorker.RunWorkerSynchronous();
					if (UploadWorker.FtpResult != FtpBackgroundWorkerResult.Ok) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Only opening the file is guarded. The table and statistics are cleared only after the
		/// file has opened, so a missing file leaves the current samples untouched. Each line is
		/// then parsed with BaselineResponse.Parse.
		/// </summary>
		public bool LoadFromFile()
		{
			TextReader tw;
			try
			{
				string fileName = Path.Combine(_logDir, LogFilename);
				tw = new StreamReader(fileName);
			}
			catch (Exception) { return false; }
			_samples.Clear();
			foreach (IRunningAverage<double> avg in _stat.Values) { avg.Reset(); }
			while (tw.Peek() >= 0)
			{
				string s = tw.ReadLine();
				BaselineResponse br = BaselineResponse.Parse(s);
				_samples.Add(br);
				if (_stat.ContainsKey(BaselineMeasurement.GNSSHeading)) _stat[BaselineMeasurement.GNSSHeading].AddSample(br.gnssHeading);
				if (_stat.ContainsKey(BaselineMeasurement.GyroHeading)) _stat[BaselineMeasurement.GyroHeading].AddSample(br.gyroHeading);
				if (_stat.ContainsKey(BaselineMeasurement.BaselineLength)) _stat[BaselineMeasurement.BaselineLength].AddSample(br.baseLength);
				if (_stat.ContainsKey(BaselineMeasurement.HeightDifference)) _stat[BaselineMeasurement.HeightDifference].AddSample(br.baseHeightDiff);
			}
			tw.Close();
			return true;
		}
		
		/// <summary>
		/// Creates the directory part of the path, including parent folders. A directory that
		/// already exists counts as success, and any exception gives false.
		/// </summary>
		private bool CreateLogDir(string logFileName)
		{
			string logDir = Path.GetDirectoryName(logFileName);
			try
			{
				Directory.CreateDirectory(logDir);
			}
			catch
			{
				return false;
			}
			return true;
		}

	}
}

/*
 * Holds the wind observation period and two pressure values for storage, translating the period
 * between a TimeSpan and the stored tokens Instant, TwoMinutes and TenMinutes. The same periods
 * appear under display labels in WindObservationPeriodSet, which the conversion helpers also use
 * as the source of their TimeSpan values. An unrecognised token or period raises FormatException
 * inside Load or Save, which catch it and return false.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System;
	using System.Collections.Generic;

	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
	using Taltezo.HmiLib.VesselShape.Model;

	public class MeteorologyModel : IMeteorologyModel {

		private TimeSpan _windObservationPeriod;

		private Double _pressureHelideck;

		private Double _pressureOffset;

		/// <summary>
		/// Maps each display label to its period; the constructor fills it with three entries: 0, 2
		/// and 10 minutes.
		/// </summary>
		private Dictionary<string, TimeSpan> _windObservationPeriodSet;

		public MeteorologyModel() {
			_windObservationPeriodSet = new Dictionary<string, TimeSpan>();
			_windObservationPeriodSet.Add("Instant", TimeSpan.Zero);
			_windObservationPeriodSet.Add("2 minutes", TimeSpan.FromMinutes(2));
			_windObservationPeriodSet.Add("10 minutes", TimeSpan.FromMinutes(10));
		}

		#region IMeteorologyModel Members

		public IDictionary<string, TimeSpan> WindObservationPeriodSet {
			get { return _windObservationPeriodSet; }
		}

		/// <summary>
		/// The setter accepts any TimeSpan, but only 0, 2 or 10 minutes can be saved.
		/// </summary>
		public TimeSpan WindObservationPeriod {
			get { return _windObservationPeriod; }
			set { _windObservationPeriod = value; }
		}

		public Double PressureHelideck {
			get { return _pressureHelideck; }
			set { _pressureHelideck = value; }
		}

		public Double PressureOffset {
			get { return _pressureOffset; }
			set { _pressureOffset = value; }
		}

		public bool Load(IStorageContainer storageContainer) {
			bool isLoaded = false;
			if (storageContainer != null) {
				bool periodOk = false;
				bool pressureHelideckOk = false;
				bool pressureOffsetOk = false;
				try {
					// A missing key falls back to TwoMinutes. An unknown token throws before the
					// pressures are read, which leaves them at their previous values.
					String observationPeriod = storageContainer.GetString("WindObservationPeriod", "TwoMinutes", out periodOk);
					this._windObservationPeriod = WindObservationPeriodFromString(observationPeriod);
					this._pressureHelideck = storageContainer.GetDouble("PressureMSLToHelideck", 0, out pressureHelideckOk);
					this._pressureOffset = storageContainer.GetDouble("PressureHelideckOffset", 0, out pressureOffsetOk);
					isLoaded = periodOk && pressureHelideckOk && pressureOffsetOk;
				}
				catch (FormatException) {
					isLoaded = false;
				}
			}
			return isLoaded;
		}

		public bool Save(IStorageContainer storageContainer) {
			bool isSaved = false;
			if (storageContainer != null) {
				try {
					// The period is converted first, so an unsupported period such as 5 minutes
					// writes nothing at all.
					String observationPeriod = WindObservationPeriodFromTimeSpan(this.WindObservationPeriod);
					isSaved = storageContainer.SetString("WindObservationPeriod", observationPeriod);
					isSaved &= storageContainer.SetDouble("PressureMSLToHelideck", this._pressureHelideck);
					isSaved &= storageContainer.SetDouble("PressureHelideckOffset", this._pressureOffset);
				}
				catch (FormatException) {
					isSaved = false;
				}
			}
			return isSaved;
		}

		#endregion

		/// <summary>
		/// Tokens are matched without regard to case. They differ from the display keys; for
		/// example, TwoMinutes maps to the "2 minutes" entry.
		/// </summary>
		private TimeSpan WindObservationPeriodFromString(String candidate) {
			TimeSpan value = TimeSpan.Zero;
			if (String.Equals("Instant", candidate, StringComparison.OrdinalIgnoreCase)) {
				value = _windObservationPeriodSet["Instant"];
			} else if (String.Equals("TwoMinutes", candidate, StringComparison.OrdinalIgnoreCase)) {
				value = _windObservationPeriodSet["2 minutes"];
			} else if (String.Equals("TenMinutes", candidate, StringComparison.OrdinalIgnoreCase)) {
				value = _windObservationPeriodSet["10 minutes"];
			} else {
				throw new FormatException("Invalid wind observation period");
			}
			return value;
		}

		private String WindObservationPeriodFromTimeSpan(TimeSpan candidate) {
			String value = "TwoMinutes";
			// Total minutes must match exactly, so 2 minutes 30 seconds is rejected rather than
			// rounded.
			if (candidate.TotalMinutes == 0) {
				value = "Instant";
			} else if (candidate.TotalMinutes == 2) {
				value = "TwoMinutes";
			} else if (candidate.TotalMinutes == 10) {
				value = "TenMinutes";
			} else {
				throw new FormatException("Invalid wind observation period");
			}
			return value;
		}
	}
}

/*
 * Declares view contracts for dialogs: a base view with a title, a heading view, a position
 * integrity view, and a replay view. The replay view's three events use delegate types declared
 * alongside it.
 */
using System;
using System.IO;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.Views.Controls;
using Taltezo.Services.AppFramework;
using Taltezo.Services.GeoLib;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.HmiLib.Views {
  #region View Interfaces

  public interface IViewBase {
    string Title { get; }
  }
  #endregion // View Interfaces

  #region Heading View

  public interface IHeadingView : IViewBase {
    int HeadingLabelDecimals { get; set; }
    bool HeadUp { get; set; }
    double Heading { get; set; }
    SensorStatus HeadingStatus { get; set; }
  }
  #endregion // Heading View

  #region Position Integrity View

  public interface IPositionIntegrityView {
    void Clear();
    /// <summary>
    /// Takes a whole integrity sample in one call. It carries the system status, PVT sensor status,
    /// external reliability and its limit, the epe, major, minor and dir ellipse values, and a time
    /// tag.
    /// </summary>
    void SetIntegrityData(SystemStatus integrity, SensorStatus pvt, double externalReliability, double externalReliabilityLimit, float epe, float major, float minor, float dir, double timetag);
    float MaxEllipseEpe { get; set; }
    int EllipseEpeResolution { get; set; }
  }
  #endregion // Position Integrity View

	#region Replay settings
	/// <summary>
	/// Holds a start and end time, a directory, a filter and a file list. Its events pass requests
	/// for filtered files, a timeline of selected files, or a time period export to whoever handles
	/// them.
	/// </summary>
	public interface IReplayView : IViewBase {
		event GetFilteredFilesEventHandler GetFilteredFiles;
		event RequestSelectedFilesTimeLineEventHandler RequestSelectedFilesTimeLine;
		event RequestTimePeriodExportEventHandler RequestTimePeriodExport;
		string InitialDirectory { get; set; }
		string Filter { get; set; }
		DateTime StartTime { get; set; }
		DateTime EndTime { get; set; }
		FileInfo[] FileInfo { get; set; }
	}
	/// <summary>
	/// Each event has its own named delegate, so the delegate fixes the argument type that handlers
	/// receive.
	/// </summary>
	public delegate void GetFilteredFilesEventHandler(object sender, GetFilteredFilesEventArgs e);
	public delegate void RequestSelectedFilesTimeLineEventHandler(object sender, RequestSelectedFilesTimeLineEventArgs e);
	public delegate void RequestTimePeriodExportEventHandler(object sender, RequestTimePeriodExportEventArgs e);

	#endregion Replay settings

}

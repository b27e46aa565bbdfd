using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.HmiLib.Views.StatusView {

	/// <summary>
	/// Interface describing the info about one link.
	/// </summary>
	public interface IBarStatusItem {
    string LinkName { get; set; }
		LinkStatus LinkStatus { get; set; }
    LinkTypes LinkType { get; set; }
    int ActiveDeviceCount { get; set; }
    int DeviceCount { get; set; }
    /// <summary>
    /// SignalAge and MaxSignalAge are both doubles with setters, so the limit can change at run
    /// time.
    /// </summary>
    double SignalAge { get; set; }
		double MaxSignalAge { get; set; }
	}
}

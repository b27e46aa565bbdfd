/*
 * Describes the DARPS subview: MonitoringPoints is a read-write id-to-text table, and every other
 * value is a get-only DirtyValue holder that callers use in place and cannot replace.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IDarpsView : ISubView, IDisposable {
		IDictionary<int, string> MonitoringPoints { get; set; }
		DirtyValue<int> SelectedMonitoringPoint { get; }
		DirtyValue<int> AnchorPoint1 { get; }
		DirtyValue<int> AnchorPoint2 { get; }
		DirtyValue<UInt16> Identifier { get; } 
		DirtyValue<Int32> DarpsNumber { get; }
		DirtyValue<bool> EnableBridgeWingDisplay { get; }

		DirtyValue<MonitorOrientation> AntennaLocation { get; }
	}
}

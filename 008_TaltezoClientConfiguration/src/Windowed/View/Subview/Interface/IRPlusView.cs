/*
 * Describes the subview for local and remote identifiers and a monitoring point, built on the
 * vessel view, editor, event and delegate contracts. Both identifiers and the point are get-only
 * DirtyValue holders. LocalIdentifierReadOnly can lock the local identifier, and
 * VesselShapeTypeChanged reports a change of shape type.
 */
using System;
using System.Collections.Generic;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;

using Taltezo.Services.GeoLib;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IRPlusView : IBaseVesselView, IVesselEditor, IViewEvents, ClientConfiguration.Common.View.IViewDelegates, IDisposable {
		event EventHandler<VesselShapeTypeChangedEventArgs> VesselShapeTypeChanged;

		DirtyValue<UInt16> LocalIdentifier { get; }
		bool LocalIdentifierReadOnly { get; set; }

		DirtyValue<UInt16> RemoteIdentifier { get; }

		/// <summary>
		/// Keys and labels are both strings, matching the DirtyValue&lt;String&gt; that holds the
		/// chosen point.
		/// </summary>
		IDictionary<String, String> MonitoringPointDataSource { set; }
		DirtyValue<String> MonitoringPoint { get; }
	}
}

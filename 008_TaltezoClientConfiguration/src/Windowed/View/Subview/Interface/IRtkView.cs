/*
 * Describes the RTK subview: search mode and Glonass option are DirtyValue holders, and three
 * Boolean flags let the caller choose which controls appear.
 */
using System;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IRtkView : ISubView, IDisposable {
		DirtyValue<RtkSearchMode> SearchMode { get; }
		DirtyValue<RtkGlonassOption> GlonassOption { get; }

		Boolean ShowNoOptions { get; set; }
		Boolean SupportsGlonassRTK { get; set; }
		Boolean ShowSearchMode { get; set; }
	}
}

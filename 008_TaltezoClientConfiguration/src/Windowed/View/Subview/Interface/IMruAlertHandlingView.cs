/*
 * Describes a subview exposing one read-write UInt16 alert handling value.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IMruAlertHandlingView : ISubView, IDisposable {
		UInt16 AlertHandlingValue { get; set; }
	}
}

using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IPressureToggleView : ISubView, IDisposable {
		/// <summary>
		/// A single on or off setting, kept as a plain Boolean without change tracking.
		/// </summary>
		Boolean UsePressureValidation { get; set; }
	}
}

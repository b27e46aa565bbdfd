/*
 * Describes a subview with a single read-write MetarLocation string.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IMetarLocationView : ISubView, IDisposable {
		String MetarLocation { get; set; }
	}
}

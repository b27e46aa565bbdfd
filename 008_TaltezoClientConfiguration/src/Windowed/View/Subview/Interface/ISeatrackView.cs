/*
 * Describes a subview whose single read-write member is a collection of SeatrackMapping entries.
 */
using System;
using System.Collections.Generic;
using SI = Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface ISeatrackView : ISubView, IDisposable {
		ICollection<SI.SeatrackMapping> SeatrackMappings { get; set; }
	}
}

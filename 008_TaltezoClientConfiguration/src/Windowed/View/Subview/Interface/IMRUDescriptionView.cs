/*
 * Describes a subview holding one read-write Annotation string.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IMRUDescriptionView : ISubView {
		String Annotation { get; set; }
	}
}

/*
 * Describes the magnetic variation subview. Three selections are int-to-text pairs picked from
 * lists the caller pushes in, and the variation itself is a double. SetErrors and ClearErrors show
 * or remove an error message.
 */
using System;
using System.Collections.Generic;

using Taltezo.Services.GeoLib;


namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IMagneticVariationView : ISubView, IDisposable {

		double MagneticVar { get; set; }

		KeyValuePair<int, string> MagneticVarInterface { get; set; }

		KeyValuePair<int, string> MagneticVarSource { get; set; }

		KeyValuePair<int, string> MagneticVarHeading { get; set; }

		List<KeyValuePair<int, string>> MagneticVarInterfaceList { set; }

		List<KeyValuePair<int, string>> MagneticVarSourceList { set; }

		List<KeyValuePair<int, string>> MagneticHeadingList { set; }

		void SetErrors(string errorMessage);

		void ClearErrors();
	}
}

/*
 * Describes the vessel description subview: every text field, including the METAR location code,
 * is a get-only DirtyValue<string> holder, and ShowMetarAirporCode is read-write.
 */
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IVesselDescriptionView : ISubView {
		DirtyValue<string> VesselDescription { get; }
		DirtyValue<string> VesselName { get; }
		DirtyValue<string> VesselOwner { get; }
		DirtyValue<string> CountryOfOrigin { get; }
		DirtyValue<string> MMSI { get; }
		DirtyValue<string> IMONumber { get; }

		DirtyValue<string> MetarLocationCode { get; }

		bool ShowMetarAirporCode { get; set; }
	}
}

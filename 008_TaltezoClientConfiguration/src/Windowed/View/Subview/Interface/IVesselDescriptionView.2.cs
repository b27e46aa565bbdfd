/*
 * Sub-view contract exposing vessel identity fields, each wrapped in a get-only DirtyValue.
 */
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public interface IVesselDescriptionView : ISubView
    {
        DirtyValue<string> VesselDescription { get; }
        DirtyValue<string> VesselName { get; }
        DirtyValue<string> VesselOwner { get; }
        DirtyValue<string> CountryOfOrigin { get; }
        /// <summary>
        /// MMSI is held as an int while IMONumber is a string.
        /// </summary>
        DirtyValue<int> MMSI { get; }
        DirtyValue<string> IMONumber { get; }
    }
}

/*
 * Declares a vessel geometry model that adds nothing to BaseVesselModel. It implements
 * IVesselGeometryModel and passes the product straight to the base constructor.
 */
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
	public class VesselGeometryModel : BaseVesselModel, IVesselGeometryModel
	{
		public VesselGeometryModel(TaltezoProduct p)
			: base(p)
		{
		}
	}
}

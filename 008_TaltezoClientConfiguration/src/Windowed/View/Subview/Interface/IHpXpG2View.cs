/*
 * Describes the subview for HpXpG2Mode settings. Mode, G2 extended use, Glonass use and the
 * primary link are DirtyValue holders, set alongside Boolean flags that show, hide or enable parts
 * of the view.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IHpXpG2View : ISubView, IDisposable {
		event EventHandler AdvancedModeClick;
		DirtyValue<HpXpG2Mode> Mode { get; }
		Boolean FeatureEnabled { get; set; }
		/// <summary>
		/// The int keys match the Int32 type of PrimaryLink.
		/// </summary>
		IDictionary<Int32, String> DgnssLinksDataSource { set; }
		DirtyValue<Boolean> UseG2Extended { get; }
		Boolean G2ModeVisible { get; set; }

		DirtyValue<Boolean> UseGlonass { get; }
		DirtyValue<Int32> PrimaryLink { get; }

		Boolean UseGlonassVisible { get; set; }
		Boolean PrimaryLinkVisible { get; set; }
    }
}

/*
 * Disposable sub-view contract for a mode selection with optional extended, GLONASS and
 * primary-link settings, each of which has its own visibility flag.
 */
using System;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IHpXpG2View : ISubView, IDisposable
	{
        event EventHandler AdvancedModeClick;

        /// <summary>
        /// Get-only, so callers cannot swap the DirtyValue instance itself.
        /// </summary>
        DirtyValue<HpXpG2Mode> Mode { get; }
        bool FeatureEnabled { get; set;}

        /// <summary>
        /// Write-only list of link numbers passed in by the presenter.
        /// </summary>
        int[] DgnssLinks { set; }
        DirtyValue<bool> UseG2Extended { get; }
        bool G2ModeVisible { get; set; }
        DirtyValue<bool> UseGlonass { get; }
        /// <summary>
        /// Unlike the other DirtyValue members, this one also has a setter, so the whole instance
        /// can be replaced.
        /// </summary>
        DirtyValue<int> PrimaryLink { get; set; }
        bool UseGlonassVisible { get; set; }
        bool PrimaryLinkVisible { get; set; }   
	}
}

/*
 * Contract for HpXpG2 receiver settings: a mode, GLONASS use, rejection of non-converged fixes, a
 * G2 extended flag for each of two receivers, and an int primary link. Capability checks take a
 * TaltezoProduct, and Load, Save and LoadDgnssLinks all work through an IStorageContainer.
 */
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IHpXpG2Model
    {
        HpXpG2Mode Mode { get; set; }
        bool UseGlonass { get; set; }
        bool RejectNonConvergedFixes { get; set; }
        bool G2ExtendedEnabledForReceiver1 { get; set; }
        bool G2ExtendedEnabledForReceiver2 { get; set; }
        int PrimaryLink { get; set; }
        bool SupportsHpXpG2(TaltezoProduct product);
        bool SupportsGlonass(TaltezoProduct product);
        bool MayChangeG2Mode(TaltezoProduct product);
        bool Load(IStorageContainer storageContainer);
        IDictionary<int, string> LoadDgnssLinks(IStorageContainer container);
        bool Save(IStorageContainer storageContainer);
    }
}

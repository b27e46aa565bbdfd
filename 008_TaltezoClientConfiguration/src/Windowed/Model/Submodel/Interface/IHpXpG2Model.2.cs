namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using HmiLib.VesselShape.Model;
    using Services.Utils;

    /// <summary>
    /// Settings for the HP/XP/G2 mode, including GLONASS use, per-receiver G2 extension flags and
    /// the primary link.
    /// </summary>
    public interface IHpXpG2Model {
        HpXpG2Mode Mode { get; set; }
        bool UseGlonass { get; set; }
        bool RejectNonConvergedFixes { get; set; }
        bool G2ExtendedEnabledForReceiver1 { get; set; }
        bool G2ExtendedEnabledForReceiver2 { get; set; }
        int PrimaryLink { get; set; }

        /// <summary>
        /// Whether the mode can be used depends on the product, so check these before showing or
        /// saving the settings.
        /// </summary>
        bool SupportsHpXpG2(TaltezoProduct product);
        bool SupportsGlonass(TaltezoProduct product);

        /// <summary>
        /// Will return true for products where it is necessary to restart the client to 
        /// apply the G2 mode.
        /// </summary>
        bool MayChangeG2Mode(TaltezoProduct product);

        bool Load(IStorageContainer storageContainer);
        /// <summary>
        /// Returns the DGNSS link identifiers read from the container, separately from Load.
        /// </summary>
        int[] LoadDgnssLinks(IStorageContainer container);
        bool Save(IStorageContainer storageContainer);
    }
}

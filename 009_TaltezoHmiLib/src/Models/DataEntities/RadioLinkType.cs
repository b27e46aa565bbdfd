using System;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Enumeration of Radio Link Type currently used 
    /// </summary>
    public enum RadioLinkType
    {
        /// <summary>
        /// Explicit values fix the codes used for each radio link.
        /// </summary>
        Unknown=0,
        DGNSSLink=1,
        Seatrack=2,
        EMBR=3
    }
}

using System;
namespace Taltezo.Services.Security{

    /// <summary>
    ///  Event args for the LicenseEvent.
    /// </summary>
    /// <remarks>$Revision: 2 $$Date: 2004/05/24 12:25:03 $</remarks>
    public class LicenseEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets or sets the license state
        /// </summary>
        public bool State { get; set; }
        /// <summary>
        /// Gets the <c>LicensedFeature</c>
        /// </summary>
        public LicensedFeature Feature { get; set; }
        // License type
        /// <summary>
        /// Gets the <c>LicenseType</c>
        /// </summary>
        public LicenseType LicenseType { get; set; }
    }
}

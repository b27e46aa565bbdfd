/*
 * Demo connection that reads the file path DemoMgcCompass and replaces only the MruType and
 * SW_Version answers with its own fixed values. Every other request type goes to DemoConnection,
 * so Clock and Status match the base, and types that neither class handles still return the empty
 * string.
 */
using System;
using Taltezo.Apps.MRC.MRCLibrary.Connection;
using Taltezo.Services.i18n;

namespace Taltezo.Apps.MRC.Controller
{
    internal class DemoMgcCompassConnection : DemoConnection
    {
        #region Construction / Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="DemoMgcCompassConnection" /> class.
        /// </summary>
        public DemoMgcCompassConnection() : base("DemoMgcCompass")
        {
        }

        #endregion

        #region Public Methods

        public override String RequestInfo(MruInfoRequestType type)
        {
            string nmeaSentence = string.Empty;
            switch (type)
            {
                case MruInfoRequestType.MruType:
                    nmeaSentence = string.Format(ENFormat.FrameworkCulture, NMEA_FORMAT, "MRUTYPE", "R3");
                    break;
                case MruInfoRequestType.SW_Version:
                    nmeaSentence = string.Format(ENFormat.FrameworkCulture, NMEA_FORMAT, "SW_VER", "5301");
                    break;
                // Delegating here keeps the clock and status answers shared with the base instead
                // of duplicating them.
                default:
                    nmeaSentence = base.RequestInfo(type);
                    break;
            }
            return nmeaSentence;
        }

        #endregion
    }
}

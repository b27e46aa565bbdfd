/*
 * Base class for demo connections that read a local file in place of a device and report
 * themselves as read-only and as carrying address info. RequestInfo answers info requests with
 * fixed sentences built from NMEA_FORMAT rather than querying hardware. OpenFileTransfer returns a
 * DemoFileTransfer over the same file path. Subclasses pass their own path and may override
 * individual answers while falling back to these.
 */
using System;
using Taltezo.Apps.MRC.MRCLibrary.Connection;
using Taltezo.Services.i18n;

namespace Taltezo.Apps.MRC.Controller
{
    internal abstract class DemoConnection : LocalFileConnection
    {
        /// <summary>
        /// {0} takes the info keyword and {1} its value; for example, STATUS produces
        /// $PSXNR,0,INFO,STATUS,1,1.
        /// </summary>
        protected const string NMEA_FORMAT = "$PSXNR,0,INFO,{0},1,{1}";

        #region Construction / Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="DemoConnection" /> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public DemoConnection(string filePath)
            : base(filePath)
        {
        }

        #endregion

        #region Public Properties

        public override Boolean ReadOnly
        {
            get { return true; }
        }

        public override Boolean ContainsAddressInfo
        {
            get { return true; }
        }

        #endregion

        #region Public Methods

        public override String RequestInfo(MruInfoRequestType type)
        {
            string nmeaSentence = string.Empty;
            switch (type)
            {
                case MruInfoRequestType.Clock:
                    // The clock answer is the number of whole seconds since the Unix epoch in UTC;
                    // the cast drops the fraction.
                    DateTime Origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    TimeSpan diff = DateTime.UtcNow - Origin;
                    long secs = (long)diff.TotalSeconds;
                    nmeaSentence = string.Format(ENFormat.FrameworkCulture, NMEA_FORMAT, "CLOCK", secs);
                    break;
                case MruInfoRequestType.MruType:
                    nmeaSentence = string.Format(ENFormat.FrameworkCulture, NMEA_FORMAT, "MRUTYPE", "5+");
                    break;
                case MruInfoRequestType.SW_Version:
                    nmeaSentence = string.Format(ENFormat.FrameworkCulture, NMEA_FORMAT, "SW_VER", "530");
                    break;
                case MruInfoRequestType.Status:
                    nmeaSentence = string.Format(ENFormat.FrameworkCulture, NMEA_FORMAT, "STATUS", "1");
                    break;
            }
            // Request types with no case here return the empty string.
            return nmeaSentence;
        }

        public override IMruFileTransfer OpenFileTransfer(Boolean silent, out String errorMessage)
        {
            // Always succeeds with empty error text; the silent argument is not used.
            errorMessage = string.Empty;
            return new DemoFileTransfer(FilePath);
        }

        #endregion
    }
}

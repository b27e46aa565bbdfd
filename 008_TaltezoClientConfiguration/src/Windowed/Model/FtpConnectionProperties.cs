using System;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    static class FtpConnectionProperties
    {
        public const string DATA_DIR_PREFIX = "/data";
        public const string CALIBRATION_DIR = "/user/system/cfg/calibration";

        // Make sure that calibration files on the MRC is loaded from the right place.
        public static string GetCalibrationDirByUser(string ftpUser)
        {
            // The comparison ignores case. A null user throws NullReferenceException.
            switch (ftpUser.ToLower())
            {
                // Only "navigator" reads from the path without the "/data" prefix; any other user
                // gets "/data/user/system/cfg/calibration".
                case "navigator":
                    return (CALIBRATION_DIR);
                default:
                    return (DATA_DIR_PREFIX + CALIBRATION_DIR);
            }
        }
    }
}

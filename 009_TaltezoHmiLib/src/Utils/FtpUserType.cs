namespace Taltezo.HmiLib.Utils
{

    /// <summary>
    /// enum declaring type of user
    /// </summary>
    public enum FtpUserType
    {
        /// <summary>
        /// Unkown FTP user
        /// </summary>
        Unknown,
        /// <summary>
        /// Read access FTP user
        /// </summary>
        Navigator,
        /// <summary>
        /// Read access FTP User
        /// </summary>
        Support,
        /// <summary>
        /// Full access FTP User
        /// </summary>
        Root
    }
}

/*
 * Turns a file entry into a directory entry that holds the entries found inside it. FromFileInfo
 * copies a directory-flagged entry's attributes into a new instance whose contents start empty.
 * AddContent then fills the list without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taltezo.Services.Network
{
    /// <summary>
    /// FtpDirectoryInfo is a class that represents a directory on an FTP server.
    /// </summary>
    public class FtpDirectoryInfo : FtpFileInfo
    {
        #region Content collection
        
        /// <summary>
        /// Created in the constructor and never replaced, so Contents never returns null.
        /// </summary>
        private List<FtpFileInfo> _contents;

        #endregion


        #region Constructor
        
        public FtpDirectoryInfo() : base()
        {
            _contents = new List<FtpFileInfo>();
        }

        #endregion
        

        #region Public methods
        
        /// <summary>
        /// Returns the live list rather than a copy. Items added through it skip the duplicate
        /// check in AddContent.
        /// </summary>
        public System.Collections.Generic.ICollection<FtpFileInfo> Contents
        {
            get { return _contents; }
        }
        
        public void AddContent(FtpFileInfo content)
        {
            // Contains uses FtpFileInfo's equality, so adding an equal entry a second time leaves
            // the list unchanged.
            if (!_contents.Contains(content))
            {
                _contents.Add(content);
            }
        }

        /// <summary>
        /// Returns null for an entry whose IsDirectory is false. Only the listed attributes are
        /// copied, and the new directory starts with no contents.
        /// </summary>
        public static FtpDirectoryInfo FromFileInfo(FtpFileInfo fileInfo)
        {
            if(fileInfo.IsDirectory)
            {
                FtpDirectoryInfo di = new FtpDirectoryInfo();
                di.IsDirectory = true;
                di.OwnerAccess = fileInfo.OwnerAccess;
                di.GroupAccess = fileInfo.GroupAccess;
                di.OtherAccess = fileInfo.OtherAccess;
                di.TimeTag = fileInfo.TimeTag;
                di.Size = fileInfo.Size;
                di.Name = fileInfo.Name;
                return di;
            }
            else
            {
                return null;
            }
        }

        #endregion            
    }
}

/*
 * Describes one remote file or directory: its name, size, modification time and read/write/execute
 * rights for owner, group and others. Entries are built either by parsing one row of a Unix "ls
 * -l" listing or by copying an FTPFile. Both paths decode rights with the same static helpers,
 * which read a ten-character mode string.
 */
using System;
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.Network
{
    public class FtpFileInfo
    {
        public FtpFileInfo()
        {
            IsDirectory = false;
            OwnerAccess = FtpFileAccess.None;
            GroupAccess = FtpFileAccess.None;
            OtherAccess = FtpFileAccess.None;
            Name = null;
            TimeTag = null;
            Size = 0;
        }

        /// <summary>
        /// Only a mode string of at least ten characters whose first character is 'd' counts as a
        /// directory.
        /// </summary>
        public static bool GetDirectory( string flags )
        {
            bool dir = false;

            if ( flags.Length >= 10 )
            {
                if ( flags[0] == 'd' )
                    dir = true;
            }

            return dir;
        }

        /// <summary>
        /// Characters 1 to 3 of the mode string give the owner rights. For example, "-rw-r--r--"
        /// gives Read|Write. Strings shorter than ten characters give None.
        /// </summary>
        public static FtpFileAccess GetOwnerRights( string flags )
        {
            FtpFileAccess rights = FtpFileAccess.None;

            if ( flags.Length >= 10 )
            {
                if ( flags[1] == 'r' )
                    rights = rights | FtpFileAccess.Read;
                if ( flags[2] == 'w' )
                    rights = rights | FtpFileAccess.Write;
                if ( flags[3] == 'x' )
                    rights = rights | FtpFileAccess.Execute;
            }

            return rights;
        }

        /// <summary>
        /// Characters 4 to 6 give the group rights; "-rw-r--r--" gives Read.
        /// </summary>
        public static FtpFileAccess GetGroupRights( string flags )
        {
            FtpFileAccess rights = FtpFileAccess.None;

            if ( flags.Length >= 10 )
            {
                if ( flags[4] == 'r' )
                    rights = rights | FtpFileAccess.Read;
                if ( flags[5] == 'w' )
                    rights = rights | FtpFileAccess.Write;
                if ( flags[6] == 'x' )
                    rights = rights | FtpFileAccess.Execute;
            }

            return rights;
        }

        public void SetTimeTag( DateTime tt )
        {
            TimeTag = tt;
        }

        /// <summary>
        /// Characters 7 to 9 give the rights of all other users; "-rwxr-x--x" gives Execute.
        /// </summary>
        public static FtpFileAccess GetOtherRights( string flags )
        {
            FtpFileAccess rights = FtpFileAccess.None;

            if ( flags.Length >= 10 )
            {
                if ( flags[7] == 'r' )
                    rights = rights | FtpFileAccess.Read;
                if ( flags[8] == 'w' )
                    rights = rights | FtpFileAccess.Write;
                if ( flags[9] == 'x' )
                    rights = rights | FtpFileAccess.Execute;
            }

            return rights;
        }

        /// <summary>
        /// Returns null when the row splits into fewer than eight space-separated parts, or when
        /// any date, time or size field fails to parse.
        /// </summary>
        public static FtpFileInfo Parse( string ftp_ls_row )
        {
            // parse a simple "ls -l" command line 
            FtpFileInfo ffi = new FtpFileInfo( );
            string[] parts = ftp_ls_row.Split( " ".ToCharArray( ),
                                               StringSplitOptions.RemoveEmptyEntries );

            if ( parts.Length > 7 )
            {
                ffi.IsDirectory = FtpFileInfo.GetDirectory( parts[0] );
                ffi.OwnerAccess = FtpFileInfo.GetOwnerRights( parts[0] );
                ffi.GroupAccess = FtpFileInfo.GetGroupRights( parts[0] );
                ffi.OtherAccess = FtpFileInfo.GetOtherRights( parts[0] );
                // The name is taken as the last part of the row.
                ffi.Name = parts[parts.Length - 1];
                try
                {
                    // parsing the date/month might break if the region is not "us/english"
                    DateTime now_utc = DateTime.UtcNow;
                    int year = now_utc.Year;
                    // The month is found from the position of the abbreviation, three characters
                    // per month. For example, "Mar" is at index 6, giving 6/3+1 = 3.
                    int month = "JanFebMarAprMayJunJulAugSepOctNovDec".IndexOf( parts[5] ) / 3 + 1;
                    // A listing row of this form has no year, so a month later than the current
                    // month is taken to be in the previous year. For example, a "Nov" entry read
                    // in February gets last year.
                    if ( month > DateTime.UtcNow.Month )
                        year--;

                    int day = int.Parse( parts[6] );
                    // The time part is expected as "HH:mm". A value such as a four-digit year
                    // makes Substring throw, which the catch turns into a null result.
                    int hour = int.Parse( parts[7].Substring( 0, 2 ) );
                    int minute = int.Parse( parts[7].Substring( 3, 2 ) );

                    // The timestamp is built as UTC with zero seconds.
                    ffi.TimeTag = new DateTime( year, month, day, hour, minute, 0,
                                                DateTimeKind.Utc );
                    ffi.Size = long.Parse( parts[4] );

                    return ffi;
                }
                catch
                {
                    
                }
            }

            return null;
        }

        /// <summary>
        /// The object initializer can set the protected setters because it runs inside the class.
        /// </summary>
        public static FtpFileInfo FromFTPFile(FTPFile ftpFile)
        {
            return new FtpFileInfo()
            {
                IsDirectory = ftpFile.Dir,
                OwnerAccess = GetOwnerRights(ftpFile.Permissions),
                GroupAccess = GetGroupRights(ftpFile.Permissions),
                OtherAccess = GetOtherRights(ftpFile.Permissions),
                Name = ftpFile.Name,
                TimeTag = ftpFile.LastModified,
                Size = ftpFile.Size
            };
        }


        public bool IsDirectory { get; protected set; }
        public FtpFileAccess OwnerAccess { get; protected set; }
        public FtpFileAccess GroupAccess { get; protected set; }
        public FtpFileAccess OtherAccess { get; protected set; }
        public DateTime? TimeTag { get; protected set; }
        public long Size { get; protected set; }
        public string Name { get; protected set; }
    }
}

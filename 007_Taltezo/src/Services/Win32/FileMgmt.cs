/*
 * Sync calls the native FileMgmtDLL_Sync export of swlibDLL.dll and passes its Boolean result
 * straight back.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Win32
{
    public static class FileMgmt
    {

        [DllImport("swlibDLL.dll")]
        public static extern Boolean FileMgmtDLL_Sync();

        public static Boolean Sync()
        {
            return FileMgmtDLL_Sync();
        }

    }
}

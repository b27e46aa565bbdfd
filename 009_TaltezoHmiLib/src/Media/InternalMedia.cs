/*
 * Treats a medium as relevant only when it is a fixed drive that is not attached over USB.
 */
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Taltezo.HmiLib.Media
{
    public class InternalMedia : MediaBase
    {
        protected override bool IsRelevantMedia(Media m)
        {
            return ((m.DriveType == DriveType.Fixed) && (m.InterfaceType != MediaIntefaceType.USB));
        }
    }
}

/*
 * Lists junction box choices; None comes first, so it is the default value.
 */
using System.Xml.Serialization;

namespace Taltezo.Apps.MRC.MRCLibrary.Network
{
    public enum JunctionBox
    {
        None,
        JB3,
        JB4
    }
}

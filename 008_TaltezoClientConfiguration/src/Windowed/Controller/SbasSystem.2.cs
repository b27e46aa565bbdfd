/*
 * Combinable bit flags: EGNOS | WAAS equals 3, and None is zero.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    [Flags]
    public enum SbasSystem
    {
        None = 0x00,
        EGNOS = 0x01,
        WAAS = 0x02,
        MSAS = 0x04,
        GAGAN = 0x08,
    }

}

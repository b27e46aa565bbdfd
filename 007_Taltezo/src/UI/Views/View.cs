/*
 * Flags naming views A, B and C, so A|C is 5.
 */
using System;

namespace Taltezo.UI.Views
{
    [Flags]
    public enum View
    {
        None = 0,
        A = 1,
        B = 2,
        C = 4
    }
}

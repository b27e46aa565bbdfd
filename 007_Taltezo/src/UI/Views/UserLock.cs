/*
 * Lock flags that combine, so Operator plus System is 3.
 */
using System;

namespace Taltezo.UI.Views
{
    [Flags]
    public enum UserLock
    {
        None = 0,
        Operator = 1,
        System = 2
    }
}

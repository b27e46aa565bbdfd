/*
 * Carries a log message and its type as two settable strings.
 */
using System;

namespace Taltezo.Apps.MRC.MRCLibrary.Reactive
{
    public class LogData
    {
        public string Type { get; set; }
        public string Message { get; set; }
    }
}

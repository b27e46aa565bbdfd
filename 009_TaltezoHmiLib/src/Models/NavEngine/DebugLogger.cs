/*
 * Appends one timestamped line per call to DebugLogger.log in the current directory, reopening the
 * file each time; no instances can be created.
 */
using System;
using System.IO;

namespace Taltezo.HmiLib.Models.NavEngine
{
    class DebugLogger
    {
        private DebugLogger() { }

        static public void Log(string text)
        {
            using (StreamWriter sw = new StreamWriter("DebugLogger.log", true))
            {
                DateTime now = DateTime.Now;
                // Month and day are not zero-padded.
                sw.WriteLine("{0}.{1}.{2} {3:00}:{4:00}:{5:00}.{6:000} {7}",
                    now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond,
                    text);
                sw.Close();
            }
        }
    }
}

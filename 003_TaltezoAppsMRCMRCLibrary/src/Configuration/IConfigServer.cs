/*
 * Declares a disposable configuration server that starts on an MRU connection, reports whether it
 * started and its last error, commits changes and stops.
 */
using System;
using Taltezo.Apps.MRC.MRCLibrary.Connection;

namespace Taltezo.Apps.MRC.MRCLibrary.Configuration
{
    public interface IConfigServer : IDisposable
    {
        bool Started { get; }

        string LastError { get; }

        bool Start(IMruConnection connection, bool abnormalMode, out string errorMessage);
        bool Stop();

        bool Commit(out string errorMessage);
    }
}

/*
 * Holds one static Rx subject for each message kind, all created once in the static constructor.
 * Publishers call OnNext and subscribers call Subscribe. A Subject delivers synchronously only to
 * current subscribers, so values sent before a subscription are not seen by that subscriber.
 * LogData has a public setter, and replacing it leaves earlier subscribers on the old subject.
 */
using System.Reactive.Subjects;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Network;
using System.Reactive.Linq;
using System;

namespace Taltezo.Apps.MRC.MRCLibrary.Reactive
{
    public static class MrcPubSub
    {
        static MrcPubSub()
        {
            MruConfigFile = new Subject<MruConfigFile>();
            ParseResult = new Subject<ParseResult>();
            JunctionBox = new Subject<JunctionBox>();
            ParsingConfigStarts = new Subject<ParsingConfigStarts>();
            LogData = new Subject<LogData>();
        }

        public static Subject<MruConfigFile> MruConfigFile { get; private set; }
        public static Subject<ParseResult> ParseResult { get; private set; }
        public static Subject<JunctionBox> JunctionBox { get; private set; }
        public static Subject<ParsingConfigStarts> ParsingConfigStarts { get; private set; }
        public static Subject<LogData> LogData { get; set; }
    }

    public class ParsingConfigStarts
    {
        /// <summary>
        /// Stamps the local clock time at construction, marking when parsing of a configuration
        /// began.
        /// </summary>
        public ParsingConfigStarts()
        {
            ClientTime = DateTime.Now;
        }
        public DateTime ClientTime { get; set; }
    }
}

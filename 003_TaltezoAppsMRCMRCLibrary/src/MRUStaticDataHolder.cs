/*
 * Keeps process-wide state about the connected sensor and mirrors facts published on MrcPubSub.
 * The static constructor subscribes to four streams: a new configuration file replaces the stored
 * default config, a parsing-start signal empties ParserMessages, and each parse result appends its
 * errors and warnings, so ParserMessages holds the messages of the current parse run. Setting any
 * public property marks IsDataInitialized, which nothing in this class resets.
 */
using System;
using System.Collections.Generic;
using Taltezo.Apps.MRC.MRCLibrary.Model;
using Taltezo.Apps.MRC.MRCLibrary.Network;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.HmiLib.VesselShape.Common;


namespace Taltezo.Apps.MRC.MRCLibrary
{
    public static class MruStaticDataHolder
    {
        private static bool _isMgc;
        private static bool _isConnected;
        private static string _sensorTypeName;
        private static IMUType _type;
        private static IMUVariant _variant;
        private static OperationMode _operationMode;

        private static MruConfigFile _mruConfiguration;
        private static IDisposable _configSubscription;
        /// <summary>
        /// Taken by the callbacks that write _mruConfiguration and ParserMessages.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// Cleared at each parse start and appended to by each parse result; duplicates are kept
        /// and order follows arrival.
        /// </summary>
        public static readonly List<string> ParserMessages = new List<string>();

        private static JunctionBox _junctionBox;

        /// <summary>
        /// Becomes true the first time any property setter runs and stays true; a junction box
        /// arriving through MrcPubSub does not set it.
        /// </summary>
        public static bool IsDataInitialized { get; private set; }

        /// <summary>
        /// Runs once, before the first use of the class, so the subscriptions exist only from that
        /// moment on. Only the handle of the config subscription is stored.
        /// </summary>
        static MruStaticDataHolder()
        {
            // Subcribe to facts that could have an impact on static data
            _configSubscription =
                MrcPubSub.MruConfigFile.Subscribe(
                    NewMruConfigFileRecieved);
            MrcPubSub.ParsingConfigStarts.Subscribe(ParsingConfigStartsCallback);
            MrcPubSub.ParseResult.Subscribe(ParseResultCallback);
            MrcPubSub.JunctionBox.Subscribe(OnJunctionBoxRecieved);
        }

        private static void OnJunctionBoxRecieved(JunctionBox junctionBox)
        {
            // Unlike the SelectedJunctionBox setter, this path leaves IsDataInitialized unchanged.
            _junctionBox = junctionBox;
        }

        private static void NewMruConfigFileRecieved(MruConfigFile mruConfig)
        {
            lock (Locker)
            {
                _mruConfiguration = mruConfig;
            }
        }

        public static bool IsMgc
        {
            get
            {
                return _isMgc;
            }
            set
            {
                _isMgc = value;
                IsDataInitialized = true;
            }
        }

        public static bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                _isConnected = value;
                IsDataInitialized = true;
            }
        }

        public static string SensorTypeName
        {
            get
            {
                return _sensorTypeName;
            }
            set
            {
                _sensorTypeName = value;
                IsDataInitialized = true;
            }
        }

        public static IMUType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                IsDataInitialized = true;
            }
        }

        public static IMUVariant Variant
        {
            get
            {
                return _variant;
            }
            set
            {
                _variant = value;
                IsDataInitialized = true;
            }
        }

        public static OperationMode OperationMode
        {
            get
            {
                return _operationMode;
            }
            set
            {
                _operationMode = value;
                IsDataInitialized = true;
            }
        }

        public static JunctionBox SelectedJunctionBox
        {
            get { return _junctionBox; }
            set
            {
                _junctionBox = value;
                IsDataInitialized = true;
            }
        }

        /// <summary>
        /// Returns the last configuration published on MrcPubSub.MruConfigFile, or null if none has
        /// arrived since the subscription was made.
        /// </summary>
        public static MruConfigFile GetDefaultConfigFile()
        {
            return _mruConfiguration;
        }


        private static void ParsingConfigStartsCallback(ParsingConfigStarts flag)
        {
            lock (Locker)
            {
                ParserMessages.Clear();
            }
        }

        private static void ParseResultCallback(ParseResult parseResult)
        {
            lock (Locker)
            {
                // Messages are added only when the matching summary has visible text; for example
                // a result with two errors and a blank warning summary adds just the two errors.
                if (!string.IsNullOrWhiteSpace(parseResult.ErrorMessageSummary))
                {
                    ParserMessages.AddRange(parseResult.ErrorMessages);
                }
                if (!string.IsNullOrWhiteSpace(parseResult.WarningMessageSummary))
                {
                    ParserMessages.AddRange(parseResult.WarningMessages);
                }
            }
        }

        /// <summary>
        /// Gets if there is any error or warning messages. 
        /// Should only be used in the Dialogservice when displaying the "Open new configuration file" dialog
        /// </summary>
        public static bool HasParserMessages
        {
            // True once any error or warning from the current parse run has been stored; becomes
            // false again when the next parse starts and the list is cleared.
            get
            {
                return ParserMessages.Count > 0;
            }
        }
    }
}

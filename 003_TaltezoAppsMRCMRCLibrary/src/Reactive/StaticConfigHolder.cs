/*
 * Keeps the most recent configuration published on MrcPubSub.MruConfigFile. The static constructor
 * subscribes, so configurations published before the class is first touched are not captured. Init
 * exists to trigger that subscription early. Writes go under a lock, and GetDefaultConfigFile
 * returns null until a configuration arrives.
 */
using System;
using System.Xml.Serialization;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using System.Reactive;
using System.Reactive.Linq;


namespace Taltezo.Apps.MRC.MRCLibrary.Reactive
{
    /// <summary>
    /// Class/Singleton to hold the most recently published config file.
    /// </summary>
    public static class StaticConfigHolder
    {
        private static MruConfigFile _mruConfiguration;
        private static IDisposable _configSubscription;

        static readonly object Locker = new object();
        static StaticConfigHolder()
        {
            _configSubscription = MrcPubSub.MruConfigFile.Subscribe(NewMruConfigFileRecieved);
        }

        private static void NewMruConfigFileRecieved(MruConfigFile mruConfig)
        {
            lock (Locker)
            {
                _mruConfiguration = mruConfig;
            } 
        }

        /// <summary>
        /// The body is empty; calling it runs the static constructor and so creates the
        /// subscription.
        /// </summary>
        public static void Init()
        {
        }

        public static MruConfigFile GetDefaultConfigFile()
        {
            // Returns null until the first configuration has been published after subscription.
            return _mruConfiguration;
        }
    }
}

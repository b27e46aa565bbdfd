using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;

namespace Taltezo.Services.Utils
{
    /// <summary>
    /// Simple caching class to hold any number of objects and/or data
    /// Not that .NET provides a much more sophisticated base class, this class provides 
    /// the basics and can be useful for small and quick operations
    /// </summary>
    public class TimeoutDictionary<TKey, TValue> : IDisposable
    {
        /// <summary>
        /// Both maps are kept with the same keys by Add, AddOrUpdate and RemoveItem; each stamp is
        /// the UTC time of the last add or refresh.
        /// </summary>
        private readonly Dictionary<TKey, TValue> _data;
        private readonly Dictionary<TKey, DateTime> _expiration;
        private int _timeout;

        // lock object
        static readonly object _locker = new object();

        /// <summary>
        /// Internal Timer object to check for old dates 
        /// </summary>
        private readonly System.Timers.Timer _timer;
        /// <summary>
        /// Creates the dictionary and starts the expiration timer
        /// </summary>
        public TimeoutDictionary(int timeoutInSeconds)
        {
            _data = new Dictionary<TKey, TValue>();
            _expiration = new Dictionary<TKey, DateTime>();
            _timeout = timeoutInSeconds;

            // Expiry is checked only every 5 seconds, so an entry lives between timeout and about
            // timeout plus 5 seconds; with a timeout of 30 that is 30 to about 35 seconds after
            // its last stamp.
            _timer = new System.Timers.Timer();
            _timer.Elapsed += _timer_Elapsed;
            _timer.Interval = 5000; // 5 seconds
            _timer.Start();

            RemoveItemOnTimeout = true;
        }

        public bool RemoveItemOnTimeout { get; set; }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A thread's Name can be assigned only once, and the timer reuses pool threads, so it
            // is set only while still unnamed.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "TimoutDictionary.timer_Elapsed";
            lock (_locker)
            {
                // Iterates over a copy because removing or assigning entries while enumerating the
                // live dictionary would throw.
                foreach (KeyValuePair<TKey, DateTime> pair in _expiration.ToList())
                {
                    var value = pair.Value;
                    if (value.AddSeconds(_timeout) < DateTime.UtcNow)
                    {
                        if (RemoveItemOnTimeout)
                        {
                            _data.Remove(pair.Key);
                            _expiration.Remove(pair.Key);
                        }
                        else
                        {
                            // The key is kept with a default value, and its stamp is moved a full
                            // timeout into the future, so it is blanked again only after two
                            // timeouts; with a timeout of 10 that is 20 seconds later.
                            _data[pair.Key] = default(TValue);
                            _expiration[pair.Key] = DateTime.UtcNow.AddSeconds(_timeout);
                        }
                    }
                }
            }
        }


        public int Timeout
        {
            // Note: timeout is read from the _timer_Elapsed function,
            // in a LOCK(_locker) so we do not need another lock here.
            set
            {
                _timeout = value;
            }
        }

        /// <summary>
        /// Returns true if the cache contains the given key 
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            return _data.ContainsKey(key);
        }

        /// <summary>
        /// Adds an object to the end of the cached elements
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (_locker)
            {
                _data[key] = value;
                _expiration[key] = DateTime.UtcNow;
            }
        }

        public TValue this[TKey key]
        {
            get { return _data[key]; }
            set
            {
                lock (_locker)
                {
                    _data[key] = value;
                    _expiration[key] = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Adds or updates the cache element accroding to Key and Value.
        /// </summary>
        public TValue AddOrUpdate(TKey key, TValue value)
        {
            lock (_locker)
            {
                if (_data.ContainsKey(key))
                {
                    _data[key] = value;
                    _expiration[key] = DateTime.UtcNow;
                }
                else
                {
                    // The ContainsKey check above keeps Dictionary.Add from throwing on a
                    // duplicate key.
                    _data.Add(key, value);
                    _expiration.Add(key, DateTime.UtcNow);
                }
            }
            return _data[key];
        }

        public void RefreshTimer(TKey key)
        {
            // Update timestamp when item is accessed
            lock (_locker)
            {
                // This also creates a stamp for a key not yet stored; the timer then treats it
                // like any other entry.
                _expiration[key] = DateTime.UtcNow;
            }
        }

        public TValue GetItem(TKey key)
        {
            if (_data.ContainsKey(key))
            {
                return _data[key];
            }
            // An unknown key gives default(TValue) here instead of the KeyNotFoundException the
            // indexer throws.
            return default(TValue);
        }

        public void RemoveItem(TKey key)
        {
            lock (_locker)
            {
                if (_data.ContainsKey(key))
                {
                    _data.Remove(key);
                    _expiration.Remove(key);
                }
            }
        }

        public Dictionary<TKey, TValue> GetAllItems()
        {
            Dictionary<TKey, TValue> d;
            lock (_locker)
            {
                d = new Dictionary<TKey, TValue>(_data);
            }

            return d;
        }

        #region IDisposable Members
        /// <summary>
        /// Stops the timer so no more expiry passes run; the stored items are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }
        #endregion
    }

}

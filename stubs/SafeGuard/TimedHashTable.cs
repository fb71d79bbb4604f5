// Stand-in: replaces SafeGuard.Utilities.CustomCollections.TimedHashTable from the maker's
// library, with only the members that BinaryFileTransfer calls.
using System;
using System.Collections.Generic;
using System.Threading;

namespace SafeGuard.Utilities.CustomCollections
{
    /// <summary>
    /// A keyed table whose entries expire when they are not set again within ExpirationTime.
    /// Each expired entry is removed and reported through TimeExpired, from a timer thread.
    /// </summary>
    public class TimedHashTable
    {
        public delegate void TimeExpiredDelegate(object sender, TimeExpiredEventArgs e);

        public class TimeExpiredEventArgs : EventArgs
        {
            public TimeExpiredEventArgs(object key)
            {
                Key = key;
            }

            public object Key { get; private set; }
        }

        public event TimeExpiredDelegate TimeExpired;

        private readonly Dictionary<object, DateTime> _last_set = new Dictionary<object, DateTime>();
        private readonly object _sync = new object();
        private readonly Timer _timer;
        private TimeSpan _expiration_time = new TimeSpan(0, 15, 0);

        public TimedHashTable()
        {
            _timer = new Timer(_CheckExpired, null, Timeout.Infinite, Timeout.Infinite);
        }

        public TimeSpan ExpirationTime
        {
            get { lock (_sync) return _expiration_time; }
            set
            {
                lock (_sync)
                {
                    _expiration_time = value;
                    if (_last_set.Count > 0) _StartTimer();
                }
            }
        }

        /// <summary>
        /// (Re)starts the idle time of the key; no caller reads the value back, so it isn't kept.
        /// </summary>
        public object this[object key]
        {
            set
            {
                lock (_sync)
                {
                    _last_set[key] = DateTime.UtcNow;
                    if (_last_set.Count == 1) _StartTimer();
                }
            }
        }

        // checks a few times within one expiration time, at most once a second
        private void _StartTimer()
        {
            long period = Math.Max(10, Math.Min(1000, (long)_expiration_time.TotalMilliseconds / 4));
            _timer.Change(period, period);
        }

        private void _CheckExpired(object state)
        {
            List<object> expired = new List<object>();
            lock (_sync)
            {
                DateTime now = DateTime.UtcNow;
                foreach (KeyValuePair<object, DateTime> entry in _last_set)
                {
                    if (now - entry.Value >= _expiration_time) expired.Add(entry.Key);
                }
                foreach (object key in expired)
                {
                    _last_set.Remove(key);
                }
                if (_last_set.Count == 0) _timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            TimeExpiredDelegate handler = TimeExpired;
            if (handler == null) return;
            foreach (object key in expired)
            {
                handler(this, new TimeExpiredEventArgs(key));
            }
        }
    }
}

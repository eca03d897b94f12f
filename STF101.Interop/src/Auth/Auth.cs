/*
 * Licence tokens that expire on a timer. An IAuthService creates each token, and Check starts or
 * restarts a two-hour countdown. When the countdown elapses, the token raises BeforeTimeOut and
 * asks its service to Release it. OneLicenceService.Release checks the licence back in and then
 * calls Kill. Kill marks the token dead, disposes the timer and raises AfterExpires.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;

namespace STF101.Interop.Auth
{
    [Serializable]
    class AuthException : Exception
    {
        public AuthException()
        { }

        public AuthException(string message)
            : base(message)
        { }

        public AuthException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected AuthException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) 
        { }
    }

    [ComVisible(false)]
    public sealed class AuthToken
    {
        public event StopHandler BeforeTimeOut;
        public event EventHandler AfterExpires;

        /// <summary>
        /// This is in milliseconds: 2*60*60*1000 = 7,200,000, or two hours. It sets the timer
        /// interval, and the service also uses it to compute LicenseExpiry.
        /// </summary>
        public const double Lifespan = 2*60*60*1000;

        public DateTime LicenseExpiry
        {
            get { return _licenseExpiry; }
            private set { }
        }

        /// <summary>
        /// What the workbook shows of this token.
        /// </summary>
        public string Status => _alive ? "Licence valid until " + _licenseExpiry.ToString("yyyy-MM-dd HH:mm") : "Licence has expired";

        public string Data
        {
            get { return _data; }
            private set { }
        }

        private readonly IAuthService _parent;

        private readonly Timer _deathClock;
            
        private DateTime _licenseExpiry;
        private string _data;
        private bool _alive;

        internal AuthToken(IAuthService parent, DateTime licenseExpiry, string data)
        {
            _parent = parent;
            _data = data;
            _licenseExpiry = licenseExpiry;
            // The timer is created disabled, so no countdown runs until Check, or the elapsed
            // handler, calls _resetClock.
            _deathClock = new Timer(Lifespan);
            _deathClock.Elapsed += _onTimeOut;
            _alive = true;
        }

        public bool Check()
        {
            _resetClock();
            return true;
        }

        public void Kill()
        {
            _alive = false;

            _deathClock.Enabled = false;
            _deathClock.Dispose();

            if (AfterExpires != null)
                AfterExpires(this, null);
        }
        
        /// <summary>
        /// This runs on a timer thread. The clock is restarted before anyone is notified, so the
        /// token stays armed. The alive flag is checked again under the lock because Kill may have
        /// run during BeforeTimeOut.
        /// </summary>
        private void _onTimeOut(object sender, ElapsedEventArgs args)
        {
            if(!_alive)
                return;
            
            _resetClock();

            var stopEvent = BeforeTimeOut;
            if(stopEvent != null)
                stopEvent();
            
            lock (this)
            {
                if(!_alive)
                    return;

                _parent.Release(this);
            }
        }

        private void _resetClock()
        {
            _deathClock.Stop();
            _deathClock.Interval = Lifespan;
            _deathClock.Enabled = true;
            _deathClock.Start();
        }
    }
}

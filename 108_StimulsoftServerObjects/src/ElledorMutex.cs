/*
 * Wraps a named system mutex: the constructor opens or creates it by name and waits up to one
 * second to acquire it, recording the result in locked. Dispose releases the mutex only when
 * locked is true and then disposes the handle. Both swallow every exception, so a timeout or
 * failure leaves an unlocked object that Dispose closes without releasing.
 */
using System;
using System.Threading;

namespace Stimulsoft.Server.Objects
{
    #region StiMutex
    /// <summary>
    /// Class wraps a named system mutex.
    /// </summary>
    public class StiMutex : IDisposable
    {
        #region Handler
        /// <summary>
        /// Dispose this object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this.mutex == null)
                {
                    return;
                }

                if (this.locked)
                {
                    this.mutex.ReleaseMutex();
                }

                this.mutex.Dispose();
            }
            catch
            {
            }
        }
        #endregion

        #region Fields
        private Mutex mutex = null;
        private bool locked = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Create mutex.
        /// </summary>
        /// <param name="guid">Uniq guid.</param>
        public StiMutex(string guid)
        {
            try
            {
                mutex = new Mutex(false, guid);
                locked = mutex.WaitOne(1000);
            }
            catch
            {
            }
        }
        #endregion
    }
    #endregion
}

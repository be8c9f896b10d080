/*
 * Wraps a named system mutex. The constructor waits up to one second to acquire it and records
 * whether it succeeded; Dispose releases it only when held and then disposes it. Errors in either
 * step are swallowed, which leaves locked false.
 */
using System;
using System.Threading;

namespace Stimulsoft.App.Setup
{
    public class StiMutex : IDisposable
    {
        #region Fields
        private Mutex mutex;
        private bool locked;
        #endregion

        #region IDispose
        public void Dispose()
		{
            try
            {
                if (this.mutex != null)
                {
                    // Releasing only when held avoids ReleaseMutex failing on a mutex this thread
                    // does not own.
                    if (this.locked) this.mutex.ReleaseMutex();
                    this.mutex.Dispose();
                }
            }
            catch { }
        }
		#endregion

		#region Methods
		public StiMutex(string guid)
		{
            try
            {
                this.mutex = new Mutex(false, guid);
                // False means another owner held the mutex for the whole second.
                this.locked = this.mutex.WaitOne(1000);
            }
            catch { }
        }
		#endregion
	}
}

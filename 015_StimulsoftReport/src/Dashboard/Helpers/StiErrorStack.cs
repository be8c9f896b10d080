using System.Collections.Generic;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The last error that the drawing of each element (by its key) met: a painter sets it where the drawing fails
    /// and clears it where the drawing succeeds.
    /// </summary>
    public static class StiErrorStack
    {
        #region Fields
        private static readonly object lockObject = new object();
        private static readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        #endregion

        #region Methods
        public static void SetOk(string key)
        {
            if (key == null) return;
            lock (lockObject) errors.Remove(key);
        }

        public static void SetError(string key, string message)
        {
            if (key == null) return;
            lock (lockObject) errors[key] = message;
        }
        #endregion
    }
}

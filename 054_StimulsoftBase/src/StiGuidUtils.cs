using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Makes the unique keys that the program gives to items, folders and sessions.
    /// </summary>
    public static class StiGuidUtils
    {
        #region Methods
        /// <summary>
        /// Returns a new GUID as 32 hex digits without dashes or braces, so it can serve as a file or
        /// folder name and as a key.
        /// </summary>
        public static string NewGuid()
        {
            return Guid.NewGuid().ToString("N");
        }
        #endregion
    }
}

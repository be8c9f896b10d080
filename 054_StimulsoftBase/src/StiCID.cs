using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The identity of the client's machine that the account commands (login, sign-up, activation) send to the server
    /// as their machine name.
    /// </summary>
    public sealed class StiCID
    {
        #region Methods
        /// <summary>
        /// Returns the identity of this machine: its network name.
        /// </summary>
        public static string GetDefault()
        {
            return Environment.MachineName;
        }
        #endregion
    }
}

/*
 * Holds one login session of a user in a workspace, with the device, machine name, an optional web
 * device id and flags for sleeping, logout and logout of a previous device. The constructor stamps
 * Created and Modified with one shared UTC time.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiSession : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public StiDevice Device { get; set; }

        [Base.Databases.StiTableIndex]
        public string WorkspaceKey { get; set; }

        public string? WebDeviceId { get; set; }

        public string MachineName { get; set; }

        public bool Sleeping { get; set; }

        public bool IsLogout { get; set; }

        /// <summary>
        /// Nullable, so null means no deactivation time has been recorded.
        /// </summary>
        public DateTime? Deactivated { get; set; }

        public bool IsLogoutPrevDevice { get; set; }
        #endregion

        #region Constructor
        public StiSession()
        {
            this.Created = this.Modified = DateTime.UtcNow;
        }
        #endregion
    }
}

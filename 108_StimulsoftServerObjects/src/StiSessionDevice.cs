/*
 * Describes a device registered for a session user: machine and account names, creation,
 * last-launch and optional deactivation times, and a lock flag.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public class StiSessionDevice
    {
        #region Properties
        public string Key { get; set; }

        public DateTime Created { get; set; }

        public DateTime LastLaunched { get; set; }

        public DateTime? Deactivated { get; set; }

        public string MachineName { get; set; }

        public string MachineUserName { get; set; }

        /// <summary>
        /// The setter is internal, so only this assembly can assign the user name.
        /// </summary>
        public string UserName { get; internal set; }

        public bool IsLocked { get; set; }
        #endregion
    }
}

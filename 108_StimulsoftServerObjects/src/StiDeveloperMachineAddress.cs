/*
 * Records an address and machine details for a user, stamped with the UTC time at which the record
 * was created.
 */
#region Usings
using System;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperMachineAddress
    public class StiDeveloperMachineAddress : StiKeyObject
    {
        #region Properties
        /// <summary>
        /// Initialized once per instance; all the string fields stay null until they are assigned.
        /// </summary>
        public DateTime Created { get; set; } = DateTime.UtcNow;

        public string UserName { get; set; }

        public string Address { get; set; }

        public string MachineName { get; set; }

        public string MachineUserName { get; set; }
        #endregion
    }
    #endregion
}

/*
 * Links a user name to a GUID string, stamped with its UTC creation time.
 */
#region Usings
using System;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperMachineGuid
    public class StiDeveloperMachineGuid : StiKeyObject
    {
        #region Properties
        public DateTime Created { get; set; } = DateTime.UtcNow;

        public string UserName { get; set; }

        public string Guid { get; set; }
        #endregion
    }
    #endregion
}

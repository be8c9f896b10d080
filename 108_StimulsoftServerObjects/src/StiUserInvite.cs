/*
 * Records an invitation for a user name, optionally naming the inviter and the target workspace.
 * All four fields are indexed for lookup, and the constructor stamps Created with UTC time.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiUserInvite : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string? InviterUserName { get; set; }

        [Base.Databases.StiTableIndex]
        public string UserName { get; set; }

        [Base.Databases.StiTableIndex]
        public string? ToWorkspaceKey { get; set; }

        [Base.Databases.StiTableIndex]
        public DateTime Created { get; set; }
        #endregion

        #region Constructor
        public StiUserInvite()
        {
            this.Created = DateTime.UtcNow;
        }
        #endregion
    }
}

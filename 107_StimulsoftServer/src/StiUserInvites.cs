/*
 * Table of user invites, reached through a lazily created static instance. It supports lookup by
 * target workspace and removal of invites older than InviteLifeTime from the account settings.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace Stimulsoft.Server
{
    internal class StiUserInvites : StiTable<StiUserInvite>
    {
        private static StiUserInvites table;
        public static StiUserInvites Table
        {
            get
            {
                return table ?? (table = new StiUserInvites());
            }
        }

        public override string Name
        {
            get
            {
                return "User-Invites";
            }
        }

        public void DeleteAllExpired()
        {
            // The cutoff is the current UTC time minus the lifetime. Invites created strictly
            // before it are removed in one delete query.
            var time = DateTime.UtcNow - StiServerConfig.Accounts.InviteLifeTime;

            var q = PriviVel.DeleteQuery(this);
            q.Where("Created", Op.Less, time);
            q.Execute();
        }

        internal List<StiUserInvite> FetchAll(string workspaceKey)
        {
            // Returns every invite sent to the workspace, with no ordering applied.
            var q = PriviVel.SelectQuery(this, null);
            q.Where("ToWorkspaceKey", workspaceKey);
            return q.FetchAll<StiUserInvite>();
        }
    }
}

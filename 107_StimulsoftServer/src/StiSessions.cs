/*
 * Stores user sessions in "User-Sessions". A session counts as active when it was modified within
 * SessionSleepTime and is neither sleeping nor logged out. DeleteAllExpired drops sessions left
 * unmodified for longer than SessionTimeOut plus SessionExpiredLifeTime. In Count and the
 * workspace listings, an invalid workspaceKey drops the workspace filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiSessions : StiTable<StiSession>
    {
        static StiSessions table;
        public static StiSessions Table
        {
            get
            {
                return table ?? (table = new StiSessions());
            }
        }

        public override string Name {
            get {
                return "User-Sessions";
            }
        }

        public int Count(string workspaceKey)
        {
            var query = PriviVel.SelectQuery(this);

            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where("WorkspaceKey", workspaceKey);

            return query.Count();
        }

        public List<StiSession> FetchAll(string userKey)
        {
            return PriviVel.SelectQuery(this).Where("UserKey", userKey).FetchAll<StiSession>();
        }

        public List<StiSession> FetchAllByWorkspaceKey(string workspaceKey)
        {
            var query = PriviVel.SelectQuery(this);

            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where("WorkspaceKey", workspaceKey);

            return query.FetchAll<StiSession>().ToList();
        }

        /// <summary>
        /// A negative index or count becomes 0, a null index means 0 and a null count means
        /// int.MaxValue. Results come back ordered by Created descending.
        /// </summary>
        public List<StiSession> FetchAll(string workspaceKey, int? index, int? count)
        {
            index = index < 0 ? 0 : index;
            count = count < 0 ? 0 : count;

            var query = PriviVel.
                SelectQuery(this).Limit(index ?? 0, count ?? int.MaxValue).OrderByDesc("Created");

            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where("WorkspaceKey", workspaceKey);

            return query.FetchAll<StiSession>();
        }

        /// <summary>
        /// For example, with a SessionSleepTime of 15 minutes, at 10:00 UTC only sessions modified
        /// after 09:45 with Sleeping and IsLogout both 0 are returned.
        /// </summary>
        public List<StiSession> FetchAllActiveForWorkspace(string workspaceKey)
        {
            var time = DateTime.UtcNow - StiServerConfig.Accounts.SessionSleepTime;

            return PriviVel.
                SelectQuery(this).
                Where("WorkspaceKey", workspaceKey).
                Where("Modified", Op.Greater, time).
                Where("Sleeping", 0).
                Where("IsLogout", 0).
                FetchAll<StiSession>();
        }

        public List<StiSession> FetchAllActiveForUser(string userKey)
        {
            var time = DateTime.UtcNow - StiServerConfig.Accounts.SessionSleepTime;

            return PriviVel.
                SelectQuery(this).
                Where("UserKey", userKey).
                Where("Modified", Op.Greater, time).
                Where("Sleeping", 0).
                Where("IsLogout", 0).
                FetchAll<StiSession>();
        }

        /// <summary>
        /// Removes every session of the user, active or not.
        /// </summary>
        public void DeleteAll(string userKey)
        {
            PriviVel.DeleteQuery(this).Where("UserKey", userKey).Execute();
        }

        /// <summary>
        /// For example, with a 20-minute timeout and a 10-minute expired lifetime, at 12:00 UTC
        /// every session last modified before 11:30 is deleted, whether it was logged out or not.
        /// </summary>
        public void DeleteAllExpired()
        {
            var time = DateTime.UtcNow - StiServerConfig.Accounts.SessionTimeOut - StiServerConfig.Accounts.SessionExpiredLifeTime;

            PriviVel.DeleteQuery(this).Where("Modified", Op.Less, time).Execute();
        }
    }
}

/*
 * Stores item refresh records in the "Item-Refreshes" table, which has an auto-increment field,
 * grouped by workspace key. Entries can be listed in insertion order, counted, or deleted for one
 * workspace, or listed for all workspaces.
 */
using System.Collections.Generic;
using System.Data;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System;
using System.Linq;

namespace Stimulsoft.Server
{
    internal class StiItemRefreshes : StiTable<StiItemRefreshElement>, IStiAutoIncField
    {
        #region Static

        private static StiItemRefreshes table;

        public static StiItemRefreshes Table => table ?? (table = new StiItemRefreshes());

        #endregion

        #region override

        public override string Name => "Item-Refreshes";
        #endregion

        #region Methods

        public void DeleteAll(string workspaceKey)
        {
            // Removes the refresh records of every item in the workspace, since the filter is on
            // the workspace key rather than an item key.
            PriviVel.DeleteQuery(this).Where("WorkspaceKey", workspaceKey).Execute();
        }

        public List<StiItemRefreshElement> FetchAll()
        {
            return PriviVel.SelectQuery(this).OrderByAutoInc().FetchAll<StiItemRefreshElement>();
        }

        public List<StiItemRefreshElement> FetchAll(string workspaceKey)
        {
            return PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).OrderByAutoInc().FetchAll<StiItemRefreshElement>();
        }

        public int CountAll(string workspaceKey)
        {
            return PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).Count();
        }
        #endregion
    }
}

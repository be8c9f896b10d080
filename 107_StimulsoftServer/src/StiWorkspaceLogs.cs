/*
 * A table of workspace log entries, read and deleted by workspace key. Both methods filter on
 * StiNameH.WorkspaceKey, so a workspace's entries are handled together.
 */
#region Using

using System.Linq;
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

#endregion

namespace Stimulsoft.Server
{
    #region StiWorkspaceLogs

    internal class StiWorkspaceLogs : StiTable<StiWorkspaceLog>
    {
        #region Fields

        private static StiWorkspaceLogs table;

        #endregion

        #region Properties

        public static StiWorkspaceLogs Table => table ?? (table = new StiWorkspaceLogs());

        public override string Name => "User-Workspace-Logs";

        #endregion

        #region Methods

        public List<StiWorkspaceLog> FetchAll(string workspaceKey)
        {
            return PriviVel.SelectQuery(this)
                .Where(StiNameH.WorkspaceKey, workspaceKey)
                .FetchAll<StiWorkspaceLog>().ToList();
        }

        /// <summary>
        /// Removes every log entry of the workspace in one delete query, not entry by entry.
        /// </summary>
        public void DeleteAll(string workspaceKey)
        {
            PriviVel.DeleteQuery(this).Where(StiNameH.WorkspaceKey, workspaceKey).Execute();
        }

        #endregion
    }

    #endregion
}

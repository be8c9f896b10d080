/*
 * Wraps a workspace key for fluent lookups; each property read queries StiUsers.Table or
 * StiWorkspaces.Table again, with no caching.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class WorkspaceKey
    {
        internal static ToClass Do(string workspaceKey)
        {
            return new ToClass(workspaceKey);
        }

        internal class ToClass
        {
            private string workspaceKey;

            /// <summary>
            /// The key is passed to the table as given; no empty-key check is made here.
            /// </summary>
            internal StiUser PrimaryAdmin => StiUsers.Table.GetPrimaryCreatedAdmin(workspaceKey);

            internal StiWorkspace Workspace => StiWorkspaces.Table.Get(workspaceKey);

            public bool IsWorkspaceEnabled
            {
                get
                {
                    var workspace = Workspace;
                    // An unknown workspace counts as enabled, the same default SessionKey uses for
                    // IsWorkspaceEnabled.
                    return workspace == null || workspace.Enabled;
                }
            }

            internal ToClass(string workspaceKey)
            {
                this.workspaceKey = workspaceKey;
            }
        }
    }
}

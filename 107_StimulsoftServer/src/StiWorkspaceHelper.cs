/*
 * Looks up a user's workspace, or fetches or creates one by key. A new workspace gets a unique
 * name generated from the user's name details and external logins, and its creation is logged.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	public static class StiWorkspaceHelper
	{
		#region Methods
		public static StiWorkspace GetWorkspace(StiUser user)
		{
			// A null user or an empty workspace key gives null without querying the table.
			if (StiKeyHelper.IsEmptyKey(user?.WorkspaceKey))
				return null;

			return StiWorkspaces.Table.Get(user?.WorkspaceKey);
        }

		public static StiWorkspace GetOrCreateWorkspace(string workspaceKey, string userName, string firstName = null, string lastName = null, string googleId = null, string gitHubId = null)
		{
			// An invalid key skips the lookup and goes straight to creation, passing the given key
			// to the new workspace as it is.
			var workspace = StiKeyHelper.IsKey(workspaceKey) ? StiWorkspaces.Table.Get(workspaceKey) : null;

			if (workspace == null)
			{
				workspace = StiWorkspaces.Table.Create(
					new StiWorkspace
					{
						Key = workspaceKey,
						Name = StiUserHelper.GetWorkspaceName(firstName, lastName, userName, googleId, gitHubId)
					});

				// Only newly created workspaces are logged; existing ones are returned without a
				// log entry.
				StiWorkspaceLogHelper.Workspace.New(workspace);
			}

			return workspace;
		}
        #endregion
    }
}

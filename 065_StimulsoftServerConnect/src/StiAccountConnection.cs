/*
 * Groups the account-level connections for orders, roles, users, workspaces, workspace logs and
 * sessions under one object. All six are built over the same StiServerConnection that is passed to
 * the internal constructor, so they share its state.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiAccountConnection
    {
        public StiOrderConnection Orders { get; }

        public StiRoleConnection Roles { get; }

        public StiUserConnection Users { get; }

        public StiWorkspaceConnection Workspaces { get; }

        public StiWorkspaceLogConnection Logs { get; }

        public StiSessionConnection Sessions { get; }

        internal StiAccountConnection(StiServerConnection connection)
        {
            Logs = new StiWorkspaceLogConnection(connection);
            Sessions = new StiSessionConnection(connection);
            Orders = new StiOrderConnection(connection);
            Roles = new StiRoleConnection(connection);
            Users = new StiUserConnection(connection);
            Workspaces = new StiWorkspaceConnection(connection);
        }
    }
}

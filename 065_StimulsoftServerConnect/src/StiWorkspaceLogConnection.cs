/*
 * Handles workspace log entries through the shared StiServerConnection. Deletes and lookups go out
 * as StiWorkspaceLogCommands, and the entries that come back are kept and marked IsStored. New
 * records an action on an element with its old and new values, tags it with the current
 * workspace's key and only keeps it on the connection. Each async method runs its synchronous twin
 * on the thread pool.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

using static Stimulsoft.Server.Objects.StiWorkspaceLogCommands;

namespace Stimulsoft.Server.Connect
{
    public class StiWorkspaceLogConnection
    {
        private StiServerConnection connection;

        internal StiWorkspaceLogConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        
        public async Task DeleteByKeyAsync(string key)
        {
            await Task.Run(() => DeleteByKey(key));
        }

        public void DeleteByKey(string key)
        {
            var c = new Delete { LogKey = key };
            connection.RunCommand(c);
        }

        public async Task<List<StiWorkspaceLog>> FetchAllAsync(string workspaceKey = null)
        {
            var f = await Task.Run(() => FetchAll(workspaceKey));
            return f;
        }

        public List<StiWorkspaceLog> FetchAll(string workspaceKey = null)
        {
            var c = new FetchAll { WorkspaceKey = workspaceKey };
            c = connection.RunCommand(c) as FetchAll;

            // A null workspaceKey is sent as null in the command. A null ResultLogs is returned as
            // null, and otherwise each entry is kept and flagged as stored.
            if (c.ResultLogs != null)
            {
                c.ResultLogs.ForEach(f => {
                    connection.Keep(f);
                    f.IsStored = true;
                });
            }

            return c.ResultLogs;
        }

        public async Task<StiWorkspaceLog> GetByKeyAsync(string key)
        {
            var f = await Task.Run(() => GetByKey(key));
            return f;
        }

        public StiWorkspaceLog GetByKey(string key)
        {
            var c = new Get { LogKey = key };
            c = connection.RunCommand(c) as Get;

            if (c.ResultLog != null)
            {
                connection.Keep(c.ResultLog);
                c.ResultLog.IsStored = true;
            }

            return c.ResultLog;
        }

        /// <summary>
        /// A shorthand for entries that have no prior value. Example: New(action, element, "B")
        /// yields OldValue null and NewValue "B".
        /// </summary>
        public StiWorkspaceLog New(StiWorkspaceLogAction action, StiWorkspaceLogElement element, string newValue)
        {
            return New(action, element, null, newValue);
        }

        public StiWorkspaceLog New(StiWorkspaceLogAction action, StiWorkspaceLogElement element, string oldValue, string newValue)
        {
            // Returns the entry that Keep hands back, without setting IsStored. If no current
            // workspace is set, the key lookup throws.
            return connection.Keep(new StiWorkspaceLog
            {
                Action = action,
                Element = element,
                OldValue = oldValue,
                NewValue = newValue,
                WorkspaceKey = connection.Accounts.Workspaces.Current.Key
            });
        }
    }
}

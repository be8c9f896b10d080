/*
 * Manages workspaces on the server: delete and restore by key, paged listing, lookup by key, user
 * name or workspace name, counting, name suggestion and local creation. Every server call builds a
 * command, runs it through the shared connection and reads the result off the returned command.
 * Fetched workspaces are passed to Keep and marked IsStored. Async methods wrap the synchronous
 * ones in Task.Run.
 */
using System;

using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiWorkspaceConnection
    {
        #region Properties    
        StiServerConnection connection;

        /// <summary>
        /// Null until code in the assembly assigns it, since nothing in this class sets it.
        /// StiDeveloperProductConnection.New reads its key.
        /// </summary>
        public StiWorkspace Current { get; internal set; }
        #endregion
        
        #region Methods
        public async Task DeleteByKeyAsync(string workspaceKey, bool allowMoveToRecycleBin = true)
        {
            await Task.Run(()=> this.DeleteByKey(workspaceKey, allowMoveToRecycleBin));
        }

        /// <summary>
        /// The recycle-bin flag defaults to true and is sent together with the key.
        /// </summary>
        public void DeleteByKey(string workspaceKey, bool allowMoveToRecycleBin = true)
        {
            var cmd = new StiWorkspaceCommands.Delete();
            cmd.AllowMoveToRecycleBin = allowMoveToRecycleBin;
            cmd.WorkspaceKey = workspaceKey;

            this.connection.RunCommand(cmd);
        }

		/// <summary>
		/// Parameterless form that uses index 0, count 100 and oldest-first order.
		/// </summary>
		public List<StiWorkspace> FetchAll()
		{
			return FetchAll(0, 100);
		}

		/// <summary>
		/// Index, count and order are sent unchanged. Keep runs for every workspace before any of
		/// them is flagged IsStored, and a null list is returned as null.
		/// </summary>
		public List<StiWorkspace> FetchAll(int index, int count = 100, StiWorkspaceOrderType orderBy = StiWorkspaceOrderType.Oldest)
        {
            var cmd = new StiWorkspaceCommands.FetchAll();
            cmd.OrderBy = orderBy;
            cmd.Index = index;
            cmd.Count = count;
            cmd = this.connection.RunCommand(cmd) as StiWorkspaceCommands.FetchAll;

            if (cmd.ResultWorkspaces != null)
			{
				cmd.ResultWorkspaces.ForEach(workspace =>
				{
					this.connection.Keep(workspace);
				});

				cmd.ResultWorkspaces.ForEach(workspace =>
				{
					workspace.IsStored = true;
				});
			}
				
            return cmd.ResultWorkspaces;
		}

		/// <summary>
		/// Unlike the synchronous overload, index also defaults to 0 here.
		/// </summary>
		public async Task<List<StiWorkspace>> FetchAllAsync(int index = 0, int count = 100, StiWorkspaceOrderType orderBy = StiWorkspaceOrderType.Oldest)
		{
			var task = await Task.Run(() => this.FetchAll(index, count, orderBy));
			return task;
		}

		public async Task<StiWorkspace> GetByKeyAsync(string workspaceKey, bool allowDeleted = false)
        {
            var task = await Task.Run(()=> this.GetByKey(workspaceKey, allowDeleted));
            return task;
        }

        /// <summary>
        /// allowDeleted is false by default, and the request also carries a fixed version string. A
        /// null result means nothing is kept.
        /// </summary>
        public StiWorkspace GetByKey(string workspaceKey, bool allowDeleted = false)
        {
            var cmd = new StiWorkspaceCommands.Get();
            cmd.AllowDeleted = allowDeleted;
            cmd.Version = "2025.2.3.0";
            cmd.WorkspaceKey = workspaceKey;
            cmd = this.connection.RunCommand(cmd) as StiWorkspaceCommands.Get;

            if (cmd.ResultWorkspace != null)
            {
                this.connection.Keep(cmd.ResultWorkspace);
                cmd.ResultWorkspace.IsStored = true;
            }

            return cmd.ResultWorkspace;
        }

        public async Task<StiWorkspace> GetByUserNameAsync(string userName, bool allowDeleted = false)
        {
            var task = await Task.Run(()=> this.GetByUserName(userName, allowDeleted));
            return task;
        }

        /// <summary>
        /// Makes two server calls: first the user is looked up by name, then the workspace is
        /// fetched by that user's WorkspaceKey.
        /// </summary>
        public StiWorkspace GetByUserName(string userName, bool allowDeleted = false)
        {
            var user = this.connection.Accounts.Users.GetByName(userName, true);
            // An unknown user returns null without sending the workspace request.
            if(user == null)
                return null;

            var cmd = new StiWorkspaceCommands.Get();
            cmd.AllowDeleted = allowDeleted;
            cmd.Version = "2025.2.3.0";
            cmd.WorkspaceKey = user.WorkspaceKey;
            cmd = this.connection.RunCommand(cmd) as StiWorkspaceCommands.Get;

            if (cmd.ResultWorkspace != null)
            {
                this.connection.Keep(cmd.ResultWorkspace);
                cmd.ResultWorkspace.IsStored = true;
            }

            return cmd.ResultWorkspace;
        }

        public async Task<StiWorkspace> GetByNameAsync(string workspaceName, bool allowDeleted = false)
        {
            var task = await Task.Run(()=> this.GetByName(workspaceName, allowDeleted));
            return task;
        }

        /// <summary>
        /// Uses the GetByName command with the name as given; unlike GetByKey, it sends no version
        /// string.
        /// </summary>
        public StiWorkspace GetByName(string workspaceName, bool allowDeleted = false)
        {
            var cmd = new StiWorkspaceCommands.GetByName();
            cmd.WorkspaceName = workspaceName;
            cmd.AllowDeleted = allowDeleted;
            cmd = this.connection.RunCommand(cmd) as StiWorkspaceCommands.GetByName;

            if (cmd.ResultWorkspace != null)
            {
                this.connection.Keep(cmd.ResultWorkspace);
                cmd.ResultWorkspace.IsStored = true;
            }
            return cmd.ResultWorkspace;
        }

        public async Task<int> GetCountAsync(bool allowDeleted = false)
        {
            var task = await Task.Run(()=> this.GetCount(allowDeleted));
            return task;
        }

        public int GetCount(bool allowDeleted = false)
        {
            var cmd = new StiWorkspaceCommands.GetCount();
            cmd.AllowDeleted = allowDeleted;
            cmd = this.connection.RunCommand(cmd) as StiWorkspaceCommands.GetCount;

            // A null count from the server becomes 0.
            return (int)(cmd.ResultCount ?? 0);
        }

        /// <summary>
        /// Creates the workspace locally with the given name, which defaults to null. It goes
        /// through Keep but is not flagged IsStored.
        /// </summary>
        public StiWorkspace New(string name = null)
        {
            var user = new StiWorkspace();
            user.Name = name;

            return this.connection.Keep(user);
        }

        public async Task<string> NewNameAsync(string name)
        {
            var task = await Task.Run(()=> this.NewName(name));
            return task;
        }

        /// <summary>
        /// Returns ResultName from the server's NewName command for the proposed name, with no
        /// local check of the result.
        /// </summary>
        public string NewName(string name)
        {
            var cmd = new StiWorkspaceCommands.NewName();
            cmd.Name = name;
            cmd = this.connection.RunCommand(cmd) as StiWorkspaceCommands.NewName;

            return cmd.ResultName;
        }

        public async Task RestoreByKeyAsync(string workspaceKey)
        {
            await Task.Run(()=> this.RestoreByKey(workspaceKey));
        }

        /// <summary>
        /// Sends only the workspace key; nothing is fetched or kept afterwards.
        /// </summary>
        public void RestoreByKey(string workspaceKey)
        {
            var cmd = new StiWorkspaceCommands.Restore();
            cmd.WorkspaceKey = workspaceKey;

            this.connection.RunCommand(cmd);
        }
        #endregion

        internal StiWorkspaceConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
    }
}

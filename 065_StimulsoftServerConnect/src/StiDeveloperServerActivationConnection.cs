namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Client-side access to developer server activations, with the current activation cached per
    /// connection. Every call goes through the owning connection's RunCommand.
    /// </summary>
    public class StiDeveloperServerActivationConnection
    {
        #region Constructor
        internal StiDeveloperServerActivationConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        #endregion

        #region Fields
        private StiServerConnection connection;
        private Objects.StiDeveloperServerActivation current;
        #endregion

        #region Designer
        /// <summary>
        /// Gets the current developer server activation. 
        /// </summary>
        public Objects.StiDeveloperServerActivation Current
        {
            get
            {
                // The first read fetches from the server; later reads return the cached object
                // until RefreshCurrent runs again.
                if (this.current == null)
                    this.RefreshCurrent();

                return this.current;
            }
        }

        /// <summary>
        /// Keeps the same instance on later refreshes so references already handed out see the new
        /// values.
        /// </summary>
        internal void RefreshCurrent()
        {
            var commandResult = new Objects.StiDeveloperServerActivationCommands.Get();

            // The result is cast back to the command type; if RunCommand returns another type the
            // cast yields null and the next access throws.
            commandResult = this.connection.RunCommand(commandResult) as Objects.StiDeveloperServerActivationCommands.Get;

            if (this.current == null)
                this.current = commandResult.ResultActivation;
            else
                this.current.LoadFromString(commandResult.ResultActivation.SaveToString());

            // Registers the object with this connection so its extension methods can find the
            // connection later.
            this.connection.Keep(this.current);
            this.current.IsStored = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Deletes all developer server activations asynchronously.
        /// </summary>
        public async System.Threading.Tasks.Task DeleteAllAsync(string workspaceKey)
        {
            // Runs the blocking call on a pool thread; exceptions surface when the task is
            // awaited.
            await System.Threading.Tasks.Task.Run(() => { this.DeleteAll(workspaceKey); });
        }
        /// <summary>
        /// Deletes all developer server activations.
        /// </summary>
        public void DeleteAll(string workspaceKey = null)
        {
            var commandResult = new Objects.StiDeveloperServerActivationCommands.DeleteAll
            {
                WorkspaceKey = workspaceKey
            };

            this.connection.RunCommand(commandResult);
        }
        /// <summary>
        /// Deletes developer server activation by activation key asynchronously.
        /// </summary>
        /// <param name="key">Key of activation.</param>
        public async System.Threading.Tasks.Task DeleteByKeyAsync(string key)
        {
            await System.Threading.Tasks.Task.Run(() => { this.DeleteByKey(key); });
        }
        /// <summary>
        /// Deletes developer server activation by activation key.
        /// </summary>
        /// <param name="key">Key of activation.</param>
        public void DeleteByKey(string key)
        {
            var commandResult = new Objects.StiDeveloperServerActivationCommands.Delete
            {
                ActivationKey = key
            };

            this.connection.RunCommand(commandResult); ;
        }
        /// <summary>
        /// Asynchronously gets all developer server activations from storage server.
        /// </summary>      
        /// <param name="workspaceKey">Key of workspace. If empty or null, current workspace.</param>  
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<Objects.StiDeveloperServerActivation>> FetchAllAsync(string workspaceKey = null)
        {
            var result = await System.Threading.Tasks.Task.Run(() => { return this.FetchAll(workspaceKey); });
            return result;
        }

        /// <summary>
        /// Gets all developer server activations from storage server.
        /// </summary>      
        /// <param name="workspaceKey">Key of workspace. If empty or null, current workspace.</param>     
        /// <returns>Items.</returns>
        public System.Collections.Generic.List<Objects.StiDeveloperServerActivation> FetchAll(string workspaceKey = null)
        {
            // An empty or null key is replaced with the current workspace key here, unlike the
            // DeleteAll call, which sends whatever it receives.
            if (Base.StiKeyHelper.IsEmptyKey(workspaceKey))
                workspaceKey = this.connection.Accounts.Workspaces.Current.Key;

            var commandResult = new Objects.StiDeveloperServerActivationCommands.FetchAll
            {
                WorkspaceKey = workspaceKey
            };

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiDeveloperServerActivationCommands.FetchAll;

            // The server may return no list; null is passed through to the caller instead of an
            // empty list.
            if (commandResult.ResultActivations != null)
            {
                commandResult.ResultActivations.ForEach((f) =>
                {
                    this.connection.Keep(f);
                    f.IsStored = true;
                });
            }

            return commandResult.ResultActivations;
        }
        /// <summary>
        /// Asynchronously gets developer server activation from storage server by key.
        /// </summary>
        /// <param name="key">Key of activation.</param>
        public async System.Threading.Tasks.Task<Objects.StiDeveloperServerActivation> GetByKeyAsync(string key)
        {
            var result = await System.Threading.Tasks.Task.Run(() => { return this.GetByKey(key); });
            return result;
        }

        /// <summary>
        /// Gets developer server activation from storage server by key.
        /// </summary>
        /// <param name="key">Key of activation.</param>      
        /// <returns>Item.</returns>
        public Objects.StiDeveloperServerActivation GetByKey(string key)
        {
            var commandResult = new Objects.StiDeveloperServerActivationCommands.Get
            {
                ActivationKey = key
            };

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiDeveloperServerActivationCommands.Get;

            // A missing activation yields null rather than an exception.
            if (commandResult.ResultActivation != null)
            {
                this.connection.Keep(commandResult.ResultActivation);
                commandResult.ResultActivation.IsStored = true;
            }

            return commandResult.ResultActivation;
        }
        /// <summary>
        /// Creates a new developer server activation in the current workspace.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="deviceId">Identifier of the device.</param>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="machineOSVersion">OS version of the machine.</param>
        /// <param name="machineUserDomainName">User domain name of the machine.</param>
        /// <param name="machineUserName">User name on the machine.</param>
        public Objects.StiDeveloperServerActivation New(string userName, string deviceId, string machineName, string machineOSVersion, string machineUserDomainName, string machineUserName)
        {
            // The new object is only kept locally, not sent, and IsStored stays unset until it is
            // saved elsewhere.
            return this.connection.Keep(new Objects.StiDeveloperServerActivation
            {
                UserName = userName,
                DeviceId = deviceId,
                MachineName = machineName,
                MachineOSVersion = machineOSVersion,
                MachineUserDomainName = machineUserDomainName,
                MachineUserName = machineUserName,
                WorkspaceKey = this.connection.Accounts.Workspaces.Current.Key

            });
        }
        #endregion
    }
}

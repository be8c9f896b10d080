/*
 * Reads build information from the server through command objects. Get returns the build list, and
 * GetModifications returns the changes for one build version. Each synchronous method fills a
 * command, passes it to the shared connection's RunCommand and reads the result off the returned
 * command. The Async variants run the same method on a thread-pool thread via Task.Run, so
 * exceptions surface at the await.
 */
using System;


using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiDeveloperBuildConnection
    {
        #region Properties    
        StiServerConnection connection;
        #endregion

        #region Methods

        public async Task<StiDeveloperBuilds> GetAsync()
        {
            var task = await Task.Run(() => this.Get());
            return task;
        }

        public StiDeveloperBuilds Get()
        {
            var cmd = new StiDeveloperBuildCommands.Get();
            // The result is read from the object RunCommand returns, cast back to the same command
            // type.
            cmd = this.connection.RunCommand(cmd) as StiDeveloperBuildCommands.Get;

            return cmd.ResultBuilds;
        }

        public async Task<List<StiDeveloperBuildModification>> GetModificationsAsync(string version)
        {
            var task = await Task.Run(() => this.GetModifications(version));
            return task;
        }

        public List<StiDeveloperBuildModification> GetModifications(string version)
        {
            var cmd = new StiDeveloperBuildCommands.GetModifications();
            // The version string is sent as given, with no check here.
            cmd.BuildVersion = version;
            cmd = this.connection.RunCommand(cmd) as StiDeveloperBuildCommands.GetModifications;

            return cmd.ResultModifications;
        }
        #endregion

        internal StiDeveloperBuildConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
    }
}

/*
 * Fetches the release list from the server through the shared connection's RunCommand. Each
 * returned release is passed to Keep and then marked IsStored, and a null list is returned as
 * null. FetchAllAsync runs FetchAll on a thread-pool thread via Task.Run.
 */
using System;

using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiDeveloperReleaseConnection
    {
        #region Properties    
        StiServerConnection connection;
        #endregion

        #region Methods
        public async Task<List<StiDeveloperRelease>> FetchAllAsync()
        {
            var task = await Task.Run(()=> this.FetchAll());
            return task;
        }
        public List<StiDeveloperRelease> FetchAll()
        {
            var cmd = new StiDeveloperReleaseCommands.FetchAll();
            cmd = this.connection.RunCommand(cmd) as StiDeveloperReleaseCommands.FetchAll;

            if (cmd.ResultReleases != null) 
                cmd.ResultReleases.ForEach(f =>
                {
                    // For each release, Keep comes before the IsStored flag is set.
                    this.connection.Keep(f);
                    f.IsStored = true;
                });

            return cmd.ResultReleases;
        }
        #endregion

        internal StiDeveloperReleaseConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
    }
}

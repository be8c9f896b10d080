/*
 * Runs a search on the server. Do sends the value in a Search command through the shared
 * connection and returns the command's result list as it is. The results are not passed to Keep or
 * marked. DoAsync runs Do on a thread-pool thread via Task.Run.
 */
using System;


using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiDeveloperSearchConnection
    {
        #region Properties    
        StiServerConnection connection;
        #endregion

        #region Methods
        public async Task<List<StiDeveloperSearchResult>> DoAsync(string value)
        {
            var task = await Task.Run(() => this.Do(value));
            return task;
        }

        public List<StiDeveloperSearchResult> Do(string value)
        {
            var cmd = new StiDeveloperSearchCommands.Search();
            // The value is sent unchanged, with no trimming or empty check here.
            cmd.Value = value;
            cmd = this.connection.RunCommand(cmd) as StiDeveloperSearchCommands.Search;

            return cmd.Results;
        }
        #endregion

        internal StiDeveloperSearchConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
    }
}

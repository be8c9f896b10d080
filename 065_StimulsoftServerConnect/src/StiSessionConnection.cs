/*
 * Reads and deletes sessions on the server through the shared StiServerConnection using
 * StiSessionCommands. Sessions returned by FetchAll or GetByKey are kept on the connection and
 * marked IsStored. This class has no method that creates a session. Each async method runs its
 * synchronous twin on the thread pool.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

using static Stimulsoft.Server.Objects.StiSessionCommands;

namespace Stimulsoft.Server.Connect
{
    public class StiSessionConnection
    {
        private StiServerConnection connection;
        
        internal StiSessionConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        
        public async Task DeleteByKeyAsync(string key)
        {
            await Task.Run(() => DeleteByKey(key));
        }

        public void DeleteByKey(string key)
        {
            // The Delete command takes the key in its Key property, while the Get command in
            // GetByKey uses SessionKey.
            connection.RunCommand(new Delete { Key = key });
        }

        public async Task<List<StiSession>> FetchAllAsync(string workspaceKey = null)
        {
            var f = await Task.Run(() => FetchAll(workspaceKey));
            return f;
        }

        public List<StiSession> FetchAll(string workspaceKey = null)
        {
            var c = new FetchAll { WorkspaceKey = workspaceKey };
            c = connection.RunCommand(c) as FetchAll;

            // A null list passes through as null. Otherwise every returned session is kept and
            // flagged as stored in a single pass.
            if (c.ResultSessions != null)
            {
                c.ResultSessions.ForEach(f => {
                    connection.Keep(f);
                    f.IsStored = true;
                });
            }

            return c.ResultSessions;
        }

        public async Task<StiSession> GetByKeyAsync(string key)
        {
            var f = await Task.Run(() => GetByKey(key));
            return f;
        }

        public StiSession GetByKey(string key)
        {
            var c = new Get { SessionKey = key };
            c = connection.RunCommand(c) as Get;

            // A null result is returned as it is, and the connection is left untouched.
            if (c.ResultSession != null)
            {
                connection.Keep(c.ResultSession);
                c.ResultSession.IsStored = true;
            }

            return c.ResultSession;
        }
    }
}

/*
 * Manages developer file records on the server: delete by key, fetch a filtered list, fetch one by
 * key, and create a new local record. Deletes and reads go through RunCommand on the shared
 * connection. Every file that is returned or created is passed to the connection's Keep. Fetched
 * files are also marked IsStored, while new ones are not. Async methods wrap the synchronous ones
 * in Task.Run.
 */
using System;

using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiDeveloperFileConnection
    {
        #region Properties    
        StiServerConnection connection;
        #endregion

        #region Methods
        public async Task DeleteByKeyAsync(string key)
        {
            await Task.Run(()=> this.DeleteByKey(key));
        }

        public void DeleteByKey(string key)
        {
            var cmd = new StiDeveloperFileCommands.Delete();
            cmd.FileKey = key;

            this.connection.RunCommand(cmd);
        }

        /// <summary>
        /// Same defaults as FetchAll: the latest-version filter is on, the file type is Server,
        /// trials are excluded and no credentials are sent.
        /// </summary>
        public async Task<List<StiDeveloperFile>> FetchAllAsync(bool filterByLastVersion = true, StiDeveloperFileType fileType = StiDeveloperFileType.Server, bool includeTrials = false, string userName = null, string password = null)
        {
            var task = await Task.Run(()=> this.FetchAll(filterByLastVersion, fileType, includeTrials, userName, password));
            return task;
        }

        public List<StiDeveloperFile> FetchAll(bool filterByLastVersion = true, StiDeveloperFileType fileType = StiDeveloperFileType.Server, bool includeTrials = false, string userName = null, string password = null)
        {
            var cmd = new StiDeveloperFileCommands.FetchAll(); 
            cmd.FilterByLastVersion = filterByLastVersion;
            cmd.FilterByType = fileType;
            cmd.IncludeTrials = includeTrials;
            // Credentials are optional and sent as given; null leaves them unset on the command.
            cmd.UserName = userName;
            cmd.Password = password;
            cmd = this.connection.RunCommand(cmd) as StiDeveloperFileCommands.FetchAll;

            // A null result list is returned as null with no Keep calls; an empty list is returned
            // empty.
            if (cmd.ResultFiles != null)
                cmd.ResultFiles.ForEach(f =>
                {
                    // For each file in turn, Keep runs before IsStored is set.
                    this.connection.Keep(f);
                    f.IsStored = true;
                });

            return cmd.ResultFiles;
        }

        public async Task<StiDeveloperFile> GetByKeyAsync(string key)
        {
            var task = await Task.Run(()=> this.GetByKey(key));
            return task;
        }

        public StiDeveloperFile GetByKey(string key)
        {
            var cmd = new StiDeveloperFileCommands.Get();
            cmd.FileKey = key;
            cmd = this.connection.RunCommand(cmd) as StiDeveloperFileCommands.Get;

            // A missing file yields null, and nothing is registered.
            if (cmd.ResultFile != null)
            {
                this.connection.Keep(cmd.ResultFile);
                cmd.ResultFile.IsStored = true;
            }

            return cmd.ResultFile;
        }

        /// <summary>
        /// Builds the record locally without a server call. Specification defaults to License, and
        /// the record is not marked IsStored, unlike fetched files.
        /// </summary>
        public StiDeveloperFile New(string name, string version, StiDeveloperFileType type, StiDeveloperFileSpecification specification = StiDeveloperFileSpecification.License)
        {
            var file = new StiDeveloperFile();
            file.Name = name;
            file.Version = version;
            file.Type = type;
            file.Specification = specification;

            // The value returned by Keep is what the caller receives.
            return this.connection.Keep(file);
        }
        #endregion

        internal StiDeveloperFileConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
    }
}

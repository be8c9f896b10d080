/*
 * Maps REST workspace-log requests onto server log commands, following the same build,
 * populate-from-header, set-key and RunCommand sequence as the workspace endpoints. Save either
 * creates a log from the body on a POST with no key, or loads the stored log via Get, overlays the
 * body and keeps its key for any other verb.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestWorkspaceLogCommands    
    {
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiWorkspaceLogCommands.Delete();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // An empty key leaves any LogKey set by the header in place.
            if (!string.IsNullOrEmpty(key))
                command.LogKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiWorkspaceLogCommands.FetchAll();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Get(string key, string headerData)
        {
            var command = new StiWorkspaceLogCommands.Get();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(key))
                command.LogKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiWorkspaceLogCommands.Save();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Only a POST with a blank key creates a log; a POST with a key is rejected and
            // directed to PUT.
            if (method == HttpMethod.POST)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    if (!string.IsNullOrEmpty(postData))
                    {
                        // A Log supplied in the header is reused and the body overlays it; a new
                        // StiWorkspaceLog is created only when the header gave none.
                        if (command.Log == null) command.Log = new StiWorkspaceLog();
                        JsonConvert.PopulateObject(postData, command.Log);
                    }

                    if (command.Log == null)
                        return command.MakeWrongResult(StiNotice.IsNotFound("WorkspaceLog"));

                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult("PUT method is required.");
            }
            else
            {
                // Any non-POST verb loads the existing log first, so the body only changes the
                // fields it contains.
                var workspace = (StiWorkspaceLogCommands.Get)Get(key, headerData);

                StiWorkspaceLog newWorkspace = workspace.ResultLog;
                if (newWorkspace != null)
                {
                    // The loaded key is restored after population so the body cannot make the save
                    // target a different log.
                    var loadedKey = newWorkspace.Key;
                    if (!string.IsNullOrEmpty(postData))
                        JsonConvert.PopulateObject(postData, newWorkspace);

                    newWorkspace.Key = loadedKey;

                    command.Log = newWorkspace;
                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult(StiNotice.IsNotFound("Workspace"));
            }
        }
    }
}

/*
 * Maps REST workspace requests onto server workspace commands. Each method creates a command,
 * fills it from the header JSON, sets the route key or name where one is given, and returns the
 * result of StiCommandToServer.RunCommand. Save is the compound case: a POST with no key creates a
 * workspace from the body. Any other verb loads the stored workspace via Get, overlays the body
 * onto it and keeps its original key before saving.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestWorkspaceCommands    
    {
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiWorkspaceCommands.Delete();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // The key is applied only when non-empty, so otherwise a WorkspaceKey from the header
            // survives.
            if (!string.IsNullOrEmpty(key))
                command.WorkspaceKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Exists(string headerData)
        {
            var command = new StiWorkspaceCommands.Exists();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Percent-decodes the name taken from the header, e.g. "My%20Space" becomes "My
            // Space". The header must supply WorkspaceName, since Uri.UnescapeDataString throws on
            // null.
            command.WorkspaceName = System.Uri.UnescapeDataString(command.WorkspaceName);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiWorkspaceCommands.FetchAll();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Get(string key, string headerData)
        {
            var command = new StiWorkspaceCommands.Get();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(key))
                command.WorkspaceKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand GetByName(string key, string headerData)
        {
            var command = new StiWorkspaceCommands.GetByName();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // The route key is used as the workspace name as-is, without the percent-decoding that
            // Exists applies.
            if (!string.IsNullOrEmpty(key))
                command.WorkspaceName = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand NewName(string headerData)
        {
            var command = new StiWorkspaceCommands.NewName();
            // The default is set before header population, so a Name in the header replaces it.
            command.Name = "Workspace";

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Restore(string key, string headerData)
        {
            var command = new StiWorkspaceCommands.Restore();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(key))
                command.WorkspaceKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiWorkspaceCommands.Save();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (method == HttpMethod.POST)
            {
                // Only a POST without a key creates; a POST with a key is rejected and directed to
                // PUT.
                if (string.IsNullOrWhiteSpace(key))
                {
                    if (!string.IsNullOrEmpty(postData))
                    {
                        // A Workspace already set from header data is reused and the body is
                        // layered onto it; otherwise a new one is created.
                        if (command.Workspace == null) command.Workspace = new StiWorkspace();
                        JsonConvert.PopulateObject(postData, command.Workspace);
                    }

                    // No body and no Workspace from the header means there is nothing to create.
                    if (command.Workspace == null)
                        return command.MakeWrongResult(StiNotice.IsNotFound("Workspace"));

                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult("PUT method is required.");
            }
            else
            {
                // Non-POST verbs update: the stored workspace is fetched so that fields missing
                // from the body keep their current values.
                var workspace = (StiWorkspaceCommands.Get)Get(key, headerData);

                StiWorkspace newWorkspace = workspace.ResultWorkspace;
                if (newWorkspace != null)
                {
                    // The original key is saved and restored so a Key in the body cannot redirect
                    // the save to another workspace.
                    var storedKey = newWorkspace.Key;
                    if (!string.IsNullOrEmpty(postData))
                        JsonConvert.PopulateObject(postData, newWorkspace);

                    newWorkspace.Key = storedKey;

                    command.Workspace = newWorkspace;
                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult(StiNotice.IsNotFound("Workspace"));
            }
        }
    }
}

/*
 * Translates REST calls on stored items into server commands for delete, list, get and save. Each
 * method creates a command, lets header JSON populate it, then sets the fields its route fixes
 * (keys, options, save type), so those route values win over header values, and runs it through
 * StiCommandToServer. Get and Save batch their commands in one command-list run, with the item
 * command placed before its resource command. Save handles POST, which creates a new item under
 * generated keys, and PUT, which inserts a resource for an existing key.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

#region StiRestFilesCommands
namespace Stimulsoft.Client.Web.RestV1
{
    internal static  class StiRestFilesCommands
    {
        #region Methods
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiItemCommands.Delete();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (key != null)
                command.ItemKeys = new List<string> { key };

            // Set after header population, so any header value is replaced and the delete never
            // asks for the recycle bin.
            command.AllowMoveToRecycleBin = false;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiItemCommands.FetchAll();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Options are replaced after population, so any header filter is discarded and only
            // report-template items are requested.
            command.Options = new StiItemOptions() { FilterIdent = StiItemIdent.ReportTemplateItem };
            var result = StiCommandToServer.RunCommand(command) as StiItemCommands.FetchAll;

            // The filter set above is never FolderItem, so this holds whenever results exist. Find
            // returns only the first folder item, so at most one is removed, and when none exists
            // Remove(null) leaves the list unchanged.
            if (result != null && result.ResultSuccess && result.ResultItems != null && result.ResultItems.Count > 0 && command.Options != null && command.Options.FilterIdent != StiItemIdent.FolderItem)
                result.ResultItems.Remove(result.ResultItems.Find(a => a.Ident == StiItemIdent.FolderItem));

            return result;
        }

        internal static StiCommand Get(string key, string headerData)
        {
            // The item and its resource are fetched in one command-list run; Commands is reset
            // after population, which replaces any commands supplied in the header.
            var commandList = new StiCommandListCommands.Run();
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, commandList);

            commandList.Commands = new List<StiCommand>();

            var commandItemGet = new StiItemCommands.Get();
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, commandItemGet);
            // Set after population so the route key wins over any ItemKey in the header.
            commandItemGet.ItemKey = key;
            commandList.Commands.Add(commandItemGet);

            var commandGetResource = new StiItemResourceCommands.Get();
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, commandGetResource);
            commandGetResource.ItemKey = key;
            commandList.Commands.Add(commandGetResource);

            return StiCommandToServer.RunCommand(commandList);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            // Both keys are generated up front but only the POST path uses them: the item key
            // links the new item to its resource, and versionKey is set on the inserted resource.
            var newItemKey = StiKeyHelper.GenerateKey();
            var versionKey = StiKeyHelper.GenerateKey();

            var commandList = new StiCommandListCommands.Run();
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, commandList);
            commandList.Commands = new List<StiCommand>();

            // POST without a key creates a new item; POST with a key is rejected with a message
            // asking for PUT.
            if (method == HttpMethod.POST)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    var commandItem = new StiItemCommands.Save();
                    if (!string.IsNullOrEmpty(headerData))
                        JsonConvert.PopulateObject(headerData, commandItem);

                    if (string.IsNullOrWhiteSpace(key))
                    {
                        // The body is wrapped as a one-element Items array, e.g. a body {...}
                        // becomes {'Items':[{...}]}; a null body gives an empty array and the
                        // not-found result below.
                        var str = "{'Items':[" + (postData ?? string.Empty) + "]}";

                        if (!string.IsNullOrEmpty(str))
                            JsonConvert.PopulateObject(str, commandItem);

                        if (commandItem.Items.Count == 0)
                            return commandItem.MakeWrongResult(StiNotice.IsNotFound("Item"));

                        // Only the first item gets the generated key, which the resource command
                        // below refers to.
                        commandItem.Items.First().Key = newItemKey;
                        commandList.Commands.Add(commandItem);
                    }
                    var commandItemResource = new StiItemResourceCommands.Save();
                    if (!string.IsNullOrEmpty(headerData))
                        JsonConvert.PopulateObject(headerData, commandItemResource);

                    commandItemResource.ItemKey = newItemKey;
                    commandItemResource.Type = StiItemResourceSaveType.Insert;
                    commandItemResource.VersionKey = versionKey;

                    // The same body is parsed again to read a base64 Resource property, so item
                    // fields and resource bytes travel together in one request.
                    dynamic item = JToken.Parse(postData);
                    if (item != null)
                    {
                        string resource = item.Resource;
                        if (!string.IsNullOrEmpty(resource))
                            commandItemResource.Resource = Convert.FromBase64String(resource);
                    }

                    commandList.Commands.Add(commandItemResource);

                    var result = StiCommandToServer.RunCommand(commandList) as StiCommandListCommands.Run;

                    // With exactly two results the second is the resource save, and ClearArguments
                    // is called on it before the result is returned.
                    if (result != null && result.ResultCommands != null && result.ResultCommands.Count == 2 && result.ResultCommands[1] is StiItemResourceCommands.Save)
                        result.ResultCommands[1].ClearArguments();

                    return result;
                }
                return commandList.MakeWrongResult("PUT method is required.");

            }

            // PUT needs an existing key and only inserts a resource for it; no item command is
            // sent and no versionKey is set.
            if (method == HttpMethod.PUT)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    var commandItemResource = new StiItemResourceCommands.Save();
                    if (!string.IsNullOrEmpty(headerData))
                        JsonConvert.PopulateObject(headerData, commandItemResource);

                    commandItemResource.ItemKey = key;
                    commandItemResource.Type = StiItemResourceSaveType.Insert;

                    dynamic item = JToken.Parse(postData);
                    if (item != null)
                    {
                        string resource = item.Resource;
                        if (!string.IsNullOrEmpty(resource))
                            commandItemResource.Resource = Convert.FromBase64String(resource);
                    }

                    commandList.Commands.Add(commandItemResource);
                    var result = StiCommandToServer.RunCommand(commandList) as StiCommandListCommands.Run;
                    // Every returned command has ClearArguments called before the result is
                    // returned.
                    if (result != null)
                        foreach (var cmd in result.ResultCommands)
                        {
                            cmd.ClearArguments();
                        }

                    return result;
                }
                return commandList.MakeWrongResult(StiNotice.IsNotFound("Item"));
            }

            // Reached for any method other than POST or PUT.
            return commandList.MakeWrongResult("Wrong command.");
        }
        #endregion
    }
}
#endregion StiRestFilesCommands

/*
 * Serves report-template REST calls. Duplicate reads the item and its resource, then sends one
 * batched command list. That batch saves a new template item named with a _Copy suffix and stores
 * the copied resource under the new item's key. Run executes a report from the template named by
 * the route key and accepts only PUT.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestReportTemplateCommands
    {
        internal static StiCommand Duplicate(string key, string headerData)
        {
            var runCommand = new StiCommandListCommands.Run();
            var command = new StiItemCommands.Get { ItemKey = key };

            if (!string.IsNullOrEmpty(headerData))
            {
                // The same header JSON is applied to the batch command and to each lookup, so
                // every request carries the same header fields.
                JsonConvert.PopulateObject(headerData, runCommand);
                JsonConvert.PopulateObject(headerData, command);
            }

            var getResult = StiCommandToServer.RunCommand(command) as StiItemCommands.Get;
            if (getResult.ResultItem != null)
            {
                // Items of any other type are refused before the resource is read.
                if (getResult.ResultItem is StiReportTemplateItem == false)
                    return getResult.MakeWrongResult("The command is only for report templates!");

                var resourceCommand = new StiItemResourceCommands.Get { ItemKey = key };
                if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, resourceCommand);

                var resourceResult = StiCommandToServer.RunCommand(resourceCommand) as StiItemResourceCommands.Get;
                // A missing or empty resource skips the copy, and the method returns the
                // unexecuted run command from its last line.
                if (resourceResult.ResultResource != null && resourceResult.ResultResource.Length > 0)
                {
                    // The copy gets a fresh key and the source name plus _Copy; e.g. Sales becomes
                    // Sales_Copy.
                    var newItem = new StiReportTemplateItem
                    {
                        Key = StiGuidUtils.NewGuid(),
                        Name = getResult.ResultItem.Name + "_Copy"
                    };

                    runCommand.Commands = new List<StiCommand>();

                    // The item save goes first in the batch with signals turned off, and the
                    // resource save second; both use the new item's key.
                    var saveCommand1 = new StiItemCommands.Save
                    {
                        AllowSignalsReturn = false,
                        Items = new List<StiItem> { newItem }
                    };
                    runCommand.Commands.Add(saveCommand1);

                    var saveCommand2 = new StiItemResourceCommands.Save
                    {
                        ItemKey = newItem.Key,
                        VersionKey = StiGuidUtils.NewGuid(),
                        Resource = resourceResult.ResultResource
                    };
                    runCommand.Commands.Add(saveCommand2);

                    var result = StiCommandToServer.RunCommand(runCommand) as StiCommandListCommands.Run;
                    // When exactly two results come back, ClearArguments is called on the second
                    // one, the resource save, before the batch result is returned.
                    if (result != null && result.ResultCommands != null && result.ResultCommands.Count == 2)
                    {
                        var command2 = result.ResultCommands[1] as StiItemResourceCommands.Save;
                        if (command2 != null) command2.ClearArguments();
                    }

                    return result;
                }
            }
            else
            {
                return getResult.MakeWrongResult(StiNotice.IsNotFound("Item"));
            }

            return runCommand;
        }

        internal static StiCommand Run(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiReportCommands.Run();
            
            // PUT method is required
            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");
            
            // The route key is set after the JSON merge, so it overrides any ReportTemplateItemKey
            // from the header or the body.
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);
            command.ReportTemplateItemKey = key;

            return StiCommandToServer.RunCommand(command);
        }
    }
}

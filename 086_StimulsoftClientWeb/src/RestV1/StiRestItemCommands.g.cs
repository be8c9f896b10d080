using Stimulsoft.Base;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemCommands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Client.Web.RestV1
{
    #region StiRestItemCommands
    internal static class StiRestItemCommands
    {
        #region Methods
        internal static StiCommand Detach(HttpMethod method, string key, string headerData, string postData)
        {
            string destinationKey = string.Empty;

            var saveCommand = new Save();

            if (!string.IsNullOrEmpty(postData))
                Newtonsoft.Json.JsonConvert.PopulateObject(postData, saveCommand);

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, saveCommand);

            if (method == HttpMethod.PUT)
            {
                dynamic headerObj = Newtonsoft.Json.Linq.JToken.Parse(headerData);

                if (headerObj.destinationitemkey != null)
                {
                    destinationKey = headerObj.destinationitemkey;

                    if (string.IsNullOrEmpty(destinationKey))
                        return saveCommand.MakeWrongResult("Destination Key is not found!");
                }

                var getCommand = Get(key, headerData) as Get;

                if (getCommand != null)
                {
                    var attachabledItem = getCommand.ResultItem as IStiAttachedItems;

                    if (attachabledItem != null)
                    {
                        if (attachabledItem.AttachedItems == null)
                            return saveCommand.MakeWrongResult($"This Item cannot be detached!");

                        if (!attachabledItem.AttachedItems.Contains(destinationKey))
                            return saveCommand.MakeWrongResult($"This Item cannot be detached!");

                        attachabledItem.AttachedItems.Remove(destinationKey);

                        var item = attachabledItem as StiItem;

                        if (item != null)
                        {
                            var storedKey = item.Key;
                            if (!string.IsNullOrEmpty(postData))
                                Newtonsoft.Json.JsonConvert.PopulateObject(postData, item);

                            if (!string.IsNullOrEmpty(headerData))
                                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, item);

                            item.Key = storedKey;
                            saveCommand.Items = new List<StiItem> { item };
                            return StiCommandToServer.RunCommand(saveCommand);
                        }
                    }
                }
            }

            return saveCommand.MakeWrongResult("PUT method is required.");
        }

        internal static StiCommand Delete(string key, string headerData)
        {
            var deleteCommand = new Delete();

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, deleteCommand);

            if (key != null)
                deleteCommand.ItemKeys = new List<string> { key };

            return StiCommandToServer.RunCommand(deleteCommand);
        }

        internal static StiCommand FetchAll(string headerData, StiItemIdent? filteredIdent = null)
        {
            var fetchCommand = new FetchAll();

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, fetchCommand);

            if (filteredIdent != null)
            {
                fetchCommand.Options = new StiItemOptions() { FilterIdent = filteredIdent };
            }
            else if (!string.IsNullOrEmpty(headerData))
            {
                dynamic headerObj = Newtonsoft.Json.Linq.JToken.Parse(headerData);
                if (headerObj.filterident != null)
                {
                    string strFilterIdent = headerObj.filterident;
                    StiItemIdent itemIdent;
                    if (!string.IsNullOrEmpty(strFilterIdent) && Enum.TryParse(strFilterIdent, true, out itemIdent))
                        fetchCommand.Options = new StiItemOptions() { FilterIdent = itemIdent };
                }
            }

            var result = StiCommandToServer.RunCommand(fetchCommand) as FetchAll;

            if (result != null && result.ResultSuccess && result.ResultItems?.Count > 0 && fetchCommand.Options != null)
            {
                if (fetchCommand.Options.FilterIdent != StiItemIdent.Account)
                    result.ResultItems.Remove(result.ResultItems.Find(a => a.Ident == StiItemIdent.Account));
            }

            return result;
        }

        internal static StiCommand Attach(HttpMethod method, string key, string headerData, string postData)
        {
            var dstKey = string.Empty;

            var saveCommand = new Save();

            if (!string.IsNullOrEmpty(postData))
                Newtonsoft.Json.JsonConvert.PopulateObject(postData, saveCommand);

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, saveCommand);

            StiItem attachableItem = null;

            if (method == HttpMethod.PUT)
            {
                dynamic headerObj = Newtonsoft.Json.Linq.JToken.Parse(headerData);

                if (headerObj.destinationitemkey != null)
                {
                    dstKey = headerObj.destinationitemkey;

                    if (string.IsNullOrEmpty(dstKey))
                        return saveCommand.MakeWrongResult("Destination Key is not found!");
                }

                var commandGetAttachable = Get(dstKey, headerData) as Get;

                if (commandGetAttachable != null)
                {
                    attachableItem = commandGetAttachable.ResultItem;

                    if (attachableItem == null)
                        return saveCommand.MakeWrongResult("Attached Item Key is not found!");
                }

                var getCommand = Get(key, headerData) as Get;

                if (getCommand != null)
                {
                    var attachabledItem = getCommand.ResultItem as IStiAttachedItems;

                    if (attachabledItem != null)
                    {
                        if (attachabledItem.AttachedItems == null)
                            attachabledItem.AttachedItems = new List<string>();

                        if (!attachabledItem.CanAttach(attachableItem))
                            return saveCommand.MakeWrongResult("This Item cannot be attached!");

                        if (attachableItem == null)
                            return saveCommand.MakeWrongResult($"Destination Item is not found!");

                        if (attachabledItem.AttachedItems.Contains(attachableItem.Key))
                            return saveCommand.MakeWrongResult("This Item already attached to the Report Template!");

                        attachabledItem.AttachedItems.Add(attachableItem.Key);

                        var item = attachabledItem as StiItem;

                        if (item != null)
                        {
                            var storedKey = item.Key;
                            if (!string.IsNullOrEmpty(postData))
                                Newtonsoft.Json.JsonConvert.PopulateObject(postData, item);

                            if (!string.IsNullOrEmpty(headerData))
                                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, item);

                            item.Key = storedKey;
                            saveCommand.Items = new List<StiItem> { item };
                            return StiCommandToServer.RunCommand(saveCommand);
                        }
                    }
                }
            }

            return saveCommand.MakeWrongResult("PUT method is required.");
        }

        internal static StiCommand RefreshShareUrl(string key, string headerData)
        {
            var refreshCommand = new RefreshShareUrl();

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, refreshCommand);

            refreshCommand.ItemKey = key;

            return StiCommandToServer.RunCommand(refreshCommand);
        }

        internal static StiCommand SetShareInfo(HttpMethod method, string key, string headerData, string postData)
        {
            var shareCmd = new SetShareInfo();

            if (method == HttpMethod.POST)
                return shareCmd.MakeWrongResult("PUT or DELETE method is required.");

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, shareCmd);

            if (method == HttpMethod.PUT)
            {
                if (!string.IsNullOrEmpty(postData))
                    Newtonsoft.Json.JsonConvert.PopulateObject(postData, shareCmd);
                else
                    shareCmd.ShareLevel = StiShareLevel.ReadAndWrite;
            }

            shareCmd.ItemKeys = new List<string> { key };

            return StiCommandToServer.RunCommand(shareCmd);
        }

        internal static StiCommand GetShareInfo(string key, string headerData)
        {
            var getCmd = new GetShareInfo();

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, getCmd);

            getCmd.ItemKey = key;

            return StiCommandToServer.RunCommand(getCmd);
        }

        internal static StiCommand Get(string key, string headerData)
        {
            var getCommand = new Get();

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, getCommand);

            getCommand.ItemKey = key;

            return StiCommandToServer.RunCommand(getCommand);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var saveCommand = new Save();

            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, saveCommand);

            if (method == HttpMethod.POST)
            {
                // For CreateItem only
                if (string.IsNullOrWhiteSpace(key))
                {
                    var postItem = $"{{'Items':[{postData ?? string.Empty}]}}";

                    if (!string.IsNullOrEmpty(postItem))
                        Newtonsoft.Json.JsonConvert.PopulateObject(postItem, saveCommand);

                    if (saveCommand.Items.Count == 0)
                        return saveCommand.MakeWrongResult(StiNotice.IsNotFound("Item"));

                    return StiCommandToServer.RunCommand(saveCommand);
                }

                return saveCommand.MakeWrongResult("PUT method is required.");
            }

            var strItem = (Get)Get(key, headerData);

            StiItem item = strItem.ResultItem;
            if (item != null)
            {
                var storedKey = item.Key;
                if (!string.IsNullOrEmpty(postData))
                    Newtonsoft.Json.JsonConvert.PopulateObject(postData, item);

                item.Key = storedKey;
                saveCommand.Items = new List<StiItem> { item };
                return StiCommandToServer.RunCommand(saveCommand);
            }

            return saveCommand.MakeWrongResult(StiNotice.IsNotFound("Item"));
        }
        #endregion
    }
    #endregion
}

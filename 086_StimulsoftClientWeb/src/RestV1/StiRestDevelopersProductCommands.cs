/*
 * Maps REST calls on developer products to server commands. Get, Delete and FetchAll fill their
 * commands from the header JSON, and a non-empty route key overrides ProductKey. SaveWhiteLabel
 * and the non-POST branch of Save first load the stored product through Get, merge the body JSON
 * onto it, and then send the merged values, so fields omitted from the body keep their stored
 * values. The POST branch of Save creates a product only when no route key is given.
 */
using System.Web;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestDevelopersProductCommands
    {
        internal static StiCommand SaveWhiteLabel(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiDeveloperProductCommands.SaveWhiteLabel();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            // The lookup reuses the same key and header data; its result is cast to the Get
            // command type to read ResultProduct.
            var getCommand = (StiDeveloperProductCommands.Get)Get(key, headerData);

            if (getCommand.ResultProduct != null)
            {
                // Body JSON is merged onto the loaded product, and then only its key and five
                // product fields are copied onto the command.
                if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, getCommand.ResultProduct);
                command.ProductKey = getCommand.ResultProduct.Key;
                command.ProductName = getCommand.ResultProduct.ProductName;
                command.ProductLogo = getCommand.ResultProduct.ProductLogo;
                command.ProductFavIcon = getCommand.ResultProduct.ProductFavIcon;
                command.ProductDescription = getCommand.ResultProduct.ProductDescription;
                command.ProductUrl = getCommand.ResultProduct.ProductUrl;

                return StiCommandToServer.RunCommand(command);
            }

            // When no stored product exists for the key, a not-found result is returned and the
            // save command is not run.
            return command.MakeWrongResult(StiNotice.IsNotFound("Product"));
        }

        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiDeveloperProductCommands.Delete();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(key)) command.ProductKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiDeveloperProductCommands.FetchAll();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Get(string key, string headerData)
        {
            var command = new StiDeveloperProductCommands.Get();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(key)) command.ProductKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiDeveloperProductCommands.Save();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            // POST method is required
            if (method == HttpMethod.POST)
            {
                // POST creates a product; a key in the route is refused with a message pointing to
                // PUT.
                if (string.IsNullOrWhiteSpace(key))
                {
                    if (!string.IsNullOrEmpty(postData))
                    {
                        // The product object may already come from the header JSON; body fields
                        // are merged into it rather than replacing it.
                        if (command.Product == null) command.Product = new StiDeveloperProduct();
                        JsonConvert.PopulateObject(postData, command.Product);
                    }

                    // With no product from either the header or the body, a not-found result is
                    // returned instead of running the command.
                    return command.Product == null ? command.MakeWrongResult(StiNotice.IsNotFound("Product")) : StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult("PUT method is required.");
            }

            // PUT method is required
            else
            {
                // Any method other than POST is handled as an update of the existing product named
                // by the key.
                var getCommand = (StiDeveloperProductCommands.Get)Get(key, headerData);

                if (getCommand.ResultProduct != null)
                {
                    // The stored key is saved and restored around the merge, so a Key field in the
                    // body cannot redirect the update to a different product.
                    var productKey = getCommand.ResultProduct.Key;
                    if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, getCommand.ResultProduct);
                    getCommand.ResultProduct.Key = productKey;
                    command.Product = getCommand.ResultProduct;

                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult(StiNotice.IsNotFound("Product"));
            }
        }
    }
}

/*
 * Maps order REST calls to server commands. Get and Delete take the order key from the route when
 * it is non-empty, and FetchAll relies on header fields only. Save creates an order on POST
 * without a key. For any other method, Save loads the stored order through Get, merges the body
 * onto it and saves the result.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestOrderCommands
    {
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiOrderCommands.Delete();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            // An empty route key leaves any OrderKey from the header in place.
            if (!string.IsNullOrEmpty(key)) command.OrderKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiOrderCommands.FetchAll();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Get(string key, string headerData)
        {
            var command = new StiOrderCommands.Get();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(key)) command.OrderKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiOrderCommands.Save();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            // POST method is required
            if (method == HttpMethod.POST)
            {
                // POST with a route key is refused with a message pointing to PUT.
                if (string.IsNullOrWhiteSpace(key))
                {
                    if (!string.IsNullOrEmpty(postData))
                    {
                        // An order supplied by the header JSON is kept and the body is merged into
                        // it; with neither a header nor a body there is no order, and a not-found
                        // result comes back.
                        if (command.Order == null) command.Order = new StiOrder();
                        JsonConvert.PopulateObject(postData, command.Order);
                    }

                    return command.Order == null ? command.MakeWrongResult(StiNotice.IsNotFound("Order")) : StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult("PUT method is required.");
            }

            // PUT method is required
            else
            {
                // The update path reuses Get with the same header, so the order must already
                // exist.
                var getCommand = (StiOrderCommands.Get)Get(key, headerData);

                if (getCommand.ResultOrder != null)
                {
                    // The stored key survives the merge; e.g. a body that carries a different Key
                    // is still saved under the key that Get found.
                    var storedKey = getCommand.ResultOrder.Key;
                    if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, getCommand.ResultOrder);
                    getCommand.ResultOrder.Key = storedKey;
                    command.Order = getCommand.ResultOrder;

                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult(StiNotice.IsNotFound("Order"));
            }
        }
    }
}

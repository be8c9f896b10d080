/*
 * Creates quote trainings over REST. Only a POST without a route key runs the save: header JSON
 * fills the command and body JSON is merged into its QuoteTraining. Every other combination
 * returns a wrong-result command without contacting the server.
 */
using System.Web;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestQuoteTainingCommands
    {
        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiQuoteTrainingCommands.Save();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            // POST method is required
            if (method == HttpMethod.POST)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    if (!string.IsNullOrEmpty(postData))
                    {
                        // A QuoteTraining is created only when the header did not supply one, so
                        // body fields merge onto any header values.
                        if (command.QuoteTraining == null) command.QuoteTraining = new StiQuoteTraining();
                        JsonConvert.PopulateObject(postData, command.QuoteTraining);
                    }

                    return command.QuoteTraining == null ? command.MakeWrongResult(StiNotice.IsNotFound("QuoteTraining")) : StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult("PUT method is required.");
            }

            // Every method other than POST ends here with a not-found result.
            return command.MakeWrongResult(StiNotice.IsNotFound("Product"));
        }
    }
}

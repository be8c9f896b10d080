/*
 * Builds an email send command from two JSON strings, header fields onto the command and the
 * request body onto its Email, and passes it to the server only when body, sender, first recipient
 * and subject are all non-empty; otherwise it returns a wrong result naming Email.
 */
using Stimulsoft.Server.Objects;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;

#region StiRestEmailCommands
namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestEmailCommands
    {
        internal static StiCommand Send(string headerData, string postData)
        {
            var command = new StiEmailCommands.Send();
            // Email is created before population so the body JSON fills this instance rather than
            // leaving it null.
            command.Email = new StiEmail();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, command.Email);

            if (command.Email != null &&
                !string.IsNullOrEmpty(command.Email.Body) &&
                !string.IsNullOrEmpty(command.Email.From) &&
                !string.IsNullOrEmpty(command.Email.To?.FirstOrDefault()) &&
                !string.IsNullOrEmpty(command.Email.Subject))
                return StiCommandToServer.RunCommand(command);

            return command.MakeWrongResult(StiNotice.IsNotCorrect("Email"));
        }
    }
}
#endregion StiRestEmailCommands

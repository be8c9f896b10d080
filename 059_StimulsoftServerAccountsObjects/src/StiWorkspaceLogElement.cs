/*
 * Workspace log element kinds, written to JSON by name and numbered 1 through 4.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceLogElement
    {
        Workspace = 1,
        User,
        Order,
        Product
    }
}

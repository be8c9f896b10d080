/*
 * Workspace log action kinds, written to JSON by name and numbered 1 through 6.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceLogAction
    {
        New = 1,
        ChangePassword,
        Delete,
        ResetPassword,
        Restore,
        Save
    }
}

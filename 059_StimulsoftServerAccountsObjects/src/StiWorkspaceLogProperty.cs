/*
 * Property identifiers for workspace log entries, written to JSON by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceLogProperty
    {
        /// <summary>
        /// Unspecified takes 1, so the others count from WorkspaceName at 2 up to
        /// WorkspaceMaxDesignerActivations at 11.
        /// </summary>
        Unspecified = 1,
        WorkspaceName,
        WorkspaceAddress,
        WorkspaceCity,
        WorkspaceState,
        WorkspaceCountry,
        WorkspacePhone,
        WorkspaceNotes,
        WorkspaceZipCode,
        WorkspaceMaxServerActivations,
        WorkspaceMaxDesignerActivations
    }
}

/*
 * Flag set of system roles, written to JSON by name, with each role on its own bit.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiSystemRoles
    {
        None = 0x0,

        Administrator = 0x1,
        Manager = 0x2,
        User = 0x4,
        Guest = 0x8,
        Supervisor = 0x10,

        /// <summary>
        /// The sum of three distinct bits is 0x7, the same as OR; Guest and Supervisor are left
        /// out.
        /// </summary>
        All = Administrator + Manager + User
    }
}

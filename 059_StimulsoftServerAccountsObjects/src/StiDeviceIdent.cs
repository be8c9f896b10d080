/*
 * Device kinds, written to JSON by name; WebDevice is 1, so default 0 has no member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeviceIdent
    {
        WebDevice = 1,
        WinDevice,
        MonitorDevice
    }
}

/*
 * Two internal string constants: a heartbeat identifier and an endpoint URL.
 */
namespace Stimulsoft.Base.Licenses
{
    internal static class StiLicenseIdConstants
    {
        public const string HeartbeatIdent = "LicenseIdHeartbeat";
        public const string EndpointUrl    = "https://licensing.example/1/runcommand";
    }
}

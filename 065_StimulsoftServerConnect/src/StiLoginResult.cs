/*
 * Holds what a login hands back: the session, workspace, license and user keys, plus the user's
 * role and settings.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public class StiLoginResult
    {
        public string SessionKey { get; set; }

        public string WorkspaceKey { get; set; }

        public string LicenseKey { get; set; }

        public string UserKey { get; set; }

        public StiRole Role { get; set; }

        public StiUserSettings UserSettings { get; set; }
    }
}

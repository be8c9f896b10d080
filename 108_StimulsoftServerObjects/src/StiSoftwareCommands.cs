/*
 * Holds the software-level commands. About and GetLicense run without authentication and return
 * null permissions, while Current is supervisor-only and reports the license key, user counts and
 * plan details. GetLicense is the only one with defaults set at construction.
 */
using Newtonsoft.Json;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Plans;

namespace Stimulsoft.Server.Objects
{
    public static class StiSoftwareCommands
    {
        #region Commands

        public class About : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SoftwareAbout;

            [JsonIgnore]
            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public StiSoftwareRelease ResultSoftware { get; set; }

            #endregion
        }

        public class Current : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SoftwareCurrent;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiLicenseKey ResultLicenseKey { get; set; }

            /// <summary>
            /// Nullable, unlike the used-count fields beside it, so an unset maximum can be told
            /// apart from zero.
            /// </summary>
            public int? ResultMaxUsersCount { get; set; }

            public int ResultUsedUsersCount { get; set; }

            public int ResultUsedCreatorsCount { get; set; }

            public StiPlanIdent ResultPlanIdent { get; set; }

            public string ResultPlanName { get; set; }
            #endregion
        }

        public class GetLicense : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SoftwareGetLicense;

            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public StiLicenseFormat Format { get; set; }

            /// <summary>
            /// Defaults to Cloud through the initializer, which runs before the constructor body
            /// sets Format.
            /// </summary>
            public StiLicenseType Type { get; set; } = StiLicenseType.Cloud;

            public StiCommandRevision Revision { get; set; }

            public byte[] ResultLicense { get; set; }

            #endregion

            #region Methods

            /// <summary>
            /// Sets Format to Html on every construction. Newtonsoft.Json uses the public
            /// parameterless constructor by default, so a payload without Format or Type keeps Html
            /// and Cloud, while values in the payload overwrite them.
            /// </summary>
            public GetLicense()
            {
                Format = StiLicenseFormat.Html;
            }

            #endregion
        }

        #endregion
    }
}

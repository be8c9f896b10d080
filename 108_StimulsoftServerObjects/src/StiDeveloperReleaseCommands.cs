/*
 * Declares the single FetchAll command for developer releases, open to UserOrHigher, with no
 * inputs and a ResultReleases list that no code here fills.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperReleaseCommands
    {
        public class FetchAll : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperReleaseFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public List<StiDeveloperRelease> ResultReleases { get; set; }

            #endregion            
        }
    }
}

/*
 * Declares the two build-information commands, Get and GetModifications, the latter taking a
 * BuildVersion string. Both override IsAuthRequired to false and Permissions to null.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperBuildCommands
    {
        public class Get : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperBuildGet;

            /// <summary>
            /// With IsAuthRequired false and Permissions null, this command sets no sign-in or
            /// permission demand of its own; GetModifications does the same, though its Permissions
            /// override sits in the Properties region.
            /// </summary>
            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public StiDeveloperBuilds ResultBuilds { get; set; }

            #endregion
        }

        public class GetModifications : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperBuildGetModifications;

            public override bool IsAuthRequired => false;

            #endregion

            #region Properties

            public string BuildVersion { get; set; }

            public override StiCommandPermissions Permissions => null;

            public List<StiDeveloperBuildModification> ResultModifications { get; set; }

            #endregion
        }
    }

}

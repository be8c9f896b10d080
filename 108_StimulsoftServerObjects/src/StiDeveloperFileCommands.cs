/*
 * Declares the commands for developer files. Deleting and saving one need SupervisorOnly, while
 * fetching all or getting one by FileKey need only UserOrHigher. FetchAll is the only one with
 * filter inputs and a constructor, which sets its two enum filters so that a new instance starts
 * from type All and specification Unknown.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperFileCommands
    {
        public class Delete : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            #endregion
        }

        public class FetchAll : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            /// <summary>
            /// IncludeTrials and FilterByLastVersion both start false on a new instance.
            /// </summary>
            public bool IncludeTrials { get; set; }

            /// <summary>
            /// DefaultValue does not set the property itself; the constructor assigns the same
            /// values, and without it a new instance would hold each enum's zero value instead.
            /// </summary>
            [DefaultValue(StiDeveloperFileType.All)]
            public StiDeveloperFileType FilterByType { get; set; }

            [DefaultValue(StiDeveloperFileSpecification.Unknown)]
            public StiDeveloperFileSpecification FilterBySpecification { get; set; }

            public bool FilterByLastVersion { get; set; }

            /// <summary>
            /// UserName and Password are plain strings carried with the request; they hold null
            /// unless set.
            /// </summary>
            public string UserName { get; set; }

            public string Password { get; set; }

            public List<StiDeveloperFile> ResultFiles { get; set; }

            #endregion

            #region Constructors

            public FetchAll()
            {
                FilterByType = StiDeveloperFileType.All;
                FilterBySpecification = StiDeveloperFileSpecification.Unknown;
            }

            #endregion
        }

        public class Get : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            public StiDeveloperFile ResultFile { get; set; }

            #endregion
        }

        public class Save : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiDeveloperFile File { get; set; }

            public StiDeveloperFile ResultFile { get; set; }

            #endregion
        }
    }
}

/*
 * Collects the system-level commands in one static container, each a StiCommand subclass with its
 * own ident and permission level. Exception can be built as an error result: its notice
 * constructor sets the inherited ResultSuccess to false and attaches the notice. GetEntry and
 * SaveEntry move a string entry by Key. GetEntry needs no authentication, while SaveEntry is
 * internal and limited to UserOrHigher.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public static class StiSystemCommands
    {
        #region Commands

        public class CleanLostElements : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemCleanLostElements;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion
        }

        /// <summary>
        /// Inside StiSystemCommands the simple name Exception refers to this class, not
        /// System.Exception, so code in this scope that needs the framework type must qualify it.
        /// </summary>
        public class Exception: StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemException;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SystemOnly;

            #endregion

            #region Methods

            /// <summary>
            /// Declaring the notice constructor removes the implicit parameterless one. This empty
            /// constructor keeps new Exception() available, including for serializers that need it.
            /// </summary>
            public Exception()
            {
            }

            public Exception(StiNotice notice)
            {
                // ResultSuccess and ResultNotice both come from the base command. Setting them
                // here lets a failure be returned as a command object built in one call.
                ResultSuccess = false;
                ResultNotice = notice;
            }
            #endregion
        }

        public class GetEntry : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemGetEntry;

            [JsonIgnore]
            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public string Key { get; set; }

            public string ResultEntry { get; set; }

            #endregion
        }

        public class GetPublicSearchStatistics : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemGetPublicSearchStatistics;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public List<StiPublicFindResult> ResultStatistics { get; set; }

            #endregion
        }

        /// <summary>
        /// Has no properties and returns null permissions. It does not override IsAuthRequired, so
        /// the base value applies.
        /// </summary>
        public class Nope : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemNope;

            public override StiCommandPermissions Permissions => null;

            #endregion
        }

        /// <summary>
        /// Accepts an error report without authentication. ErrorNumber is a string, not a numeric
        /// type.
        /// </summary>
        public class ReportError : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemReportError;

            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public string UserName { get; set; }

            public string ErrorSubject { get; set; }

            public string ErrorBody { get; set; }

            public string ErrorNumber { get; set; }
            #endregion
        }

        /// <summary>
        /// Internal, so only this assembly can create it, while the matching GetEntry is public.
        /// </summary>
        internal class SaveEntry : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemSaveEntry;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string Key { get; set; }

            public string Entry { get; set; }

            #endregion
        }

        public class SetConfig : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SystemSetConfig;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string Config { get; set; }

            #endregion
        }

        #endregion
    }
}

/*
 * Declares the AI account commands as nested classes under one static holder. Each fixes its
 * StiCommandIdent and the permission preset it demands, and carries request properties beside
 * result properties that no code here fills. FeatchAllAISearchResult, GetAIInfo and Search ask
 * only UserOrHigher, while SaveAIInfo asks SupervisorOnly, so reading AI settings is open to more
 * users than writing them.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiAICommands
    {
        public class FeatchAllAISearchResult : StiAccountCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.AIFeatchAllAISearchResult;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            /// <summary>
            /// No code here assigns this list, so a new instance holds null until something sets
            /// it.
            /// </summary>
            public List<StiAISearchRequest> Result { get; set; }
        }

        public class GetAIInfo : StiAccountCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.AIGetAIInfo;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }
            public StiAIInfo ResultAIChatInfo { get; set; }

            #endregion
        }

        public class SaveAIInfo : StiAccountCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.AISaveAIInfo;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiAIInfo AIInfo { get; set; }

            #endregion            
        }

        /// <summary>
        /// Internal, so only code in the same assembly can create or read this command.
        /// </summary>
        internal class Search : StiAccountCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.AISearch;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            /// <summary>
            /// Count and Value are plain inputs with no range or null check; Count starts at 0 on a
            /// new instance.
            /// </summary>
            public int Count { get; set; }

            public string Value { get; set; }

            public string Result { get; set; }

            #endregion
        }
    }
}

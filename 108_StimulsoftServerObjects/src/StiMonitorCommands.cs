/*
 * Declares the request types for monitoring operations, nested in a static grouping class that has
 * no state of its own. Each nested class fixes its command identifier through Ident and its access
 * rule through Permissions. It also carries plain settable properties: inputs such as Source,
 * Part, Index or Count, and Result-prefixed lists on the same object. All of them derive from
 * StiMonitorCommand except FetchAllProcessors, which derives from StiProcessorCommand. Every
 * command here is SupervisorOnly except Check.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    internal static class StiMonitorCommands
    {
        #region Attach
        /// <summary>
        /// Carries only the source to attach. Detach has the same shape, so the pair differ only in
        /// Ident.
        /// </summary>
        internal class Attach : StiMonitorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorAttach;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public StiMonitorSource Source { get; set; }
            #endregion
        }
        #endregion
        
        #region Check
        internal class Check : StiMonitorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorCheck;

            /// <summary>
            /// This is the only command in this file that turns the flag off. It also has no
            /// permission set, since Permissions returns null.
            /// </summary>
            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// Nullable, so leaving it unset is distinct from every StiServerPart value.
            /// </summary>
            public StiServerPart? Part { get; set; }
            #endregion
        }
        #endregion
        
        #region Detach
        internal class Detach : StiMonitorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorDetach;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public StiMonitorSource Source { get; set; }
            #endregion
        }
        #endregion
        
        #region FetchAllLog
        internal class FetchAllLog : StiMonitorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorFetchAllLog;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            /// <summary>
            /// DefaultValue is only metadata for serializers and designers. The property is null
            /// until set, which matches it.
            /// </summary>
            [DefaultValue(null)]
            public int? Count { get; set; }

            public List<StiLogElement> ResultLogElements { get; set; }
            #endregion
        }
        #endregion
        
        #region FetchAllProcessors
        internal class FetchAllProcessors : StiProcessorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorFetchAllProcessors;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public List<StiProcessorInfo> ResultProcessors { get; set; }
            #endregion
        }
        #endregion
        
        #region FetchAllTasks
        internal class FetchAllTasks : StiMonitorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorFetchAllTasks;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            /// <summary>
            /// Index and Count are both nullable, so a caller may give either, both or neither, and
            /// an absent value stays null instead of reading as zero.
            /// </summary>
            public int? Index { get; set; }

            public int? Count { get; set; }

            public List<StiTaskManifest> ResultTasks { get; set; }
            #endregion
        }
        #endregion

        #region SetStatusProcessor
        internal class SetStatusProcessor : StiMonitorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.MonitorSetStatusProcessor;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string ProcessorName { get; set; }

            /// <summary>
            /// Nullable: null means no status was given, which is distinct from every
            /// StiProcessorStatus member.
            /// </summary>
            public StiProcessorStatus? Status { get; set; }
            #endregion
        }
        #endregion
    }
}

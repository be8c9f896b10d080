/*
 * Defines the monitor signal types, and every one of them implements IStiMonitorSignal alongside
 * its base class. Most carry a list payload: task keys, command or log elements, task manifests or
 * processor info. RetrieveProcessorsComplete is the only result signal here, and its name matches
 * the RetrieveProcessors task in StiMonitorTasks.
 */
using System.Collections.Generic;
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiMonitorSignals
namespace Stimulsoft.Server.Objects
{
	internal static class StiMonitorSignals
	{
		internal class DeleteTask : StiSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorDeleteTask;
				}
			}

			public List<string> TaskKeys { get; set; }
		}

		internal class NewCommand : StiSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorNewCommand;
				}
			}

			public List<StiCommandElement> Elements { get; set; }
		}

		internal class NewLog : StiSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorNewLog;
				}
			}

			public List<StiLogElement> Elements { get; set; }
		}
        
        /// <summary>
        /// NewTask and UpdateTask carry the same List&lt;StiTaskManifest&gt; Tasks shape and differ
        /// only in Ident, so a handler has to look at Ident or the runtime type to tell them apart.
        /// </summary>
        internal class NewTask : StiSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorNewTask;
				}
			}

			public List<StiTaskManifest> Tasks { get; set; }
		}

        internal class RetrieveProcessorsComplete : StiResultSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorRetrieveProcessorsComplete;
				}
			}
		}

		internal class UpdateProcessor : StiSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorUpdateProcessor;
				}
			}

			public List<StiProcessorInfo> Processors { get; set; }
		}

        internal class UpdateTask : StiSignal, IStiMonitorSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.MonitorUpdateTask;
				}
			}

            public List<StiTaskManifest> Tasks { get; set; }
        }
    }
}
#endregion Stimulsoft.Server.Objects.StiMonitorSignals

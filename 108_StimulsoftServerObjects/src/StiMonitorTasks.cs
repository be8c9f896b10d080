/*
 * Declares the monitor task types: Check with an optional server part, RetrieveProcessors with no
 * data, and SetProcessorStatus, which pairs a processor name with a status.
 */
using Stimulsoft.Base;
using System;
using Newtonsoft.Json;


#region Stimulsoft.Server.Objects.StiMonitorTasks
namespace Stimulsoft.Server.Objects
{
	internal static class StiMonitorTasks
	{
        internal class Check : StiTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.MonitorCheck;
				}
			}

			/// <summary>
			/// Part is nullable, so a Check can be built with no part given; this class substitutes
			/// no default for null.
			/// </summary>
			public StiServerPart? Part { get; set; }
		}

		internal class RetrieveProcessors : StiTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.MonitorRetrieveProcessors;
				}
			}
		}

        internal class SetProcessorStatus : StiTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.MonitorSetProcessorStatus;
				}
			}
			
			public String ProcessorName { get; set; }
			
			/// <summary>
			/// Status is nullable like Part, so the task can be built without a status, and no
			/// default is filled in here.
			/// </summary>
			public StiProcessorStatus? Status { get; set; }
        }
    }
}
#endregion Stimulsoft.Server.Objects.StiMonitorTasks

/*
 * Declares the scheduler's run signal pair, RunProgress as a StiProgressSignal and RunComplete as
 * a StiResultSignal, and each adds nothing beyond its fixed Ident.
 */
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiSchedulerSignals
namespace Stimulsoft.Server.Objects
{
	internal static class StiSchedulerSignals
	{
		internal class RunComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.SchedulerRunComplete;
				}
			}
		}

		internal class RunProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.SchedulerRunProgress;
				}
			}
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiSchedulerSignals

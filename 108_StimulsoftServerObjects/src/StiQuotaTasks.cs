/*
 * Declares the public quota task CalcCycles. It carries a cycles type, a Decimal amount and a
 * workspace key, and its Ident is fixed to QuotaCalcCycles.
 */
using Stimulsoft.Base;
using System;
using Newtonsoft.Json;

#region Stimulsoft.Server.Objects.StiQuotaTasks
namespace Stimulsoft.Server.Objects
{
    public static class StiQuotaTasks
	{
		public class CalcCycles : StiTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.QuotaCalcCycles;
				}
			}
			
			public StiCyclesType Type { get; set; }
			
			public Decimal Amount { get; set; }
			
			public String WorkspaceKey { get; set; }
		}
    }
}
#endregion Stimulsoft.Server.Objects.StiQuotaTasks

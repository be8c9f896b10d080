/*
 * Holds the key of the scheduler item this step runs. GetUsed reports that key when it is not
 * empty.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
	public class StiRunSchedulerAction : StiSchedulerAction
	{
		#region Properties override
		public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.RunSchedulerAction;
		#endregion

		#region Properties
		public string SchedulerItemKey { get; set; }
		#endregion

		#region Methods.override
		public override List<string> GetUsed()
		{
			var keys = base.GetUsed();

			if (!Base.StiKeyHelper.IsEmptyKey(SchedulerItemKey))
				keys.Add(SchedulerItemKey);

			return keys;
		}
		#endregion
	}
}

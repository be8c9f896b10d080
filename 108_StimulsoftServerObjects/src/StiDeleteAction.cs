/*
 * Holds the keys of the items a delete step works on and reports them through GetUsed, after
 * whatever the base action reports.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
	public class StiDeleteAction : StiSchedulerAction
	{
		#region Properties override
		public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.DeleteAction;
		#endregion

		#region Properties
		public List<string> ItemKeys { get; set; }
		#endregion

		#region Methods.override
		public override List<string> GetUsed()
		{
			var keys = base.GetUsed();

			// A null list adds nothing rather than throwing.
			if (ItemKeys != null)
				ItemKeys.ForEach(keys.Add);

			return keys;
		}
		#endregion
	}
}

/*
 * Holds the key of the mailing item a scheduler step runs. GetUsed adds that key, when it is not
 * empty, after the base action's keys.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
	public class StiRunMailingAction : StiSchedulerAction
	{
		#region Properties override
		public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.RunMailingAction;
		#endregion
		#region Properties
		public string MailingItemKey { get; set; }
		#endregion

		#region Methods.override
		public override List<string> GetUsed()
		{
			var keys = base.GetUsed();

			if (!Base.StiKeyHelper.IsEmptyKey(MailingItemKey))
				keys.Add(MailingItemKey);

			return keys;
		}
		#endregion
	}
}

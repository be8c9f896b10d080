/*
 * The base for every scheduler step. Json.NET reads it through StiSchedulerActionJsonConverter,
 * which picks the subclass from Ident. GetUsed returns a new empty list that overrides extend with
 * their own keys.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
	[JsonConverter(typeof(StiSchedulerActionJsonConverter))]
	public abstract class StiSchedulerAction : StiObject
    {
        #region Properties
        public abstract StiSchedulerActionIdent Ident { get; }
        #endregion

        #region Methods
        public virtual List<string> GetUsed()
		{
            return new List<string>();
        }
		#endregion
	}
}

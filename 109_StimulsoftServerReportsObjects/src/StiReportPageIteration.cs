/*
 * Keyed record tying an item version key and a workspace key to a page index.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Data.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
	public class StiReportPageIteration : StiKeyObject
	{
		[StiTableIndex]
		public string ItemVersionKey { get; set; }

        /// <summary>
        /// PageIndex is a long here, as in the hot page iteration, unlike the int used in the hot
        /// page request.
        /// </summary>
        [DefaultValue(0)]
        [StiTableIndex]
        public long PageIndex { get; set; }

        [StiTableIndex]
		public string WorkspaceKey { get; set; }
	}
}

/*
 * Keyed record tying a group and block key to a start and end page index, with a sizes string.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportPageBlock : StiKeyObject
    {
		[StiTableIndex]
		public string GroupKey { get; set; }

		[StiTableIndex]
		public string BlockKey { get; set; }

		[StiTableIndex]
		public int StartPageIndex { get; set; }

		[StiTableIndex]
		public int EndPageIndex { get; set; }

        /// <summary>
        /// Sizes is a plain string and is not marked StiTableIndex.
        /// </summary>
        public string Sizes { get; set; }
    }
}

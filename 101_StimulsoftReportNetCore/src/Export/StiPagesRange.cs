/*
 * Mutable range settings; a new one has RangeType All, empty PageRanges and CurrentPage zero.
 */
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore.Export
{
    public sealed class StiPagesRange
    {
        public int CurrentPage { get; set; } = 0;
        #region Properties
        public StiRangeType RangeType { get; set; } = StiRangeType.All;
        public string PageRanges { get; set; } = string.Empty;
        #endregion
    }
}

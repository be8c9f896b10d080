/*
 * Flags enum of band selections that can be combined bitwise.
 */
using System;

namespace Stimulsoft.Report.NetCore.Export
{
    [Flags]
    public enum StiDataExportMode
    {
        Data = 1,
        Headers = 2,
        Footers = 4,
        /// <summary>
        /// Headers | Footers gives 2 | 4 = 6, and adding Data gives 7.
        /// </summary>
        HeadersFooters = 6,
        DataAndHeadersFooters = 7,
        AllBands = 15
    }
}

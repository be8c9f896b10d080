using System;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The bands whose contents a data export takes: the data bands, the headers, the footers, or
    /// all bands of the pages.
    /// </summary>
    [Flags]
    public enum StiDataExportMode
    {
        Data = 1,
        Headers = 2,
        DataAndHeaders = 3,
        Footers = 4,
        HeadersFooters = 6,
        DataAndHeadersFooters = 7,
        AllBands = 15
    }
}

using System.IO;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.SL.Export
{
    /// <summary>
    /// An export's setup window: the format and the export service it sets up, the current page and the pages range
    /// asked for, and the stream of the file chosen on OK (null when none was).
    /// </summary>
    public interface IStiExportForm
    {
        StiExportFormat ExportFormat { get; set; }

        StiExportService ExportService { get; set; }

        Stream Stream { get; }

        StiPagesRange PagesRange { get; }

        int CurrentPage { get; set; }
    }
}

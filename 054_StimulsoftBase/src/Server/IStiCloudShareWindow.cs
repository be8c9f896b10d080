/*
 * A share dialog with a settable item key, report and IsReportSaveCloud flag, shown over an
 * IntPtr.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiCloudShareWindow
    {
        string ReportItemKey { get; set; }

        IStiReport Report { get; set; }

        bool IsReportSaveCloud { get; set; }

        bool? ShowDialog(IntPtr intPtr);
    }
}

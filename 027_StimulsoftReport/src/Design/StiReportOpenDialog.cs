/*
 * Declares the static switch that lets the named-file OpenAsync skip raising the loading-report
 * event before it reads the file.
 */
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;

namespace Stimulsoft.Report.Design
{
    public partial class StiReportOpenDialog : StiReportDialog
    {
        internal static bool LockInvokeLoadingReportInDesigner { get; set; }
    }
}

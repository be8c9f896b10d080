using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.Windows;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Export.SL.Net
{
    public partial class StiOdtExportSetupWindow
    {
    }
}

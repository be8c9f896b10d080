using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Report.Design
{
    public partial class StiReportOpenDialogV2 : StiReportDialog
    {
    }
}

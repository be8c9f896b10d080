// Stand-in for the online report store, a cloud service that can't be had here: it finds nothing.
using System.Collections.Generic;
using System.Threading.Tasks;
using Stimulsoft.Base.Wizards;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    internal static class StiOnlineStoreStandIn
    {
        public static Task<List<IStiStoreReportMetadata>> FindAsync(string text, StiDesignerWizardReportType? reportType, int startIndex, int count)
        {
            return Task.FromResult(new List<IStiStoreReportMetadata>());
        }
    }
}

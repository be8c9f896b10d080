using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base.Wizards;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    /// <summary>
    /// Finds templates for the new-report page: in the offline store (StiOfflineStore) by key or by the words
    /// of their names and tags, and in the online store (StiOnlineStoreStandIn, which finds nothing here).
    /// </summary>
    internal static class StiStoreReportFinder
    {
        #region Properties
        public static List<StiOfflineStoreReportMetadata> MetadataReports => StiOfflineStore.GetMetadata();
        #endregion

        #region Methods
        public static StiOfflineStoreReportMetadata FindOfflineByKeyAsync(string key)
        {
            return MetadataReports.FirstOrDefault(m => m.Key == key);
        }

        /// <summary>
        /// The offline templates whose key, name or tag holds the text (any case), of the report type when one is given.
        /// </summary>
        public static Task<List<IStiStoreReportMetadata>> FindOfflineAsync(string text, StiDesignerWizardReportType? reportType)
        {
            text = (text ?? string.Empty).ToLowerInvariant();
            var result = MetadataReports
                .Where(m => reportType == null || m.ReportType == reportType)
                .Where(m => m.Key.ToLowerInvariant().Contains(text)
                    || (m.Name ?? string.Empty).ToLowerInvariant().Contains(text)
                    || (m.Tags ?? new List<string>()).Any(t => t.ToLowerInvariant().Contains(text)))
                .Cast<IStiStoreReportMetadata>()
                .ToList();
            return Task.FromResult(result);
        }

        public static Task<List<IStiStoreReportMetadata>> FindOnlineAsync(string text, StiDesignerWizardReportType? reportType, int startIndex, int count)
        {
            return StiOnlineStoreStandIn.FindAsync(text, reportType, startIndex, count);
        }

        /// <summary>
        /// The offline templates first, then the first page of the online ones.
        /// </summary>
        public static async Task<List<IStiStoreReportMetadata>> FindAsync(string text, StiDesignerWizardReportType? reportType)
        {
            var result = await FindOfflineAsync(text, reportType);
            result.AddRange(await FindOnlineAsync(text, reportType, 0, 50));
            return result;
        }
        #endregion
    }
}

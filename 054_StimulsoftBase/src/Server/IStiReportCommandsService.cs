/*
 * A report store service that pages public search results by text and an optional report type,
 * downloads a report's bytes, and fetches its thumbnail by item key and state key.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Wizards;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    public interface IStiReportCommandsService
    {
        Task<dynamic> FindPublicAsync(string text, StiDesignerWizardReportType? reportType, int startIndex, int count);

        Task<byte[]> DownloadAsync(string itemKey);

        Task<byte[]> GetThumbnailAsync(string itemKey, string stateKey);
    }
}

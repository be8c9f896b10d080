// Stand-in: the report store of the cloud (public templates, their downloads and thumbnails). The cloud is
// not reached: nothing is found and every download answers empty.
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.Services
{
    public sealed class StiReportCommandsService : IStiReportCommandsService
    {
        public Task<dynamic> FindPublicAsync(string text, StiDesignerWizardReportType? reportType, int startIndex, int count)
        {
            return Task.FromResult<dynamic>(null);
        }

        public Task<byte[]> DownloadAsync(string itemKey)
        {
            return Task.FromResult(new byte[0]);
        }

        public Task<byte[]> GetThumbnailAsync(string itemKey, string stateKey)
        {
            return Task.FromResult(new byte[0]);
        }
    }
}

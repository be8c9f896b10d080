// Stand-in: the NuGet downloader of data adapters and of the SVG, math and WebP libraries (src/NuGet/StiNuGetDownloader,
// left out: it needs the NuGet client, which no part holds). NuGet is not reached: nothing is downloaded.
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    public class StiNuGetDownloader : IStiNuGetDownloader
    {
        public Task RunDownloaderAsync(StiDataConnector connector, IntPtr intPtr)
        {
            return Task.CompletedTask;
        }

        public void RunDownloadSvg()
        {
        }

        public void RunDownloadMath()
        {
        }

        public void RunDownloadWebp()
        {
        }
    }
}

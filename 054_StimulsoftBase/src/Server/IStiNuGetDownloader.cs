/*
 * Starts NuGet downloads: an async one for a StiDataConnector with an IntPtr, and three that take
 * no arguments.
 */
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server;

public interface IStiNuGetDownloader
{
    Task RunDownloaderAsync(StiDataConnector connector, IntPtr intPtr);

    void RunDownloadSvg();

    void RunDownloadMath();

    void RunDownloadWebp();
}

// Stand-in: the Google Drive client (src/CloudDrive/Google/StiGoogleDriveClient, left out: it needs Google.Apis.Drive.v3,
// which the package list does not hold). Google Drive is not reached: each download refuses (not signed in).
using Stimulsoft.Base.Server;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    internal class StiGoogleDriveClient : IStiCloudDriveClient
    {
        public StiGoogleDriveClient(IntPtr intPtr)
        {
        }

        public Task<MemoryStream> DownloadFileAsync(object fileObj, Action<int, bool> progressAction, object tokenObj)
        {
            return Refuse();
        }

        public Task<MemoryStream> DownloadFileAsync(string fileId, Action<int, bool> progressAction, object tokenObj)
        {
            return Refuse();
        }

        private static Task<MemoryStream> Refuse()
        {
            return Task.FromException<MemoryStream>(new InvalidOperationException("Not signed in to Google Drive."));
        }
    }
}
